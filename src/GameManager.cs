/*
 * Runs a 2D drag-to-launch loop. Holding a mouse button starts a drag that slows time and drains
 * berapaHp, and releasing it pushes the Pemain body with a force built from the drag vector. The
 * class also keeps the combo multiplier, score and money, saves money, high score and shop levels
 * in PlayerPrefs, runs TimeStop with its post-processing fades and cooldown, and fills the death
 * screen with counting animations. Start caches components, restores saved levels, paints the shop
 * UI and spawns enemies; Update then routes input each frame through Lakukan_Projectile, OnDrag
 * and BalikNormal.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;
using TMPro;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Awake sets this only while it is still null, so a second GameManager leaves the first one
    /// here.
    /// </summary>
    public static GameManager instance;

    public Trajectory trajectory;
    public RectTransform Health_Rect;

    public Camera cam;
    [Header("GameOBject")]

    public GameObject Score;
    public GameObject Bonus;
    public GameObject Pemain_gameObject;
    public GameObject Pemain_Death_Effect;

    public GameObject[] Musuh_Prefab;

    public GameObject Particle_Lompat;
    public GameObject Boost_Pemakaian;
    public GameObject TimeStop_Pemakaian;

    public GameObject Main_Frame;
    public GameObject Mati_Frame;
    public GameObject Pembelian_Frame;
    public GameObject Teleport_Spawn;

    public Button_script ButtonScript;

    public TextMeshPro Dialog_Text;
    public Beli_Button beli_button;

    private Pergerakan_Pemain pemain;
    private Camera_Movement cm;

    private PostProcess pp;
    private Boss_Bulat_Trigger blt;
    #region Variable
    public bool boleh_kurang_Health = true;
    public bool Dalam_menu;
    public bool dalam_shop;

    public bool boleh_spawn_obj = true;
    /// <summary>
    /// Static, and true while a drag is held. Lakukan_Projectile sets it on mouse down and clears
    /// it on mouse up; batalkan_Drag and the dead branch of Update also clear it.
    /// </summary>
    public static bool apakah_tekan;
    /// <summary>
    /// Set while AnimasiText is running, so a call made during an animation does nothing; that call
    /// is dropped, not queued.
    /// </summary>
    private bool CD_animasi;
    /// <summary>
    /// Recomputed at the end of each unpaused Update, so a drag can start only if the previous
    /// frame ended with berapaHp above 0 and the body alive.
    /// </summary>
    private bool Boleh_Projectile = true;

    public Text Uang_Text;
    private Text Bonus_Text;

    /// <summary>
    /// Static, so other scripts can reach the body; it is assigned in Start.
    /// </summary>
    public static Rigidbody2D rb_pemain;
    #endregion

    #region Power
    public int Page_yang_dipilih = 1;
    float kurang_time = 0.05f;
    #endregion
    
    #region Score
    /// <summary>
    /// Seconds left before the combo drops back to 1X. Every TambahinScore call resets it to 3.
    /// </summary>
    private float waktu_bonus_habis = 3;
    /// <summary>
    /// Current combo multiplier, kept between 1 and Combo_Status.
    /// </summary>
    private int berapa_bonus = 1;
    #endregion
    #region Bullet
    /// <summary>
    /// Multiplies the clamped drag distance. At Kecepatan level 0 the distance caps at 7, so the
    /// launch force is at most 7 × 4 = 28.
    /// </summary>
    [SerializeField]
    float pushForce = 4;
    #endregion
    #region FPSCounter

    [Header("FPS Counter")]

    int framecount;
    /// <summary>
    /// Moved forward by 1 / updateRate (0.25 s) each time it passes, so fps is the frame count of
    /// the last quarter second times 4; for example, 15 frames read as 60.
    /// </summary>
    float nextUpdate;
    float fps;
    float updateRate = 4;
    public Text Fps_text;
    #endregion

    #region Slow Motion
    [Header("Force")]
	private Vector2 startPoint;
	private Vector2 endPoint;
	private Vector2 direction;
	/// <summary>
	/// Static launch vector from the latest OnDrag; OnDragEnd pushes the body with it.
	/// </summary>
	public static Vector2 force;
    private float distance;
    [Header("SlowMotion")]
    public float SlowdownFactor = 0.05f;
    public float SlowdownLength = 2;

    /// <summary>
    /// Set to 1 and 0.02 in Start; BalikNormal restores these values.
    /// </summary>
    private float Normal_timescale;
    private float NormalFixedDeltatime;
    #endregion

    #region Power Level
    [Header("Power level")]
    public float kecepatan_distance = 8;
    public int Level_Kecepatan;

    /// <summary>
    /// TambahinScore recomputes this as 2 + 2 × the Max Combo level; level 6 gives 14.
    /// </summary>
    public int Combo_Status = 2;
    public int Combo_Level;

    float _HasilTambahDarah = 1;
    /// <summary>
    /// Fraction of 100 HP that one launch costs: 1 minus 0.12 per Tambah Darah level. At level 0 a
    /// launch costs 100, and at level 7 it costs 100 × 0.16 = 16.
    /// </summary>
    public float Hasil_Tambah_darah
    {
        get
        {
            return _HasilTambahDarah - 0.12f * StatusLevel["Tambah Darah"].Level;
        }

        set
        {
            _HasilTambahDarah = value;
        }
    }

    public int Tambah_Darah_Level;
    [Header("UI Skill")]
    public GameObject[] ListSkillUI;
    public GameObject[] ListTokoTanpaLevel;

    /// <summary>
    /// Keys here also serve as PlayerPrefs keys in Start, and ListSkillUI is matched to this
    /// dictionary by position through ElementAt. The UI array therefore has to follow the
    /// enumeration order of these entries. Each price array has ten slots, padded with zeros past
    /// the usable levels.
    /// </summary>
    public Dictionary<string, PemberianSkillClass> StatusLevel = new Dictionary<string, PemberianSkillClass>()
    {
        { "Kecepatan",
            new PemberianSkillClass(0,6, new int []
            {
                1500,3000,5000,10000,15000,25000,0,0,0,0
            })
        },
        { "Max Combo",new PemberianSkillClass(0,6,new int[]
        {
            3000,4500,6000,8000,10000,12500,0,0,0,0
        }) },
        { "Tambah Darah",new PemberianSkillClass(0,7,new int[]
        {
            5000,10000,12500,15000,18500,20000,30000,0,0,0
        }) },

        { "Roket",new PemberianSkillClass(0,8,new int[]
        {
            30000,40000,45000,60000,75000,80000,85000,100000,0,0
        }) },

        { "Roket Pecah",new PemberianSkillClass(0,7,new int[]
        {
           100000,185000,300000,500000,700000,750000,1000000,0,0,0
        }) },

        { "Pecah",new PemberianSkillClass(0,5,new int[]
        {
           10000,30000,50000,75000,90000,0,0,0,0,0
        }) },

        { "Auto Mantul",new PemberianSkillClass(0,8,new int[]
        {
           15000,50000,100000,185000,300000,495000,650000,800000,0,0
        }) },

        { "Meledak",new PemberianSkillClass(0,9,new int[]
        {
           100000,200000,350000,500000,1000000,1500000,2000000,3000000,5000000,0
        }) },

        { "TimeStop",new PemberianSkillClass(0,4,new int[]
        {
           50000,100000,150000,200000,0,0,0,0,0,0
        }) },

        
    };

    /// <summary>
    /// Matched by position to ListTokoTanpaLevel in Start. Each SudahBeli is restored from a
    /// PlayerPrefs int with the same key, where any nonzero value counts as bought.
    /// </summary>
    public Dictionary<string, PemberianTanpaLevelClass> StatusTanpaLevel = new Dictionary<string, PemberianTanpaLevelClass>()
    {
        { "Ledakan Roket",
            new PemberianTanpaLevelClass(false,9500000)
        },
        { "Uang Bonus",new PemberianTanpaLevelClass(false,10000000)
        },
        { "Kunci aneh",new PemberianTanpaLevelClass(false,75000)
        },
        { "Anti duri",new PemberianTanpaLevelClass(false,100000)
        },


        
    };
    [Header("UTILITAS")]
    public bool Ada_beli_split;
    public int Level_Split;
    public int Kesempatan_Untuk_split = 20;

    public bool Ada_beli_Roket_Pecah;
    public int Level_Roket_Pecah;
    public int Kesempatan_untuk_Roket_Pecah = 35;

    public bool Ada_Auto_Mantul;
    public int Level_Auto_Mantul;
    
    public float Durasi_Auto_Mantul = 5;
    [Header("ADVANCED")]
    public bool Ada_beli_Meledak;
    public int Level_Meledak;
    public int Kesempatan_Untuk_Meledak = 30;

    public bool Ada_beli_TimeStop;
    public int Level_TimeStop;
    /// <summary>
    /// Base tick count for TimeStop. Lakukan_TimeStop adds the TimeStop level, so level 4 runs 3 +
    /// 4 = 7 one-second ticks.
    /// </summary>
    public int Waktu_TimeStop = 3;
    public bool Ada_beli_Roket_Meledak;
    public bool Ada_beli_Bonus_Uang;
    [Header("EXTRA")]
    public bool Ada_beli_Kunci_aneh;
    public bool Ada_beli_Anti_duri;
    #endregion

    #region Total

    [Header("Hasil")]

    GameObject score_frame;
    GameObject HighScore_frame;
    GameObject Bunuh_frame;
    GameObject hitungan_score_Frame;
    GameObject total_frame;

    GameObject Level_bar_frame;
    GameObject Uang_Frame;
    /// <summary>
    /// Grows by multiplier × val in TambahinScore and is compared with HighScore when the player
    /// dies.
    /// </summary>
    private int Score_Value;
    public int HighScore;
    public bool apakah_score_baru;
    public int berapa_bunuh;
    public int score_dihitung;
    public int level ;
    /// <summary>
    /// Raised on death by Tunjukkan_Death_Frame; the death-screen bar scales to exp / max_exp.
    /// </summary>
    public int exp ;
    public int max_exp = 100;  

    #endregion

    #region Time Stop

    [Header("Time Stop")]
    public float CD_timestop = 60;
    public readonly float max_TimeStop_CD =  60;
    public bool Kurangin_Timestop;
    public bool boleh_timestop = true;
    public AudioClip[] Suara_TimeStop;

    /// <summary>
    /// Both sources are taken by child order under this object's first child in Start, so that
    /// hierarchy order must stay as it is.
    /// </summary>
    private AudioSource TimeStop_Sound;
    private AudioSource Ticking_Sound;

    #endregion

    #region Lerp
    [Header("Bool Untuk lerp")]

    [HideInInspector]
    public bool kurangin_HP;

    [HideInInspector]
    public bool Lerp_Tambah_HP_ditanah;

    /// <summary>
    /// Starts true, so the EXP bar eases from the first frame; Lerp_hitungan_Kematian sets it again
    /// after the death counters finish.
    /// </summary>
    bool Lerp_EXP_bar = true;
    #endregion

    #region HP, Score dan Uang
    public int Uang;
    public float _berapaHp = 100;
    #endregion
    
    #region Property
    public bool Apakah_Mati
    {
        get;
        set;
    }
    public bool ApakahLagiLawanBoss
    {
        get;
        set;
    }

    /// <summary>
    /// Static. BalikNormal clears it; while it is true, Update skips drag input and freezes the
    /// living body.
    /// </summary>
    public static bool PauseGame
    {
        get;
        set;
    }
    
    /// <summary>
    /// Each assignment refreshes the money text and writes PlayerPrefs, so TambahinScore's two
    /// assignments save twice per call.
    /// </summary>
    public int UANG
    {
        get
        {
            return Uang;
        }
        set
        {
            Uang = value;
            Uang_Text.text = string.Format("${0}", value);
            PlayerPrefs.SetInt("Uang", value);
        }
    }

    /// <summary>
    /// The setter clamps to 0–100 and cancels any running tween so that only the newest bar width
    /// animates. The tween lasts 0.2 s when deltaTime is at least 0.015 (for example 60 fps,
    /// 0.0167); otherwise it lasts 0.2 × deltaTime, such as 0.00167 s at 120 fps.
    /// </summary>
    public float berapaHp
    {
        get
        {
            return _berapaHp;
        } 
        set
        {
            _berapaHp = Mathf.Clamp(value, 0, 100);
            LeanTween.cancel(Health_Rect);
            Health_Rect.LeanScaleX(_berapaHp / 100, 0.2f * Time.deltaTime >= 0.003f ? 0.2f : 0.2f * Time.deltaTime).setEaseLinear();
        }
    }

    private bool timestop;

    /// <summary>
    /// Assigning true starts Lakukan_TimeStop, and assigning false starts nothing. The coroutine
    /// assigns false itself when its ticks end.
    /// </summary>
    public bool TimeStop{          
        get
        {
            return timestop;
        }
        set
        {
            timestop = value;
            if (timestop == true)
            {
                StartCoroutine(Lakukan_TimeStop());
            }
        }
    }
    #endregion

    #region Awake
    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }
    #endregion

    #region Custom Function

    #region Animasi dan Aktifasi UI
    /// <summary>
    /// Must be started with StartCoroutine. It reveals one more character every 0.05 s, running i
    /// up to Teks.Length so the last Substring is the whole text; a 20-character text takes 21
    /// steps, about 1.05 s. The text then holds for 8 s and clears.
    /// </summary>
    public IEnumerator AnimasiText(string Teks)
    {
        if (!CD_animasi)
        {
            CD_animasi = true;
            Dialog_Text.text = "";
            for (int i = 0; i < Teks.Length + 1; i++)
            {
                Dialog_Text.text = Teks.Substring(0, i);
                yield return new WaitForSeconds(0.05f);
            }
            yield return new WaitForSeconds(8);
            Dialog_Text.text = "";
            CD_animasi = false;
        }
    }

    /// <summary>
    /// Waits 1 s of scaled time, then ticks once per real second, so slow motion does not stretch
    /// the ticks. It then releases every flagged Musuh, fades the effects back and starts the
    /// cooldown.
    /// </summary>
    IEnumerator Lakukan_TimeStop()
    {
        if (boleh_timestop)
        {
            boleh_timestop = false;
            PlayTimeStop(0);
            StartCoroutine(LensDist_TimeStop(false));
            StartCoroutine(ColorGrad_TimeStop(false));
            yield return new WaitForSeconds(1);
            for (int i = 1; i <= Waktu_TimeStop + StatusLevel["TimeStop"].Level; i++)
            {
                Ticking_Sound.Play();

                yield return new WaitForSecondsRealtime(1);
                Ticking_Sound.Stop();

            }
            // Cleared before the enemies are processed, so from here on OnDragEnd charges HP for
            // launches again.
            TimeStop = false;
            foreach (Musuh item in FindObjectsOfType<Musuh>())
            {
                if (item.Kenak_waktu_timestop)
                {
                    item.Kena_Ledakan();
                }
            }
            PlayTimeStop(1);
            StartCoroutine(LensDist_TimeStop(true));
            StartCoroutine(ColorGrad_TimeStop(true));
            Kurangin_Timestop = true;
            // Shows the cooldown overlay that Update shrinks as CD_timestop runs down.
            TimeStop_Pemakaian.transform.GetChild(0).gameObject.SetActive(true);
            
        }
    }

    /// <summary>
    /// With Balik_Lagi false, intensity is pulled toward -70 until it passes -69, held for 0.1 s,
    /// then pulled toward 25 until it reaches -26. With true, only the return half runs. The lerp
    /// factor is 0.1 × the elapsed scaled time, so it covers 20 % of the gap per frame after 2 s
    /// and snaps once 10 s have passed.
    /// </summary>
    IEnumerator LensDist_TimeStop(bool Balik_Lagi)
    {
        float time_dulu = Time.time;

        if (!Balik_Lagi)
        {
            while (pp.lensDistortion.intensity.value > -69)
            {

                pp.lensDistortion.intensity.value = Mathf.Lerp(pp.lensDistortion.intensity.value, -70, (Time.time - time_dulu)  * 0.1f);
                cm.Shake(0.5f, 0.5f, 1f);
                yield return null;
            }

            yield return new WaitForSecondsRealtime(0.1f);

        }
        // time_dulu is not reset, so the factor keeps growing from where the first loop left it.
        while (pp.lensDistortion.intensity.value < -26)
            {
            pp.lensDistortion.intensity.value = Mathf.Lerp(pp.lensDistortion.intensity.value, 25, (Time.time - time_dulu) * 0.1f);
                cm.Shake(0.5f, 0.5f, 1f);
            yield return null;
        }
        
    }

    /// <summary>
    /// Same scheme as the lens fade: saturation drops to about -84, then returns until it reaches
    /// -1, with no pause in between.
    /// </summary>
    IEnumerator ColorGrad_TimeStop(bool Balik_Lagi)
    {
        float time_dulu = Time.time;

        if (!Balik_Lagi)
        {
            while (pp.colorGrading.saturation.value > -84)
            {

                pp.colorGrading.saturation.value = Mathf.Lerp(pp.colorGrading.saturation.value, -85, (Time.time - time_dulu) * 0.1f);

                yield return null;
            }

        }
        while (pp.colorGrading.saturation.value < -1)
        {
            pp.colorGrading.saturation.value = Mathf.Lerp(pp.colorGrading.saturation.value, 0, (Time.time - time_dulu) * 0.1f);
            yield return null;
        }

    }

    /// <summary>
    /// Counts each value from 0 up to and including itself, one step per 0.03 s of scaled time,
    /// playing clip 5 at every step; a value of 100 takes about 3 s. Ending with Lerp_EXP_bar makes
    /// the EXP bar move only after the counters finish.
    /// </summary>
    IEnumerator Lerp_hitungan_Kematian(int val_bunuh, Text text_bunuh,int val_score,Text text_Score,int val_total, Text text_Total)
    {
        text_bunuh.text    = "0";
        text_Score.text    = "0";
        text_Total.text    = "0";

        yield return new WaitForSeconds(1);

        pemain.audioSource.clip = pemain.audioclip[5];

        for (int i=0; i<=val_bunuh; i++)
        {
            text_bunuh.text = string.Format("+{0}", i.ToString());
            pemain.audioSource.Play();

            yield return new WaitForSeconds(0.03f);
        }
        yield return new WaitForSeconds(1);

        for (int i = 0; i <= val_score; i++)
        {
            text_Score.text = string.Format("+{0}", i.ToString());
            pemain.audioSource.Play();
            yield return new WaitForSeconds(0.03f);
        }
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i <= val_total; i++)
        {
            text_Total.text = string.Format("+{0}", i.ToString());
            pemain.audioSource.Play();
            yield return new WaitForSeconds(0.03f);
        }

        yield return new WaitForSeconds(1);

        Lerp_EXP_bar = true;
    }

    #endregion

    #region Start
    void Start()
    {
        pemain = Pemain_gameObject.GetComponent<Pergerakan_Pemain>();
        pp = FindObjectOfType<PostProcess>();
        cm = FindObjectOfType<Camera_Movement>();

        blt = FindObjectOfType<Boss_Bulat_Trigger>();

        rb_pemain = Pemain_gameObject.GetComponent<Rigidbody2D>();

        Bonus_Text = Bonus.GetComponent<Text>();

        pemain.NonAktifRB();

        // Transform.Find returns null when the named child is absent, and reading gameObject then
        // throws, so these child names must match the death frame.
        score_frame        = Mati_Frame.transform.Find("score").gameObject;
        HighScore_frame    = Mati_Frame.transform.Find("highscore").gameObject;
        Bunuh_frame        = Mati_Frame.transform.Find("Bunuh").gameObject;
        hitungan_score_Frame = Mati_Frame.transform.Find("hitungan_score").gameObject;
        total_frame        = Mati_Frame.transform.Find("total").gameObject;

        Level_bar_frame    = Mati_Frame.transform.Find("Level_bar").gameObject;

        Uang_Frame         = Mati_Frame.transform.Find("Uang").gameObject;

        TimeStop_Sound = transform.GetChild(0).GetChild(0).GetComponent<AudioSource>();
        Ticking_Sound = transform.GetChild(0).GetChild(1).GetComponent<AudioSource>();
        // GetInt returns 0 for a key that was never saved; the setter writes the value straight
        // back and fills the text.
        UANG = PlayerPrefs.GetInt("Uang");


        // Each read uses the same string as its dictionary key, so a skill never bought starts at
        // level 0.
        StatusLevel["Kecepatan"].Level = PlayerPrefs.GetInt("Kecepatan");
        StatusLevel["Max Combo"].Level = PlayerPrefs.GetInt("Max Combo");
        StatusLevel["Tambah Darah"].Level = PlayerPrefs.GetInt("Tambah Darah");
        StatusLevel["Roket"].Level = PlayerPrefs.GetInt("Roket");

        StatusLevel["Roket Pecah"].Level = PlayerPrefs.GetInt("Roket Pecah");
        StatusLevel["Pecah"].Level = PlayerPrefs.GetInt("Pecah");

        StatusLevel["Auto Mantul"].Level = PlayerPrefs.GetInt("Auto Mantul");

        StatusLevel["Meledak"].Level = PlayerPrefs.GetInt("Meledak");
        StatusLevel["TimeStop"].Level = PlayerPrefs.GetInt("TimeStop");

        StatusTanpaLevel["Ledakan Roket"].SudahBeli = PlayerPrefs.GetInt("Ledakan Roket") != 0;
        StatusTanpaLevel["Uang Bonus"].SudahBeli = PlayerPrefs.GetInt("Uang Bonus") != 0;
        StatusTanpaLevel["Kunci aneh"].SudahBeli = PlayerPrefs.GetInt("Kunci aneh") != 0;
        StatusTanpaLevel["Anti duri"].SudahBeli = PlayerPrefs.GetInt("Anti duri") != 0;


        // Whitens the first Level pips under "Level", so that child needs at least as many
        // children as Max. A maxed skill shows "Kehabisan"; otherwise the price of the next level
        // is shown, for example Kecepatan at level 2 shows "5000$".
        for (int i= 0; i<ListSkillUI.Length; i++)
        {
            for (int j = 0; j < StatusLevel.ElementAt(i).Value.Level; j++)
            {
                ListSkillUI[i].transform.Find("Level").GetChild(j).GetComponent<Image>().color = new Color32(255,255,255,255);
            }
            if (StatusLevel.ElementAt(i).Value.Level >= StatusLevel.ElementAt(i).Value.Max)
            {
                ListSkillUI[i].transform.Find("Habis").gameObject.SetActive(true);
                ListSkillUI[i].transform.Find("Harga").GetComponent<Text>().text = "Kehabisan";
            }
            else
            {
                ListSkillUI[i].transform.Find("Harga").GetComponent<Text>().text = StatusLevel.ElementAt(i).Value.Harga[StatusLevel.ElementAt(i).Value.Level].ToString() + "$";
            }
        }
        for (int i = 0; i < ListTokoTanpaLevel.Length; i++)
        {
            ListTokoTanpaLevel[i].transform.Find("Harga").GetComponent<Text>().text =
                !StatusTanpaLevel.ElementAt(i).Value.SudahBeli?
                StatusTanpaLevel.ElementAt(i).Value.Harga.ToString() + "$":
                "Kehabisan";

            ListTokoTanpaLevel[i].transform.Find("Habis").gameObject.SetActive(StatusTanpaLevel.ElementAt(i).Value.SudahBeli);
        }

        Normal_timescale = 1f;
        NormalFixedDeltatime = 0.02f;

        HighScore = PlayerPrefs.GetInt("HighScore");

        // Reads money again and sets the text directly, bypassing the UANG setter.
        Uang = PlayerPrefs.GetInt("Uang");
        Uang_Text.text = "$" + Uang.ToString();

        nextUpdate = Time.time;

        BalikNormal();

        // Reaches only the sources that exist at this moment. GetFloat returns 0 for a key that
        // was never saved, which mutes them.
        foreach (AudioSource item in FindObjectsOfType<AudioSource>())
        {
            item.volume = PlayerPrefs.GetFloat("Suara_Volume");
        }

        // The spawn count is chosen by prefab index: 0→100, 1→25, 2→10, 3→20, 4→10, 5→7, 6→15,
        // 7→20, and any higher index spawns none. Eight prefabs give 207 objects, placed at random
        // x from -100 to 50 and y from 5 to 40.
        if (boleh_spawn_obj)
        {
            for (int i = 0; i < Musuh_Prefab.Length; i++)
            {
                int val;
                switch (i)
                {
                    case 7:
                        val = 20;
                        break;
                    case 6:
                        val = 15;
                        break;
                    case 5:
                        val = 7;
                        break;
                    case 4:
                        val = 10;
                        break;
                    case 3:
                        val = 20;
                        break;
                    case 2:
                        val = 10;
                        break;
                    case 1:
                        val = 25;
                        break;
                    case 0:
                        val = 100;
                        break;
                    default:
                        val = 0;
                        break;
                }

                for (int j = val; j > 0; j--)
                {
                    float xCoord = Random.Range(-100f, 50f);
                    float yCoord = Random.Range(5f, 40f);

                    GameObject obj1 = Instantiate(Musuh_Prefab[i]);

                    obj1.transform.position = new Vector3(xCoord, yCoord, 1.205078f);

                    // The parent is looked up by name for each instance, so an active object
                    // called "Musuh_" must exist.
                    obj1.transform.SetParent(GameObject.Find("Musuh_").transform);
                }

            }
        }

        // The overlay child is shown while the skill is at level 0; the TimeStop overlay is later
        // reused as its cooldown bar.
        Boost_Pemakaian.transform.GetChild(0).gameObject.SetActive(StatusLevel["Auto Mantul"].Level == 0);

        TimeStop_Pemakaian.transform.GetChild(0).gameObject.SetActive(StatusLevel["TimeStop"].Level == 0);

    }
    #endregion

    #region Update
    void Update()
    {
        #region FPS
        framecount++;
        if (Time.time > nextUpdate)
        {
            nextUpdate += 1f / updateRate;
            fps = framecount * updateRate;
            framecount = 0;
        }

        Fps_text.text = string.Format("FPS: {0}", fps);

        #endregion

        #region Lerp_Exp_Bar

        if (Lerp_EXP_bar)
        {

            // Eases child 1 of the bar toward the width exp / max_exp at a rate of deltaTime; for
            // example, exp 50 with max 100 targets 0.5. The height stays fixed.
            Level_bar_frame.transform.GetChild(1).localScale = Vector3.Lerp(Level_bar_frame.transform.GetChild(1).localScale, new Vector3((float)exp / max_exp, 0.1187857f, 1), 1 * Time.deltaTime);

            if (Level_bar_frame.transform.GetChild(1).localScale.x == (float)exp / max_exp)
            {
                Lerp_EXP_bar = false;
            }
        }

        #endregion

        if (Kurangin_Timestop)
        {
            
            // Uses scaled deltaTime, so slow motion also slows the cooldown. The overlay height is
            // the fraction left, and 30 of 60 seconds shows half.
            if (CD_timestop > 0)
            {
                CD_timestop -= 1 * Time.deltaTime;
                TimeStop_Pemakaian.transform.GetChild(0).localScale =
                new Vector3(1, CD_timestop / max_TimeStop_CD, 1);
            }
            else
            {
                Kurangin_Timestop = false;
                CD_timestop = max_TimeStop_CD;

                TimeStop_Pemakaian.transform.GetChild(0).gameObject.SetActive(false);
                TimeStop_Pemakaian.transform.GetChild(0).localScale =
                new Vector3(1, 1, 1);

                boleh_timestop = true;
            }

        }


        #region (Lakukan Projectile jika tidak didalam menu)
        if (!PauseGame)
        {
            if (Apakah_Mati == false)
            {
                // Drag input is ignored while boosting, while the mouse is over the boost or
                // TimeStop button, or while the shop is open. During a boss fight it also waits
                // for blt.Sudah_story.
                if(!Boost_Button.LagiBoost && !Button_script.ApakahMouseOverBoost() && !Button_script.ApakahMouseOverTimeStop() && !dalam_shop)
                {
                    if (ApakahLagiLawanBoss == true)
                    {
                        if (blt.Sudah_story == true)
                        {
                            Lakukan_Projectile();
                        }
                    }
                    else
                    {
                        Lakukan_Projectile();
                    }
                }
                


                #region (Kurangin darah seiring waktu)
                

                if (apakah_tekan == true)
                {

                    // The drain is per frame, so it depends on frame rate: 0.1 per frame is 6 HP
                    // per second at 60 fps.
                    berapaHp -= 0.1f;
                    // The check happens before the subtraction, so the camera can end slightly
                    // below 8.5 outside boss fights.
                    if(!ApakahLagiLawanBoss && cam.orthographicSize >= 8.5f)
                    {
                        cam.orthographicSize -= 50 * Time.deltaTime;
                    }

                    // Skipped when Escape in Lakukan_Projectile has just paused the game this
                    // frame.
                    if (!PauseGame) OnDrag();
                }
                else
                {
                    rb_pemain.isKinematic = false;
                    kurang_time = 0.06f + Hasil_Tambah_darah;
                    // An Escape pause from Lakukan_Projectile this frame is kept.
                    if (!PauseGame) BalikNormal();

                    // Speeds between 15 and 20 leave the squash unchanged, so the scale does not
                    // flicker around one threshold.
                    if (rb_pemain.velocity.magnitude > 20)
                    {
                        Pemain_gameObject.transform.localScale = Vector3.Lerp(Pemain_gameObject.transform.localScale, new Vector3(1, 0.75f, 1), 2 * Time.deltaTime);
                    }
                    else if (rb_pemain.velocity.magnitude < 15)
                    {
                        Pemain_gameObject.transform.localScale = Vector3.Lerp(Pemain_gameObject.transform.localScale, new Vector3(1, 0.95f, 1), 2 * Time.deltaTime);
                    }
                    if (!ApakahLagiLawanBoss)
                    {
                        if (cam.orthographicSize < 10f)
                        {
                            cam.orthographicSize += 50 * Time.deltaTime;
                        }
                        else
                        {
                            // Snaps to exactly 10 once the zoom-out overshoots.
                            cam.orthographicSize = 10;
                        }
                    }
                    
                }

                #endregion

            }
            else
            {
                // While dead, a drag in progress is cancelled without a launch and time returns to
                // normal.
                rb_pemain.isKinematic = true;

                #region (Lepasin push Tanpa slow motion jika tekan mouse dan mati)
                if (apakah_tekan == true)
                {
                    
                    apakah_tekan = false;
                    trajectory.Hide();
                    BalikNormal();
                }
                #endregion
            }

            #region (Combo)

            // The timer runs only while the multiplier is above 1 and below its cap, so a combo at
            // Combo_Status does not expire with time. At Max Combo level 0 the cap is 2, so a
            // combo of 2 is kept.
            if(berapa_bonus != 1 && berapa_bonus != Combo_Status)
            {
                waktu_bonus_habis -= 1 * Time.deltaTime;
                if (waktu_bonus_habis <= 0)
                {
                    Bonus_Text.text = "1X";
                    berapa_bonus = 1;
                    waktu_bonus_habis = 3;
                }
                
            }

            #endregion
            Boleh_Projectile = (berapaHp > 0 && !Apakah_Mati);
        }
        else
        {
            // Paused: a living body is made kinematic so it freezes, while a dead one is left to
            // physics.
            if (!Apakah_Mati)
            {
                rb_pemain.isKinematic = true;
            }
            else
            {
                rb_pemain.isKinematic = false;
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ButtonScript.Pause_Game();
            }
        }

        #endregion


    }
    #endregion

    #region Fixed Update
    /// <summary>
    /// Turns the body to face its velocity. Atan2(0, 0) gives 0, so a body at rest faces angle 0.
    /// </summary>
    void FixedUpdate()
    {
        if (!Apakah_Mati)
        {
            Vector2 v = rb_pemain.velocity;
            float a = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
            Pemain_gameObject.transform.rotation = Quaternion.AngleAxis(a, Pemain_gameObject.transform.forward);
        }
    }
    #endregion

    #region LakukanProjectile
    /// <summary>
    /// A press with either mouse button starts a drag only when Boleh_Projectile allows it;
    /// releasing either button ends the drag and launches.
    /// </summary>
    void Lakukan_Projectile()
    {


        if (rb_pemain.isKinematic)
        {
            rb_pemain.isKinematic = false;
        }


        if (apakah_tekan == false)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                if (Boleh_Projectile)
                {
                    apakah_tekan = true;
                    OnDragStart();
                }
            }
        }


        if (apakah_tekan == true)
        {


            if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
            {
                apakah_tekan = false;
                OnDragEnd();
            }

        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ButtonScript.Pause_Game();
        }

    }
    #endregion

    #region Matikan_Player
    /// <summary>
    /// Runs once per life because of the Apakah_Mati guard. The bar is zeroed directly with no
    /// tween, and the high-score flag is set before Tunjukkan_Death_Frame reads it.
    /// </summary>
    public void Matikan_Player()
    {
        if (!Apakah_Mati)
        {
            Health_Rect.localScale = new Vector3(0, 1, 1);


            GameObject obj1 = Instantiate(Pemain_Death_Effect, Pemain_gameObject.transform.position, Pemain_gameObject.transform.rotation);


            Apakah_Mati = true;

            pemain.audioSource.clip = pemain.audioclip[3];
            pemain.audioSource.Play();

            Pemain_gameObject.GetComponent<SpriteRenderer>().enabled = false;
            pemain.NonAktifRB();

            if (Score_Value > HighScore)
            {
                HighScore = Score_Value;
                apakah_score_baru = true;
            }
            Tunjukkan_Death_Frame();
            Destroy(obj1, 2);
        }
    }
    #endregion

    #region batalkan_Drag
    /// <summary>
    /// Ends a held drag without the HP cost. The body is reset, then pushed with the velocity it
    /// had, and time returns to normal. OnDrag calls this when berapaHp reaches 0.
    /// </summary>
    public void batalkan_Drag()
    {

        Vector2 force1 = rb_pemain.velocity;

        apakah_tekan = false;
        pemain.NonAktifRB();
        pemain.AktifRB();
        LeanTween.scaleY(Pemain_gameObject, 1, 0.1f);
        pemain.Dorong(force1);
        trajectory.Hide();
        BalikNormal();


    }
    #endregion

    #region Tunjukkan Death Frame
    /// <summary>
    /// Integer division turns score into points, so a score of 2550 with 7 kills gives 25 + 7 = 32
    /// EXP. HighScore is saved only when apakah_score_baru was set, and the flag is cleared
    /// afterwards.
    /// </summary>
    public void Tunjukkan_Death_Frame()
    {
        Main_Frame.SetActive(false);
        Mati_Frame.SetActive(true);

        int Score_dihitung = Score_Value / 100;
        int Exp_didapat = Score_dihitung + berapa_bunuh;

        exp += Exp_didapat;

        PlayerPrefs.SetInt("Uang", UANG);
        if (apakah_score_baru)
        {
            HighScore_frame.transform.GetChild(0).gameObject.SetActive(true);
            HighScore = Score_Value;
            PlayerPrefs.SetInt("HighScore", HighScore);
            apakah_score_baru = false;
        }

        score_frame.GetComponent<Text>().text = string.Format("Score: {0}",Score_Value);
        // Shows the multiplier as it stood at the moment of death.
        score_frame.transform.GetChild(0).GetComponent<Text>().text = string.Format("{0}X", berapa_bonus);

        HighScore_frame.GetComponent<Text>().text = string.Format("HighScore: {0}", HighScore);

        StartCoroutine(Lerp_hitungan_Kematian(berapa_bunuh, Bunuh_frame.transform.GetChild(0).GetComponent<Text>(), Score_dihitung, hitungan_score_Frame.transform.GetChild(0).GetComponent<Text>(),Exp_didapat ,total_frame.GetComponent<Text>()));

        Uang_Frame.GetComponent<Text>().text = UANG.ToString() + "$";
    }
    #endregion

    #region Slow Motion
    void OnDragStart()
    {
        // Stored as a Vector2, so the world z is dropped.
        startPoint = cam.ScreenToWorldPoint(Input.mousePosition);
        LeanTween.scaleY(Pemain_gameObject, 0.8f, 0.05f);
        trajectory.Show();

    }

    void OnDrag()
    {
        if (berapaHp <= 0)
        {
            batalkan_Drag();
        }
      
        endPoint = cam.ScreenToWorldPoint(Input.mousePosition);
        distance = Vector2.Distance(startPoint, endPoint);
        // Points from the current mouse back to the press point, so the launch goes opposite to
        // the pull. A pull of 12 units at Kecepatan level 0 clamps to 7 and gives force 7 × 4 = 28
        // along that direction.
        direction = (startPoint - endPoint).normalized;
        kecepatan_distance = 7 + (0.5f * (StatusLevel["Kecepatan"].Level));
        if (distance > kecepatan_distance)
        {
            distance = kecepatan_distance;
        }


        force = direction * distance * pushForce;

        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 direction2 = new Vector2(mousePos.x - Pemain_gameObject.transform.position.x, mousePos.y - Pemain_gameObject.transform.position.y);
        // Faces the mouse using Camera.main, while the drag points above come from cam.
        Pemain_gameObject.transform.up = direction2;

        LakukanSlowMotion();
        trajectory.UpdateDots(pemain.HumanPos, force);
        Debug.DrawLine(startPoint, endPoint);

    }

    void OnDragEnd()
    {
        pemain.NonAktifRB();
        pemain.AktifRB();

        // Launches made while TimeStop is set cost no HP.
        if (!TimeStop)
        {
            berapaHp -= 100 * Hasil_Tambah_darah;
        }
        LeanTween.scaleY(Pemain_gameObject, 1, 0.1f);
        pemain.Dorong(force);
        trajectory.Hide();
        BalikNormal();
        // The particle is placed where the body starts its launch and destroyed after 1 s.
        GameObject obj1 = Instantiate(Particle_Lompat);

        pemain.audioSource.clip = pemain.audioclip[0];
        pemain.audioSource.Play();

        obj1.transform.position = Pemain_gameObject.transform.position;

        Destroy(obj1, 1);
    }

    void LakukanSlowMotion()
    {
        Time.timeScale = SlowdownFactor;
        // 0.05 × 0.02 = 0.001 s of game time per physics step, so physics still runs 50 steps per
        // real second during slow motion.
        Time.fixedDeltaTime = Time.timeScale * NormalFixedDeltatime;
    }

    public void BalikNormal()
    {
        Time.timeScale = Normal_timescale;
        Time.fixedDeltaTime = NormalFixedDeltatime;
        // Every call also unpauses, which is why Update guards its per-frame call with PauseGame.
        PauseGame = false;
    }
    #endregion

    #region Score
    public void TambahinScore(int val, bool koin = false, bool koin_kecil=false, bool penyembuh=false, bool hitam = false)
    {
        kurangin_HP = false;


        // The combo rises by one per call up to 2 + 2 × the Max Combo level, and the score below
        // uses the raised multiplier.
        Combo_Status = (2 + (2 * (StatusLevel["Max Combo"].Level)));
        if (berapa_bonus < Combo_Status)
        {
            berapa_bonus++;
        }
        else
        {
            berapa_bonus = Combo_Status;
        }
        
        // Only the combo part is doubled by Uang Bonus. With val 100 and combo 3 this adds 50 + 30
        // = 80, or 50 + 60 = 110 with the bonus.
        UANG += StatusTanpaLevel["Uang Bonus"].SudahBeli? (val/2) + (berapa_bonus * 10) * 2: (val/2) + (berapa_bonus * 10);

        // Integer division of the combo by 2 means a combo of 1 earns no coin money, and a combo
        // of 3 earns 200 for koin.
        UANG = UANG + (koin ? ((200) * (berapa_bonus / 2)) : koin_kecil? ((100) * (berapa_bonus / 2)):0);
        Score_Value += (berapa_bonus * val);

        Score.GetComponent<Text>().text = string.Format("SCORE: {0}", Score_Value);


        Bonus_Text.text = berapa_bonus.ToString() + "X";
        waktu_bonus_habis = 3;


        // penyembuh heals 100, clamped to full; otherwise hitam takes 100 HP, clamped to 0, and
        // stops the body, and any other score heals 5.
        if(!penyembuh)
        {
            if(hitam)
            {
                berapaHp -= 100;
                pemain.rb.velocity = Vector3.zero;
                pemain.rb.angularVelocity = 0;
            }
            else
            {
                berapaHp += 5;
            }         
        }
        else
        {
            berapaHp += 100;
        }
        
    }
    #endregion

    /// <summary>
    /// Index 0 plays as TimeStop starts and index 1 as it ends, so Suara_TimeStop needs at least
    /// two clips.
    /// </summary>
    void PlayTimeStop(int index)
    {

        TimeStop_Sound.Stop();
        TimeStop_Sound.clip = Suara_TimeStop[index];

        TimeStop_Sound.Play();
    }
    #endregion
}
