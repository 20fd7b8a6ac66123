/*
 * Drives one enemy. It turns on its own and its children's sprites once the player comes within 20
 * units, spins if thorny, and repeatedly launches a rocket if it is a rocket maker. When the
 * player touches it, by collision or by trigger, it adds 20 to the GameManager's berapaHp and runs
 * Hancurkan_Object. That method awards score, tints a death effect, rolls the Pecah, Meledak and
 * Roket Pecah upgrades, and destroys the enemy; during a time stop it only marks the enemy
 * instead. Objects tagged Meledak go through Kena_Ledakan, a shorter death path with plain score
 * and no upgrade rolls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Musuh : MonoBehaviour
{
    public GameObject Effect_Kematian;
    public GameObject Meledak_effect;
    public GameObject Rudal_Baik;
    public GameObject Rudal;
    public int berapa_score;
    public bool biasa;
    public bool berduri;
    public bool ungu;
    public bool Penyembuh;
    public bool Pembuat_Rudal;
    public bool Koin;
    public bool Koin_Kecil;
    public bool Hitam;
    /// <summary>
    /// Set by Hancurkan_Object when the player touches this enemy during a time stop, in place of
    /// destroying it.
    /// </summary>
    [HideInInspector]
    public bool Kenak_waktu_timestop;

    /// <summary>
    /// True while a Buat_Rudal coroutine is pending, so Update starts at most one launch at a time.
    /// </summary>
    private bool CD_spawn_rudal;
    private GameManager gm;
    private  Pergerakan_Pemain pm;
    private GameObject Pemain_Object;
    private SpriteRenderer sr;
    /// <summary>
    /// One slot per direct child, filled in Start and switched on together with sr.
    /// </summary>
    private SpriteRenderer[] sr_child;
    private Camera_Movement camera_move;
    /// <summary>
    /// Four offsets of 5 units along the enemy's local up, right, down and left, taken once in
    /// Start from its rotation at that moment; Pecahkan sends each split copy along one of them.
    /// </summary>
    private Vector3[] arah;

    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        sr = GetComponent<SpriteRenderer>();
        camera_move = FindObjectOfType<Camera_Movement>();
        sr_child = new SpriteRenderer[transform.childCount];
        pm = gm.Pemain_gameObject.GetComponent<Pergerakan_Pemain>();
        for(int i = 0;i<transform.childCount;i++) { sr_child[i] = transform.GetChild(i).GetComponent<SpriteRenderer>(); }
        Pemain_Object = GameObject.FindGameObjectWithTag("Player");
        arah = new Vector3[] { transform.up * 5f,transform.right * 5f, -transform.up * 5f, -transform.right * 5f};
    }

    // Update is called once per frame
    void Update()
    {
        // Sprites are only ever switched on here and never off, so once the player has come within
        // 20 units the enemy stays visible.
        if(Pemain_Object != null) { if (Vector2.Distance(transform.position, Pemain_Object.transform.position) < 20f) { sr.enabled = true; foreach (SpriteRenderer s in sr_child) { s.enabled = true; } } }
       
        if(berduri == true) { transform.Rotate(0, 0, 50 * Time.deltaTime); }
        if (Pembuat_Rudal == true)
        {
            if (Vector2.Distance(Pemain_Object.transform.position,transform.position) < 17.5f && !CD_spawn_rudal && !gm.Apakah_Mati) 
            {
                StartCoroutine(Buat_Rudal());
            } 
        }
    }

    /// <summary>
    /// Trigger contacts pass the Collider2D as the first argument, and collision contacts pass the
    /// Collision2D as the second.
    /// </summary>
    private void Hancurkan_Object(Collider2D collision = null,Collision2D collisi = null)
    {
        if(!gm.TimeStop)
        {
            // Without "Anti duri" bought or a boost running (Ada_beli_Anti_duri) a thorny enemy kills
            // the player, and the return skips score, effects and destruction.
            if(berduri == true) { if (!gm.StatusTanpaLevel["Anti duri"].SudahBeli && !gm.Ada_beli_Anti_duri) { gm.Matikan_Player(); return; } }

            // Purple enemies scatter what touched them: spin is cleared, then force and velocity
            // are drawn per axis between the current component and its negative, e.g. velocity (4,
            // -2) gives x in [-4, 4] and y in [-2, 2].
            if (this.ungu == true) 
            {
                Rigidbody2D rbnya = collision.GetComponent<Rigidbody2D>();
                rbnya.angularVelocity = 0;
                rbnya.AddForce(new Vector2(Random.Range(-rbnya.velocity.x,rbnya.velocity.x),Random.Range(-rbnya.velocity.y,rbnya.velocity.y)));
                rbnya.velocity = new Vector2(Random.Range(-rbnya.velocity.x,rbnya.velocity.x),Random.Range(-rbnya.velocity.y,rbnya.velocity.y));
            }

            var efekKematian = Instantiate(Effect_Kematian, transform.position, transform.rotation);
            gm.TambahinScore(berapa_score,Koin,Koin_Kecil,Penyembuh,Hitam);
            var partikelKematian = efekKematian.GetComponent<ParticleSystem>();
            var mainKematian = partikelKematian.main;
            var trailsKematian = partikelKematian.trails;
            // Particles and trails take the sprite's current color, so the burst matches the
            // enemy.
            mainKematian.startColor = sr.color;
            trailsKematian.colorOverLifetime = sr.color;
            trailsKematian.colorOverTrail = sr.color;

            // Random.Range with ints excludes the max, so at Pecah level 1 it draws 1 to 37 and
            // splits on 5, a 1 in 37 chance; each level removes two values. Purple and black
            // enemies never split.
            if(!this.ungu && !this.Hitam) { if (gm.StatusLevel["Pecah"].Level > 0 && Random.Range(1,40 - (2 * gm.StatusLevel["Pecah"].Level)) == 5) { Pecahkan(); } }

            // Same odds scheme with 45: at Meledak level 1 it draws 1 to 42 and hits on 4. The
            // effect is placed at the enemy, plays clip 2 at the saved volume and is removed after
            // 1 second.
            if(!this.ungu) { if(gm.StatusLevel["Meledak"].Level > 0 && Random.Range(1,45 - (2 * gm.StatusLevel["Meledak"].Level)) == 4) 
                {
                    var meledakEfek = Instantiate(Meledak_effect);
                    var audiosuara = meledakEfek.AddComponent<AudioSource>();
                    audiosuara.clip = pm.audioclip[2];
                    audiosuara.volume = PlayerPrefs.GetFloat("Suara_Volume");
                    audiosuara.Play();
                    meledakEfek.transform.position = gameObject.transform.position;
                    Destroy(meledakEfek,1f);
                }}

            // Roket Pecah uses the same 45-based odds, hitting on 3, and fires one friendly rocket
            // from here.
            if(!this.ungu) { if (gm.StatusLevel["Roket Pecah"].Level > 0 && Random.Range(1,45 - (2 * gm.StatusLevel["Roket Pecah"].Level)) == 3) { Roket_Pecah(); } }

            // Coin enemies play clip 4 and the others clip 1, both on the player's shared
            // AudioSource, so a new death restarts that source.
            if(Koin == true || Koin_Kecil == true) { pm.audioSource.clip = pm.audioclip[4]; } else { pm.audioSource.clip = pm.audioclip[1]; }
            pm.audioSource.Play();
            camera_move.Shake(0.2f, 0.1f, 1f);
            // Dijalanin waktu musuhnya mati.
            gm.berapa_bunuh++;
            // The enemy object and the death effect are destroyed separately; the effect lives 3
            // seconds after the enemy is gone.
            Destroy(gameObject);
            Destroy(efekKematian, 3f);
        }
        else
        {
            Kenak_waktu_timestop = true;
        }
    }

    /// <summary>
    /// Explosion death: unlike Hancurkan_Object it has no time stop or thorn check, passes all type
    /// flags as false, tints only the start color and plays no sound.
    /// </summary>
    public void Kena_Ledakan()
    {
        var efekKematian = Instantiate(Effect_Kematian, transform.position, transform.rotation);
        gm.TambahinScore(berapa_score,false,false,false,false);
        var partikelKematian = efekKematian.GetComponent<ParticleSystem>();
        var mainKematian = partikelKematian.main;
        mainKematian.startColor = sr.color;
        camera_move.Shake(0.2f, 0.1f, 1f);
        // Dijalanin waktu musuhnya mati.
        gm.berapa_bunuh++;
        Destroy(gameObject);
        Destroy(efekKematian, 3f);
    }
    
    private void OnCollisionEnter2D(Collision2D collision) 
    {
        if(collision.gameObject.tag == "Player")
        {
            // The 20 HP is added before Hancurkan_Object, so it is given even when a thorn then
            // kills the player or a time stop only marks the enemy.
            gm.berapaHp += 20f;
            Hancurkan_Object(null,collision);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Meledak") { Kena_Ledakan(); }
        if(collision.gameObject.tag == "Player")
        {
            gm.berapaHp += 20f;
            Hancurkan_Object(collision,null);
        }
    }

    public void Roket_Pecah() 
    {
        var rudalnya = Instantiate(Rudal_Baik,transform.position,Quaternion.identity);
        rudalnya.GetComponent<Rudal_Script>().enabled = true;
    }

    /// <summary>
    /// Makes four full copies of this enemy, each moved 5 units along one arah direction over 15
    /// frames' worth of time (about 0.25 s at 60 fps), with Musuh and the circle collider switched
    /// on, and parented under Musuh_, the group friendly rockets search.
    /// </summary>
    public void Pecahkan()
    {
        for(int i = 0;i<4;i++)
            {
                var pecahnya = Instantiate(gameObject);
                pecahnya.transform.position = transform.position;
                LeanTween.move(pecahnya,pecahnya.transform.position + arah[i],15 * Time.deltaTime);
                if(pecahnya.GetComponent<Musuh>().enabled == false) { pecahnya.GetComponent<Musuh>().enabled = true; }
                if(pecahnya.GetComponent<CircleCollider2D>().enabled == false) { pecahnya.GetComponent<CircleCollider2D>().enabled = true; }
                pecahnya.transform.SetParent(GameObject.Find("Musuh_").transform);
            }
    }

    /// <summary>
    /// Launch cycle of 5.7 seconds: a 5 second wait, then a rocket parented to this enemy, which
    /// starts steering 0.7 seconds later. The parenting lets Rudal_Script ignore triggers with its
    /// launcher.
    /// </summary>
    IEnumerator Buat_Rudal()
    {
        CD_spawn_rudal = true;
        yield return new WaitForSeconds(5f);
        var rudal_nya = Instantiate(Rudal,transform.position,Quaternion.identity);
        rudal_nya.transform.parent = transform;
        yield return new WaitForSeconds(0.7f);
        rudal_nya.GetComponent<Rudal_Script>().enabled = true;
        CD_spawn_rudal = false;
    }
}
