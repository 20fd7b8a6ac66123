// The host's part that Unity would load from scene files: the three scenes, built in code with the
// objects, names, tags, prefabs and fields that the game's scripts look up. Art and sound are blank
// placeholders (empty sprites, clips with a name).
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>What `show` reports besides the texts, set by the scene that was built last.</summary>
    public static Transform HealthBar, Player, BossBar;

    public static void Register()
    {
        SceneManager.AddToBuild("Menu", Menu);
        SceneManager.AddToBuild("SampleScene", Game);
        SceneManager.AddToBuild("TestHp", TestHp);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static GameObject Label(string name, Transform parent, string text = "")
    {
        var go = Ui(name, parent);
        go.AddComponent<Text>().text = text;
        return go;
    }

    static GameObject Clickable(string name, Transform parent, UnityAction onClick)
    {
        var go = Ui(name, parent);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    /// <summary>A button with its own Button_script, whose On Click calls one of that script's handlers.</summary>
    static Button_script Handler(string name, Transform parent, Func<Button_script, UnityAction> handler)
    {
        var go = Ui(name, parent);
        var script = go.AddComponent<Button_script>();
        go.AddComponent<Button>().onClick.AddListener(handler(script));
        return script;
    }

    static Camera MainCamera(float y = 0)
    {
        var cam = Make("Main Camera", null, 0, y, "MainCamera").AddComponent<Camera>();
        cam.transform.position = new Vector3(0, y, -20);
        cam.orthographicSize = 10;
        return cam;
    }

    static void EventSystemObject() => Make("EventSystem").AddComponent<EventSystem>().gameObject.AddComponent<AudioSource>().clip = new AudioClip("klik");

    static PostProcess PostProcessObject(Slider slider)
    {
        var go = Make("PostProcess");
        var volume = go.AddComponent<PostProcessVolume>();
        volume.profile.AddSettings<LensDistortion>();
        volume.profile.AddSettings<Bloom>();
        volume.profile.AddSettings<ColorGrading>();
        var pp = go.AddComponent<PostProcess>();
        pp.slider = slider;
        return pp;
    }

    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip(n)).ToArray();

    static void Menu()
    {
        HealthBar = Player = BossBar = null;
        MainCamera();
        EventSystemObject();
        var gm = Make("GameManager").AddComponent<GameManager>();
        gm.enabled = false;
        gm.Dalam_menu = true;

        var canvas = Ui("Canvas", null);
        var money = Label("Uang", canvas.transform);
        var main = Ui("MainMenu", canvas.transform);
        var settings = Ui("Setting", canvas.transform, false);
        var slider = Ui("Volume", settings.transform).AddComponent<Slider>();
        var pp = PostProcessObject(slider);
        slider.onValueChanged.AddListener(pp.Ganti_Suara_Volume);

        Handler("Play", main.transform, s => s.MainGame);
        Handler("Settings", main.transform, s => () => s.Ke_Setting(settings));
        Handler("Quit", main.transform, s => s.Keluar_Game);
        Handler("Low", settings.transform, s => () => s.Detail(false));
        Handler("High", settings.transform, s => () => s.Detail(true));
        Handler("Back", settings.transform, s => () => s.Balik_Ke_Menu(main));

        var setup = Make("Menu_Setup").AddComponent<Menu_Setup>();
        setup.karakter = Make("Karakter", null, 0, 2);
        setup.karakter.AddComponent<SpriteRenderer>();
        setup.text_uang = money.GetComponent<Text>();
    }

    static void TestHp()
    {
        MainCamera();
        EventSystemObject();
        var canvas = Ui("Canvas", null);
        var bar = Ui("HP", canvas.transform);
        bar.AddComponent<Image>();
        Make("TestGameManager").AddComponent<TestGameManager>().UIHp = (RectTransform)bar.transform;
        var test = canvas.AddComponent<TestNantiHapus>();
        Clickable("Plus", canvas.transform, () => test.TambahinScore(10));
        Clickable("Minus", canvas.transform, () => test.KuranginScore(10));
        HealthBar = bar.transform;
        Player = BossBar = null;
    }

    static GameObject Prefab(string name, Transform parent = null, string tag = "Untagged")
    {
        var go = GameObject.CreatePrefab(name);
        go.tag = tag;
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }

    static GameObject Effect(string name)
    {
        var go = Prefab(name);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    static T Solid<T>(GameObject go, Vector2 size, bool trigger = false) where T : Collider2D
    {
        var col = go.AddComponent<T>();
        if (col is BoxCollider2D box) box.size = size;
        if (col is PolygonCollider2D polygon) polygon.size = size;
        if (col is CircleCollider2D circle) circle.radius = size.x / 2;
        col.isTrigger = trigger;
        return col;
    }

    static GameObject Rocket(string name, bool friendly, GameObject blast, GameObject explosion)
    {
        var go = Prefab(name);
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        Solid<PolygonCollider2D>(go, new Vector2(0.3f, 0.8f), true);
        go.AddComponent<SpriteRenderer>();
        var audio = go.AddComponent<AudioSource>();
        audio.clip = new AudioClip("ledakan");
        audio.enabled = false;
        Prefab("Api", go.transform).AddComponent<SpriteRenderer>();
        var script = go.AddComponent<Rudal_Script>();
        script.enabled = false;
        script.apakah_rudal_baik = friendly;
        script.Meledak_effect = blast;
        script.Meledak = explosion;
        script.audioSource = audio;
        return go;
    }

    static GameObject Enemy(string name, int score, Action<Musuh> kind, GameObject death, GameObject explosion, GameObject friendlyRocket, GameObject enemyRocket)
    {
        var go = Prefab(name, null, "Musuh");
        go.AddComponent<SpriteRenderer>().enabled = false;
        Solid<CircleCollider2D>(go, new Vector2(1, 1), true);
        var m = go.AddComponent<Musuh>();
        m.Effect_Kematian = death;
        m.Meledak_effect = explosion;
        m.Rudal_Baik = friendlyRocket;
        m.Rudal = enemyRocket;
        m.berapa_score = score;
        kind(m);
        return go;
    }

    static void Game()
    {
        var cam = MainCamera(2);
        EventSystemObject();

        var gmObject = Make("GameManager");
        var gm = gmObject.AddComponent<GameManager>();
        var sounds = Make("Suara", gmObject.transform);
        Make("TimeStop_Sound", sounds.transform).AddComponent<AudioSource>();
        Make("Ticking", sounds.transform).AddComponent<AudioSource>().clip = new AudioClip("tik");
        gm.Suara_TimeStop = Clips("timestop_mulai", "timestop_selesai");
        gm.cam = cam;
        PostProcessObject(null);
        Make("Musuh_");

        // Prefabs (templates, not in the scene).
        var death = Effect("Efek_Kematian");
        var blast = Effect("Efek_Ledakan");
        var explosion = Effect("Meledak");
        explosion.tag = "Meledak";
        explosion.AddComponent<Rigidbody2D>().isKinematic = true;
        Solid<CircleCollider2D>(explosion, new Vector2(6, 6), true);
        var friendlyRocket = Rocket("Rudal_Baik", true, blast, explosion);
        var enemyRocket = Rocket("Rudal", false, blast, explosion);
        var dot = Prefab("Dot");
        dot.AddComponent<SpriteRenderer>();

        // The level: ground, lava, shop and teleport.
        Solid<BoxCollider2D>(Make("Tanah", null, 140, -1, "Gound"), new Vector2(520, 2));
        Solid<BoxCollider2D>(Make("Lava", null, -12, 0.5f, "lava"), new Vector2(6, 1)).gameObject.AddComponent<Lava_efek>();

        var player = Make("Pemain", null, 0, 0.55f, "Player");
        player.AddComponent<Rigidbody2D>();
        Solid<CircleCollider2D>(player, new Vector2(1, 1));
        player.AddComponent<SpriteRenderer>();
        var movement = player.AddComponent<Pergerakan_Pemain>();
        movement.audioSource = player.AddComponent<AudioSource>();
        movement.audioclip = Clips("lompat", "kena", "ledakan", "mati", "koin", "hitung");
        movement.Rudal_baik = friendlyRocket;
        cam.gameObject.AddComponent<Camera_Movement>().target = player.transform;
        cam.GetComponent<Camera_Movement>().offset = new Vector3(0, 2, -20);

        var dialog = Make("Dialog", null, 10, 6).AddComponent<TextMeshPro>();
        var teleportSpawn = Make("Teleport_Spawn", null, 520, 1);
        Solid<BoxCollider2D>(Make("Teleport", null, 40, 2), new Vector2(2, 4), true);

        // The boss arena, far to the right.
        foreach (var (name, x, y, w, h) in new[] { ("dinding_bawah", 540f, -2f, 90f, 4f), ("dinding_kiri", 497f, 21f, 6f, 46f), ("dinding_kanan", 583f, 21f, 6f, 46f), ("dinding_atas", 540f, 45f, 90f, 6f) })
            Solid<BoxCollider2D>(Make(name, null, x, y, "Gound"), new Vector2(w, h));
        var doors = Make("pintu");
        Solid<BoxCollider2D>(Make("pintu_kiri", doors.transform, 503, 21, "Gound"), new Vector2(2, 42)).transform.localScale = new Vector3(1, 0, 1);
        Solid<BoxCollider2D>(Make("Gerbang", null, 575, 5, "Boss_Bulat"), new Vector2(2, 10));

        var boss = Make("Boss", null, 555, 20, "Boss");
        boss.AddComponent<Rigidbody2D>().gravityScale = 0;
        Solid<CircleCollider2D>(boss, new Vector2(4, 4));
        boss.AddComponent<SpriteRenderer>().color = new Color32(221, 32, 32, 255);
        boss.AddComponent<Boss_Collider>();
        var spikes = Make("Duri", boss.transform);
        spikes.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        for (int i = 0; i < 8; i++) Make("duri_" + i, spikes.transform).AddComponent<SpriteRenderer>();
        spikes.SetActive(false);
        var arrow = Make("Arah", boss.transform);
        arrow.AddComponent<SpriteRenderer>();
        arrow.transform.localScale = new Vector3(1, 0.65f, 1);
        arrow.SetActive(false);

        var zone = Make("Boss_Bulat_Trigger", null, 520, 10, "Boss");
        Solid<BoxCollider2D>(zone, new Vector2(10, 20), true);
        zone.AddComponent<AudioSource>();
        var fight = zone.AddComponent<Boss_Bulat_Trigger>();
        fight.Boss_Bulat = boss;
        fight.Rudal = enemyRocket;
        fight.Darah_board = Make("Darah_Boss", null, 540, 40);
        fight.Darah_board.AddComponent<SpriteRenderer>();
        fight.pintu = doors;
        fight.CameraPos = Make("CameraPos", null, 540, 20);
        fight.CameraPos.transform.position = new Vector3(540, 20, -20);
        fight.Particle_mati = Make("Boss_Mati", null, 555, 20).AddComponent<ParticleSystem>();
        fight.text_boss = new[] { "Siapa kamu?", "Rasakan ini!" };
        fight.text = Make("Boss_Text", null, 540, 35).AddComponent<TextMeshPro>();
        fight.audios = Clips("boss_kena", "boss_mati");

        // Enemies: the 8 kinds, in GameManager's spawn-count order.
        var enemies = new[]
        {
            Enemy("Musuh_Biasa", 100, m => m.biasa = true, death, explosion, friendlyRocket, enemyRocket),
            Enemy("Musuh_Berduri", 150, m => m.berduri = true, death, explosion, friendlyRocket, enemyRocket),
            Enemy("Musuh_Ungu", 120, m => m.ungu = true, death, explosion, friendlyRocket, enemyRocket),
            Enemy("Musuh_Penyembuh", 80, m => m.Penyembuh = true, death, explosion, friendlyRocket, enemyRocket),
            Enemy("Musuh_Rudal", 200, m => m.Pembuat_Rudal = true, death, explosion, friendlyRocket, enemyRocket),
            Enemy("Musuh_Koin", 100, m => m.Koin = true, death, explosion, friendlyRocket, enemyRocket),
            Enemy("Musuh_Koin_Kecil", 50, m => m.Koin_Kecil = true, death, explosion, friendlyRocket, enemyRocket),
            Enemy("Musuh_Hitam", 300, m => m.Hitam = true, death, explosion, friendlyRocket, enemyRocket),
        };
        gm.Musuh_Prefab = enemies;
        var spawner = Make("Spawn_Musuh").AddComponent<Spawn_Musuh>();
        spawner.Musuh = enemies;
        spawner.Kelangkaan = new[] { 40, 10, 8, 8, 6, 6, 12, 10 };
        spawner.Pemain = player;

        var trajectory = Make("Trajectory").AddComponent<Trajectory>();
        trajectory.dotsParent = Make("Dots", trajectory.transform);
        trajectory.dotPrefab = dot;

        // The UI.
        var canvas = Ui("Canvas", null);
        var hud = Ui("Main", canvas.transform);
        var pauseMenu = Ui("Pause_Menu", canvas.transform, false);
        var deathFrame = Ui("Mati", canvas.transform, false);
        var shop = Ui("Toko_Frame", canvas.transform, false);

        var score = Label("Score", hud.transform, "SCORE: 0");
        var bonus = Label("Bonus", hud.transform, "1X");
        var money = Label("Uang", hud.transform, "$0");
        var fps = Label("FPS", hud.transform, "FPS: 0");
        var health = Ui("Health", hud.transform);
        health.AddComponent<Image>();
        var boostButton = Ui("Boost", hud.transform);
        var boost = boostButton.AddComponent<Boost_Button>();
        boost.pemain = player;
        boostButton.AddComponent<Button>().onClick.AddListener(boost.Boost);
        Ui("Boost_CD", boostButton.transform).AddComponent<Image>();
        var timeStop = Handler("timestop", hud.transform, s => s.TimeStop);
        Ui("TimeStop_CD", timeStop.transform).AddComponent<Image>();
        var pause = Handler("Pause", hud.transform, s => s.Pause_Game);
        pause.pause_Menu = pauseMenu;

        Handler("Resume", pauseMenu.transform, s => s.Pause_Game).pause_Menu = pauseMenu;
        foreach (var frame in new[] { pauseMenu, deathFrame })
        {
            Handler("Restart", frame.transform, s => () => s.Restart_Gamenya(boost));
            Handler("Menu", frame.transform, s => s.Balik_Ke_Menu);
        }

        var deathScore = Label("score", deathFrame.transform);
        Label("combo", deathScore.transform);
        var high = Label("highscore", deathFrame.transform);
        Label("baru", high.transform, "BARU!").SetActive(false);
        Label("jumlah_bunuh", Label("Bunuh", deathFrame.transform, "Bunuh").transform);
        Label("jumlah_score", Label("hitungan_score", deathFrame.transform, "Score/100").transform);
        Label("total", deathFrame.transform);
        var levelBar = Ui("Level_bar", deathFrame.transform);
        Ui("latar", levelBar.transform).AddComponent<Image>();
        var fill = Ui("isi", levelBar.transform);
        fill.AddComponent<Image>();
        fill.transform.localScale = new Vector3(0, 0.1187857f, 1);
        Label("Uang", deathFrame.transform);

        // The shop: pages in the order Advanced, Upgrade_Pemain, Utilitas, Extra; page 1 shows first.
        var buying = Ui("Pembelian", shop.transform);
        var pages = new[] { ("Advanced", -1000f), ("Upgrade_Pemain", 0f), ("Utilitas", 1000f), ("Extra", 1000f) }
            .ToDictionary(p => p.Item1, p => { var page = Ui(p.Item1, buying.transform); page.transform.localPosition = new Vector3(p.Item2, 0, 0); return page.transform; });
        string PageOf(string key) => key switch
        {
            "Kecepatan" or "Max Combo" or "Tambah Darah" or "Roket" => "Upgrade_Pemain",
            "Roket Pecah" or "Pecah" or "Auto Mantul" => "Utilitas",
            "Kunci aneh" or "Anti duri" => "Extra",
            _ => "Advanced",
        };
        GameObject Item(string key, int pips)
        {
            var panel = Ui("Item_" + key, pages[PageOf(key)]);
            var level = Ui("Level", panel.transform);
            for (int i = 0; i < pips; i++) Ui("pip_" + i, level.transform).AddComponent<Image>().color = Color.gray;
            Label("Harga", panel.transform);
            Ui("Habis", panel.transform, false);
            Handler(key, panel.transform, s => s.Mau_beli_apa);
            return panel;
        }
        gm.ListSkillUI = gm.StatusLevel.Select(p => Item(p.Key, p.Value.Max)).ToArray();
        gm.ListTokoTanpaLevel = gm.StatusTanpaLevel.Select(p => Item(p.Key, 0)).ToArray();

        var buy = Ui("Beli", shop.transform);
        var beli = buy.AddComponent<Beli_Button>();
        buy.AddComponent<Button>().onClick.AddListener(beli.BeliBarang);
        beli.uang_tidak_Cukup_GO = Label("Uang_Kurang", shop.transform, "Uang tidak cukup!");
        beli.uang_tidak_Cukup_GO.SetActive(false);
        beli.audioClips = Clips("berhasil", "gagal");
        Handler("Prev", shop.transform, s => s.Page_sebelumnya);
        Handler("Next", shop.transform, s => s.Page_Berikutnya);
        var exit = Handler("Keluar", shop.transform, s => s.KeluarShop);
        exit.Toko_frame = shop;
        exit.Main_Frame = hud;

        var shopTrigger = Make("Toko", null, 10, 2);
        Solid<BoxCollider2D>(shopTrigger, new Vector2(2, 4), true);
        var toko = shopTrigger.AddComponent<Toko_Script>();
        toko.toko_frame = shop;
        toko.main_frame = hud;
        toko.Dialog_Toko = new[] { "Selamat datang!", "Mau beli apa?" };

        gm.trajectory = trajectory;
        gm.Health_Rect = (RectTransform)health.transform;
        gm.Score = score;
        gm.Bonus = bonus;
        gm.Uang_Text = money.GetComponent<Text>();
        gm.Fps_text = fps.GetComponent<Text>();
        gm.Pemain_gameObject = player;
        gm.Pemain_Death_Effect = Effect("Efek_Mati_Pemain");
        gm.Particle_Lompat = Effect("Particle_Lompat");
        gm.Boost_Pemakaian = boostButton;
        gm.TimeStop_Pemakaian = timeStop.gameObject;
        gm.Main_Frame = hud;
        gm.Mati_Frame = deathFrame;
        gm.Pembelian_Frame = buying;
        gm.Teleport_Spawn = teleportSpawn;
        gm.ButtonScript = pause;
        gm.Dialog_Text = dialog;
        gm.beli_button = beli;

        HealthBar = health.transform;
        Player = player.transform;
        BossBar = fight.Darah_board.transform;
    }
}
