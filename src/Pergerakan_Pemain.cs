/*
 * Handles the player's body and its passive rocket upgrade. Update starts keluar_rudal while the
 * player is alive, the Roket upgrade has a level and no cooldown runs; during a boss fight only
 * after the boss story is done. Collisions feed the GameManager: ground, or lava during a time
 * stop, add 100 HP, clear kurangin_HP and mark the player grounded, and the boss kills or takes
 * damage depending on blt.Mode_Apa. Dorong pushes the body with an impulse, and NonAktifRB and
 * AktifRB freeze and release it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pergerakan_Pemain : MonoBehaviour
{
    [HideInInspector]
    public Rigidbody2D rb;
    [HideInInspector]
    public CircleCollider2D col;
    [HideInInspector]
    public bool Ada_diTanah;

    private bool CD_spawn_rudal;
    private GameManager gm;
    private Boss_Bulat_Trigger blt;

    public GameObject Rudal_baik;

    public AudioSource audioSource;
    public AudioClip[] audioclip;

    public Vector3 HumanPos => transform.position;

    private void Awake()
    {
        gm = FindObjectOfType<GameManager>();
        blt = FindObjectOfType<Boss_Bulat_Trigger>();
        rb = GetComponent<Rigidbody2D>();
        col = GetComponent<CircleCollider2D>();    
    }

    void Update() 
    {
        if(!gm.Apakah_Mati) { if(gm.StatusLevel["Roket"].Level > 0) { if (!CD_spawn_rudal) 
        {if (gm.ApakahLagiLawanBoss) {if (blt.Sudah_story == true) { StartCoroutine(keluar_rudal()); }} else { StartCoroutine(keluar_rudal()); }
         }}}
    }

    public void Dorong(Vector2 force) { rb.AddForce(force, ForceMode2D.Impulse); }

    public void AktifRB() { rb.isKinematic = false; }
    /// <summary>
    /// Motion is zeroed before going kinematic, since a kinematic body would keep moving with its
    /// old velocity.
    /// </summary>
    public void NonAktifRB() { rb.velocity = Vector3.zero; rb.angularVelocity = 0f; rb.isKinematic = true; }

    private void OnCollisionEnter2D(Collision2D collision) 
    {
        if(collision.gameObject.tag == "Boss")
        {
            if(blt.Mode_Apa == "Berduri" && !gm.TimeStop) { gm.Matikan_Player(); }
            // In Diam or Roket mode, bumping the boss gives 5 HP and starts the boss trigger's
            // Kena_Hit with 10.
            if(blt.Mode_Apa == "Diam" || blt.Mode_Apa == "Roket") {gm.berapaHp += 5f; StartCoroutine(blt.Kena_Hit(10)); }
        }

        if(collision.gameObject.tag == "Gound")
        {
            gm.berapaHp += 100f;
            gm.kurangin_HP = false;
            Ada_diTanah = true;
        }

        if(collision.gameObject.tag == "lava" && gm.TimeStop)
        {
            gm.berapaHp += 100f;
            gm.kurangin_HP = false;
            Ada_diTanah = true;
        }
    }

    private void OnCollisionExit2D(Collision2D collision) 
    {
        // Leaving the ground returns early, so the Boss_Bulat check runs only for other objects.
        if(collision.gameObject.tag == "Gound") { Ada_diTanah = false; return; }
        if(collision.gameObject.tag == "Boss_Bulat") { if(gm.StatusTanpaLevel["Kunci aneh"].SudahBeli == true) { Destroy(collision.gameObject); } }
    }

    private void OnTriggerEnter2D(Collider2D collision) 
    {
        // Matched by object name rather than tag; velocity is cleared so the player arrives at
        // rest.
        if(collision.name == "Teleport") { transform.position = gm.Teleport_Spawn.transform.position; rb.velocity = Vector2.zero; }    
    }

    IEnumerator keluar_rudal() 
    { 
        CD_spawn_rudal = true;
        // Cooldown falls 5 seconds per level: level 1 waits 55 seconds, level 4 waits 40.
        yield return new WaitForSeconds(60 - (5 * gm.StatusLevel["Roket"].Level));
        var rudalnya = Instantiate(Rudal_baik,transform.position,Quaternion.identity);
        rudalnya.GetComponent<Rudal_Script>().enabled = true;
        CD_spawn_rudal = false;
    }
}
