/*
 * Handles the game's UI button callbacks: pausing and resuming, restarting or leaving scenes,
 * opening panels, changing post-processing detail, time stop, leaving the shop, choosing a
 * purchase and paging through the shop. Start caches GameManager and PostProcess in every scene.
 * Outside the menu it also caches the EventSystem's AudioSource, the Beli_Button and the four shop
 * page frames, and every handler that plays a click or moves a page depends on those. The current
 * shop page is kept in gm.Page_yang_dipilih, so it is shared by all instances of this script.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using TMPro;

public class Button_script : MonoBehaviour
{
    public GameObject pause_Menu;
    public GameObject Toko_frame;
    public GameObject Main_Frame;

    /// <summary>
    /// Stays null, like the four page frames, when no active object named "Pembelian" exists at
    /// Start.
    /// </summary>
    GameObject Pembelian_Frame = null;
    GameObject Upgrade_Pemain_frame;
    GameObject Extra_Frame;
    GameObject Utilitas_Frame;
    GameObject Advanced_Frame;

    AudioSource audioSource;
    GameManager gm;
    PostProcess pp;
    Beli_Button beli_button;

    void Start()
    {
        pp = FindObjectOfType<PostProcess>();

        gm = FindObjectOfType<GameManager>();
        // In the menu, only the scene, panel and Detail handlers have the references they use.
        if(!gm.Dalam_menu)
        {
            audioSource = GameObject.Find("EventSystem").GetComponent<AudioSource>();
            beli_button = FindObjectOfType<Beli_Button>();

            // GameObject.Find returns only active objects, so the shop frame must be active when
            // Start runs.
            if (GameObject.Find("Pembelian") != null)
            {
                Pembelian_Frame = GameObject.Find("Pembelian");
                Upgrade_Pemain_frame = Pembelian_Frame.transform.Find("Upgrade_Pemain").gameObject;
                Utilitas_Frame = Pembelian_Frame.transform.Find("Utilitas").gameObject;
                Advanced_Frame = Pembelian_Frame.transform.Find("Advanced").gameObject;
                Extra_Frame = Pembelian_Frame.transform.Find("Extra").gameObject;
            }
        }
    }

    /// <summary>
    /// Both checks must pass, and the match is on the selected object's name: for example, a
    /// selected "Pause_Button" under the pointer returns true.
    /// </summary>
    public static bool ApakahMouseOverBoost()
    {
        if (EventSystem.current.IsPointerOverGameObject() && EventSystem.current.currentSelectedGameObject != null)
        {
            if (EventSystem.current.currentSelectedGameObject.name.Contains("Boost") || EventSystem.current.currentSelectedGameObject.name.Contains("Pause"))
            {
                return true;
            }
        }

        return false;
    }

    public static bool ApakahMouseOverTimeStop()
    {
        if (EventSystem.current.IsPointerOverGameObject() && EventSystem.current.currentSelectedGameObject != null)
        {
            // string.Contains is case-sensitive, so "timestop" does not match a name written
            // "TimeStop".
            if (EventSystem.current.currentSelectedGameObject.name.Contains("timestop") || EventSystem.current.currentSelectedGameObject.name.Contains("Pause"))
            {
                return true;
            }
        }

        return false;
    }

    public void Pause_Game()
    {
        // Acts as a toggle on the static flag, so one button both pauses and resumes.
        if (!GameManager.PauseGame)
        {
            Time.timeScale = 0;
            // With both scales at zero, Update deltas and physics steps stop until BalikNormal
            // restores them.
            Time.fixedDeltaTime = 0;
            audioSource.Play();
            GameManager.PauseGame = true;
            pause_Menu.SetActive(true);
        }
        else
        {
            gm.BalikNormal();
            audioSource.Play();
            // The player is still kinematic from the paused frames, so this impulse adds nothing
            // and the player goes on at the velocity it had.
            GameManager.rb_pemain.AddForce(GameManager.rb_pemain.velocity, ForceMode2D.Impulse);
            GameManager.PauseGame = false;
            // Resuming also clears the apakah_tekan flag.
            GameManager.apakah_tekan = false;
            pause_Menu.SetActive(false);
        }
    }

    public void Restart_Gamenya(Boost_Button boost_button_scr)
    {
        // Time is restored before the load because timeScale carries over into the reloaded scene.
        gm.BalikNormal();

        gm.Apakah_Mati = false;
        if (gm.dalam_shop)
        {
            gm.dalam_shop = false;
        }

        // LoadScene loads on the next frame, so the lines below still run on the current scene's
        // objects.
        SceneManager.LoadScene("SampleScene");
        
        audioSource.Play();
        GameManager.PauseGame = false;
        
        boost_button_scr.Matikan_Boost();
    }

    public void Balik_Ke_Menu()
    {
        gm.BalikNormal();
        // Loads the scene one build index below the active one, so the menu must sit just before
        // this scene in the build list.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void Keluar_Game()
    {
        Application.Quit();
    }

    public void MainGame()
    {
        SceneManager.LoadScene("SampleScene");
    }

    public void Ke_Setting(GameObject setting_menu)
    {
        // Hides this button's parent panel before showing the target panel.
        this.transform.parent.gameObject.SetActive(false);
        setting_menu.SetActive(true);
    }

    public void Balik_Ke_Menu(GameObject main_menu)
    {
        main_menu.SetActive(true);
        this.transform.parent.gameObject.SetActive(false);
    }

    public void Detail(bool detail)
    {
        // false gives no lens distortion and bloom 10; true gives lens distortion and bloom 20.
        // Each value is also saved to PlayerPrefs.
        if(!detail)
        {
            pp.lensDistortion.enabled.value = false;
            PlayerPrefs.SetInt("lensEnabled", 0);
            pp.bloom.intensity.value = 10;
            PlayerPrefs.SetInt("bloomIntensity", 10);
        }
        else
        {
            pp.lensDistortion.enabled.value = true;
            PlayerPrefs.SetInt("lensEnabled", 1);
            pp.bloom.intensity.value = 20;
            PlayerPrefs.SetInt("bloomIntensity", 20);
        }
    }

    public void TimeStop()
    {
        // Only sets the flag, and only when time stop is off, its "TimeStop" level is above zero
        // and gm allows it; the key must exist in StatusLevel.
        if(!gm.TimeStop && gm.StatusLevel["TimeStop"].Level > 0 && gm.boleh_timestop)
        {
            gm.TimeStop = true;
        }
    }

    public void KeluarShop()
    {
        // Guarded by dalam_shop, so repeated clicks do nothing; leaving also turns health loss
        // back on.
        if(gm.dalam_shop)
        {
            audioSource.Play();
            Toko_frame.SetActive(false);
            Main_Frame.SetActive(true);
            gm.boleh_kurang_Health = true;
            gm.dalam_shop = false;
        }
    }

    public void Mau_beli_apa()
    {
        audioSource.Play();
        
        // The purchase key is this button's own GameObject name, and its level display is the
        // "Level" child of the same parent.
        beli_button.Beli_apa = gameObject.name;
        beli_button.Kumpulan_Level = this.transform.parent.gameObject.transform.Find("Level").gameObject;
    }

    public void Page_sebelumnya()
    {
        // Pages run 0 Advanced, 1 Upgrade_Pemain, 2 Utilitas, 3 Extra and clamp at 0. For example,
        // going from 2 to 1 slides Upgrade_Pemain to x=0 and pushes Utilitas right to 1000; at
        // page 0, case 0 simply runs again.
        gm.Page_yang_dipilih = gm.Page_yang_dipilih <= 0 ? 0 : --gm.Page_yang_dipilih;
        switch(gm.Page_yang_dipilih)
        {
            case 0:
                LeanTween.moveLocal(Advanced_Frame, new Vector3(0, 0, 0), 0.35f);
                LeanTween.moveLocal(Upgrade_Pemain_frame, new Vector3(1000, 0, 0), 0.35f);
                break;
            case 1:
                LeanTween.moveLocal(Upgrade_Pemain_frame, new Vector3(0, 0, 0), 0.35f);
                LeanTween.moveLocal(Utilitas_Frame, new Vector3(1000, 0, 0), 0.35f);
                break;
            case 2:
                LeanTween.moveLocal(Utilitas_Frame, new Vector3(0, 0, 0), 0.35f);
                LeanTween.moveLocal(Extra_Frame, new Vector3(1000, 0, 0), 0.35f);
                break;
        }
    }

    public void Page_Berikutnya()
    {
        // Clamps at 3. For example, going from 1 to 2 pushes Upgrade_Pemain left to -1000 and
        // slides Utilitas to x=0.
        gm.Page_yang_dipilih = gm.Page_yang_dipilih >= 3 ? 3 : ++gm.Page_yang_dipilih;
        switch (gm.Page_yang_dipilih)
        {
            case 1:
                LeanTween.moveLocal(Advanced_Frame, new Vector3(-1000, 0, 0), 0.35f);
                LeanTween.moveLocal(Upgrade_Pemain_frame, new Vector3(0, 0, 0), 0.35f);
                break;
            case 2:
                LeanTween.moveLocal(Upgrade_Pemain_frame, new Vector3(-1000, 0, 0), 0.35f);
                LeanTween.moveLocal(Utilitas_Frame, new Vector3(0, 0, 0), 0.35f);
                break;
            case 3:
                LeanTween.moveLocal(Utilitas_Frame, new Vector3(-1000, 0, 0), 0.35f);
                LeanTween.moveLocal(Extra_Frame, new Vector3(0, 0, 0), 0.35f);
                break;
        }
    }
}
