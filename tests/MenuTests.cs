/*
 * Menu tests show the saved money and check that the character turns steadily. Play must open
 * SampleScene and Quit must ask the engine to quit. In the settings panel, Low and High switch
 * lens distortion and bloom and save them, and the volume slider's saved value reaches every
 * AudioSource once the game scene loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MenuShowsSavedMoneyTurnsTheCharacterPlayOpensTheGameAndQuitEnds()
    {
        PlayerPrefs.SetInt("Uang", 1234);
        Host.Start("Menu");
        Assert.Contains("Uang: $1234", Show());
        var character = GameObject.Find("Karakter").transform;
        float before = Mathf.Atan2(character.up.y, character.up.x) * Mathf.Rad2Deg;
        Run("wait 60");
        // Over 60 frames the character turns 50 degrees. The angle comes from Atan2, so a turn
        // crossing ±180° would change the difference by 360.
        Assert.Equal(50f, Mathf.Atan2(character.up.y, character.up.x) * Mathf.Rad2Deg - before, 2);

        Run("click Play", "wait 1");
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);

        Host.Start("Menu");
        Run("click Quit");
        Assert.True(EngineLoop.QuitRequested);
    }

    [Fact]
    public void SettingsSwapPanelsSaveDetailAndVolumeThatTheGameAppliesToEverySound()
    {
        Host.Start("Menu");
        Run("click Settings");
        Assert.Null(GameObject.Find("MainMenu"));
        var pp = Find<PostProcess>();

        Run("click Low");
        Assert.False(pp.lensDistortion.enabled.value);
        Assert.Equal(10, pp.bloom.intensity.value);
        // Low saves lens 0 and bloom 10 in PlayerPrefs; High saves 1 and 20.
        Assert.Equal((0, 10), (PlayerPrefs.GetInt("lensEnabled"), PlayerPrefs.GetInt("bloomIntensity")));
        Run("click High");
        Assert.True(pp.lensDistortion.enabled.value);
        Assert.Equal((1, 20), (PlayerPrefs.GetInt("lensEnabled"), PlayerPrefs.GetInt("bloomIntensity")));

        Run("slide Volume 0.4");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Suara_Volume"));
        Run("click Back");
        Assert.NotNull(GameObject.Find("MainMenu"));
        Assert.Null(GameObject.Find("Setting"));

        // Two frames into the game scene, every AudioSource must carry the 0.4 volume saved from
        // the menu slider.
        Run("click Play", "wait 2");
        var sounds = Object.FindObjectsOfType<AudioSource>();
        Assert.NotEmpty(sounds);
        Assert.All(sounds, s => Assert.Equal(0.4f, s.volume));
    }
}
