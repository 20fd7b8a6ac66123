// The host's loop: opens a scene and turns typed commands into frames, mouse, key and button input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public sealed class Host
{
    public const int Seed = 12345;
    const string Usage = "commands: wait N | down X Y [B] | move X Y | up [B] | key Escape | click NAME | slide NAME VALUE | show";
    readonly TextWriter output;

    public Host(TextWriter output)
    {
        this.output = output;
        Scenes.Register();
    }

    /// <summary>Starts as a new process does: fresh engine state, seeded Random, the named scene open and its first frame run.</summary>
    public void Start(string scene = "Menu")
    {
        EngineLoop.Reset();
        UnityEngine.Random.InitState(Seed);
        EngineLoop.Open(scene);
        EngineLoop.RunFrame();
    }

    public void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "wait": Wait(int.Parse(words[1])); return;
                case "down":
                    Input.SetMousePosition(Number(words[1]), Number(words[2]));
                    Input.PressMouse(words.Length > 3 ? int.Parse(words[3]) : 0);
                    return;
                case "move": Input.SetMousePosition(Number(words[1]), Number(words[2])); return;
                case "up": Input.ReleaseMouse(words.Length > 1 ? int.Parse(words[1]) : 0); return;
                case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1])); return;
                case "click": Click(rest); return;
                case "slide":
                    var slider = UnityEngine.Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.name == string.Join(" ", words.Skip(1).SkipLast(1)));
                    if (slider == null) output.WriteLine("no slider named " + rest);
                    else slider.value = Number(words[^1]);
                    return;
                case "show": Show(); return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { }
        output.WriteLine(Usage);
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    public void Wait(int frames)
    {
        for (int i = 0; i < frames && !EngineLoop.QuitRequested; i++) EngineLoop.RunFrame();
    }

    /// <summary>As a real click: for one frame the mouse is down with the pointer over the selected button, then its On Click runs.</summary>
    void Click(string name)
    {
        var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
        if (button == null) { output.WriteLine("no button named " + name); return; }
        EventSystem.current.SetSelectedGameObject(button.gameObject);
        EventSystem.current.SetPointerOver(true);
        Input.PressMouse(0);
        EngineLoop.RunFrame();
        EventSystem.current.SetPointerOver(false);
        Input.ReleaseMouse(0);
        if (button != null && button.gameObject.activeInHierarchy) button.onClick.Invoke();
    }

    void Show()
    {
        var texts = UnityEngine.Object.FindObjectsOfType<Text>().Select(t => (t.transform, t.text))
            .Concat(UnityEngine.Object.FindObjectsOfType<TextMeshPro>().Select(t => (t.transform, t.text))).ToList();
        foreach (var (transform, text) in texts)
        {
            bool shared = texts.Count(t => t.transform.name == transform.name) > 1;
            output.WriteLine("{0}: {1}", shared ? transform.parent.name + "/" + transform.name : transform.name, text);
        }
        if (Scenes.HealthBar != null) output.WriteLine("health bar: {0}", Scenes.HealthBar.localScale.x.ToString("F2", CultureInfo.InvariantCulture));
        if (Scenes.Player != null)
        {
            var rb = Scenes.Player.GetComponent<Rigidbody2D>();
            output.WriteLine("player: position {0} velocity {1}", (Vector2)Scenes.Player.position, rb.velocity);
        }
        var cam = Camera.main;
        output.WriteLine("camera: position {0}", (Vector2)cam.transform.position);
        if (Scenes.BossBar != null && Scenes.BossBar.gameObject.activeInHierarchy && Mathf.Abs(Scenes.BossBar.position.x - cam.transform.position.x) < cam.orthographicSize * Camera.ScreenWidth / Camera.ScreenHeight)
            output.WriteLine("boss bar: {0}", Scenes.BossBar.localScale.x.ToString("F2", CultureInfo.InvariantCulture));
        output.WriteLine("timeScale: {0}", Time.timeScale.ToString(CultureInfo.InvariantCulture));
    }
}
