/*
 * Steers and detonates rockets. An enemy rocket chases the player at speed 8 and halts during a
 * time stop. A friendly rocket homes on the nearest child of Musuh_ at a random speed, or on the
 * round boss at speed 8 during a boss fight. On a trigger hit, HANCURKAN_OBJECT spawns the
 * explosion, plays the sound, applies the hit's effect, then hides the rocket and destroys it 2
 * seconds later.
 */
using UnityEngine;

public class Rudal_Script : MonoBehaviour
{
    public GameObject Meledak_effect;
    public GameObject Meledak;
    public AudioSource audioSource;

    public bool apakah_rudal_baik;
    public bool apakah_boss;
    /// <summary>
    /// Counts trigger exits of boss rockets; only after at least one exit does touching the
    /// launcher again count as a boss hit.
    /// </summary>
    private int cek_boss;
    private GameObject pemain;
    private GameManager gm;
    private Boss_Bulat_Trigger blt;
    private Pergerakan_Pemain pm;
    /// <summary>
    /// Set on detonation to stop all steering; the velocity last set is left as it was.
    /// </summary>
    private bool mati;
    private Vector3 arah;
    private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        pemain = GameObject.Find("Pemain");
        pm = pemain.GetComponent<Pergerakan_Pemain>();
        blt = FindObjectOfType<Boss_Bulat_Trigger>();
        rb = GetComponent<Rigidbody2D>();
        gm = FindObjectOfType<GameManager>();
        audioSource.volume = PlayerPrefs.GetFloat("Suara_Volume");
    }

    // Update is called once per frame
    void Update()
    {
        if(!mati)
        {
            if(!apakah_rudal_baik)
            {
                    if(!gm.TimeStop)
                    {
                        arah = (pemain.transform.position - transform.position).normalized;
                        // Atan2 gives the angle of arah from +x, and subtracting 90 points the
                        // sprite's up axis along it, e.g. arah (0, 1) gives 90, so the rotation is
                        // 0.
                        float rotationZ = Mathf.Atan2(arah.y, arah.x) * Mathf.Rad2Deg;
                        transform.rotation = Quaternion.Euler(0f, 0f, rotationZ - 90f);
                        // arah is normalized, so the speed is always 8.
                        rb.velocity = new Vector2(arah.x * 8, arah.y * 8);
                    }
                    else { rb.velocity = Vector2.zero; }
            }
            else
            {   
                if(!gm.ApakahLagiLawanBoss)
                {
                    // Targets the nearest child of Musuh_, and keeps its course while there is
                    // none. It starts from the first child and switches only to one strictly
                    // closer.
                    Transform[] musuh = new Transform[GameObject.Find("Musuh_").transform.childCount];
                    // The Musuh_ group is looked up again for each child, every frame.
                    for(int i = 0;i<musuh.Length;i++) { musuh[i] = GameObject.Find("Musuh_").transform.GetChild(i); }
                    if(musuh.Length == 0) return;
                    Transform arahMusuh = musuh[0];
                    float arahJarak = Vector2.Distance(transform.position, musuh[0].position);
                    for(int i = 0;i<musuh.Length;i++)
                    {
                        if(Vector2.Distance(this.transform.position, musuh[i].transform.position) < arahJarak)
                        {
                            arahJarak = Vector2.Distance(transform.position, musuh[i].transform.position);
                            arahMusuh = musuh[i].transform;
                        }
                    }
                        arah = (arahMusuh.position - transform.position).normalized;
                        float rotationZ = Mathf.Atan2(arah.y, arah.x) * Mathf.Rad2Deg;
                        transform.rotation = Quaternion.Euler(0f, 0f, rotationZ - 90f);
                        // Each axis gets its own integer draw from 12 to 15, redrawn every frame,
                        // so speed and angle jitter, e.g. arah (0.6, 0.8) with 12 and 15 gives
                        // (7.2, 12).
                        rb.velocity = new Vector2(arah.x * Random.Range(12,16), arah.y * Random.Range(12,16));
                    }
                    else
                    {
                        arah = (blt.Boss_Bulat.transform.position - transform.position).normalized;
                        float rotationZ = Mathf.Atan2(arah.y, arah.x) * Mathf.Rad2Deg;
                        transform.rotation = Quaternion.Euler(0f, 0f, rotationZ - 90f);
                        rb.velocity = new Vector2(arah.x * 8, arah.y * 8);
                    }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (apakah_rudal_baik)
        {
            if(collision.gameObject.tag != "Player" && collision.gameObject.tag != "Meledak") { HANCURKAN_OBJECT(collision); }
        }
        else
        {
            // An enemy rocket explodes on anything not named like its launcher; on its launcher it
            // counts only once cek_boss is above zero, and then also deals 50 to the boss.
            if(transform.parent.name != collision.gameObject.name) { HANCURKAN_OBJECT(collision); }
            else
            {
                if(cek_boss > 0)
                {
                    HANCURKAN_OBJECT(collision);
                    StartCoroutine(blt.Kena_Hit(50));
                }
            }
        }
    }

    /// <summary>
    /// Only enemy rockets flagged apakah_boss count exits.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision) { if (!apakah_rudal_baik) {  if(apakah_boss) { cek_boss++; }} }

    private void HANCURKAN_OBJECT(Collider2D collision)
    {
        var efekMeledak = Instantiate(Meledak_effect, transform.position, Quaternion.identity);
        // The source is switched on before Play so the explosion sound can be heard.
        audioSource.enabled = true;
        audioSource.Play();
        mati = true;
        if (apakah_rudal_baik)
        {
            if (collision.tag == "Musuh")
            {
                // A friendly rocket hitting a Musuh-tagged object gives 200 score. With Ledakan
                // Roket bought, a draw of 0 to 19 equal to 13 (1 in 20) adds an explosion.
                gm.TambahinScore(200, false, false, false, false);
                if (gm.StatusTanpaLevel["Ledakan Roket"].SudahBeli && Random.Range(0, 20) == 13)
                {
                    var hidupMeledak = Instantiate(Meledak);
                    var audioComponent = hidupMeledak.AddComponent<AudioSource>();
                    audioComponent.clip = pm.audioclip[2];
                    audioComponent.Play();
                    hidupMeledak.transform.position = transform.position;
                    Destroy(hidupMeledak, 1f);
                }
                // The enemy is destroyed directly, so Musuh's death effect, sound and kill count
                // do not run.
                Destroy(collision.gameObject);
            }
        }
        else
        {
            // Without a boost, an enemy rocket hitting the player kills them; a boosting player is
            // left alone.
            if (collision.tag == "Player") { if (!Boost_Button.LagiBoost) { gm.Matikan_Player(); } }
            else if(collision.tag != "Gound" && collision.tag != "Boss") { Destroy(collision.gameObject); }
        }

        // Visuals and collider go off at once so no further triggers fire, while the object lives
        // 2 more seconds for its sound.
        transform.GetChild(0).gameObject.SetActive(false);
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<PolygonCollider2D>().enabled = false;
        Destroy(efekMeledak, 1f);
        Destroy(gameObject, 2f);
    }
}
