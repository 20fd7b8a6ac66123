/*
 * Runs a boss fight. Entering the trigger sets gm.ApakahLagiLawanBoss and zooms the camera out.
 * Update then grows the door pieces and types the text_boss dialog while holding the boss still.
 * Once Sudah_story is set, it keeps picking one of three ability coroutines, each ending in
 * Ubah_Normal, after which Boleh_ganti_abilities allows the next pick. Mode_Apa is shared with
 * Update and Boss_Collider. The Darah property drives the health bar and, at zero, calls
 * Bunuh_Boss, after which the doors shrink away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public class Boss_Bulat_Trigger : MonoBehaviour
{
    /// <summary>
    /// Cleared when an ability is picked and set again at the end of that ability's coroutine, so
    /// only one ability runs at a time.
    /// </summary>
    bool Boleh_ganti_abilities = true;

    public GameObject Boss_Bulat, Rudal, Darah_board, pintu, CameraPos;
    /// <summary>
    /// Holds "Berduri", "Roket" or "Diam" once an ability has run, and stays empty before that.
    /// </summary>
    [HideInInspector] public string Mode_Apa = string.Empty;
    [HideInInspector] public float max_darah = 650;

    public float FadeIn_Warna = 5, FadeOut_Warna = 8;
    GameObject Boss_Duri, Boss_Arah;
    SpriteRenderer Boss_SR;
    AudioSource Boss_Audio;
    GameManager gm;

    /// <summary>
    /// Apakah_Roket_selesai is raised by Summon_Roket; Lagi_putih ignores hits during the flash;
    /// Kena_timestop records that the current time stop was already handled.
    /// </summary>
    bool Apakah_Roket_selesai, lagi_lakukan_story, Apakah_Boss_Mati, Lagi_putih, Kena_timestop;

    [HideInInspector] public Rigidbody2D Boss_RB;
    [HideInInspector] public bool Sudah_story;

    public ParticleSystem Particle_mati;
    public string[] text_boss;
    public TextMeshPro text;
    public AudioClip[] audios;

    /// <summary>
    /// arahan_target is the aim-line length frozen at lock-on; Update eases the line toward it
    /// until launch.
    /// </summary>
    float darah, arahan_target;
    bool Siap_Meluncur;
    Vector3 meluncur;
    /// <summary>
    /// Clamps to zero and resizes the bar to darah / max_darah; for example, 325 of 650 gives x
    /// scale 0.5. A 50-damage hit at 30 health sets 0 and calls Bunuh_Boss.
    /// </summary>
    public float Darah
    {
        get { return darah; }
        set
        {
            darah = ((value) <= 0) ? 0 : value;
            if (darah <= 0)
            {
                Bunuh_Boss();
            }
            Darah_board.transform.localScale = new Vector3(darah / max_darah, Darah_board.transform.localScale.y, Darah_board.transform.localScale.z);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        Boss_Duri = Boss_Bulat.transform.GetChild(0).gameObject;
        Boss_Arah = Boss_Bulat.transform.GetChild(1).gameObject;
        Boss_RB = Boss_Bulat.GetComponent<Rigidbody2D>();
        Boss_SR = Boss_Bulat.GetComponent<SpriteRenderer>();
        Boss_Audio = GetComponent<AudioSource>();
        // Going through the property also sizes the health bar to full.
        Darah = max_darah;
    }

    Vector2 vel_rb;
    void Update()
    {
        if (gm.ApakahLagiLawanBoss && !Apakah_Boss_Mati)
        {
            foreach (Transform item in pintu.transform)
            {
                // The Lerp fraction grows with total game time, so after about ten seconds it
                // reaches 1 and the doors snap to full size.
                item.localScale = Vector3.Lerp(item.localScale, new Vector3(1f, 1f, 1f), 0.1f * Time.time);
            }

            if (!Sudah_story && !lagi_lakukan_story)
            {
                StartCoroutine(Mulai_Dialog());
                lagi_lakukan_story = true;
            }
            // Holds the boss still for as long as the dialog lasts.
            if (!Sudah_story) { Boss_RB.velocity = Vector2.zero; }

            // The velocity is saved once when the stop begins and put back once when it ends.
            if (gm.TimeStop && !Kena_timestop)
            {
                Kena_timestop = true;
                vel_rb = Boss_RB.velocity;
                Boss_RB.velocity = Vector2.zero;
            }
            else if (!gm.TimeStop && Kena_timestop)
            {
                Kena_timestop = false;
                Boss_RB.velocity = vel_rb;
            }

            if (Boleh_ganti_abilities && Sudah_story && !gm.Apakah_Mati)
            {
                Boleh_ganti_abilities = false;
                // Random.Range with int arguments excludes the upper bound, so Range(0, 3) picks one
                // of the three abilities.
                switch (Random.Range(0, 3))
                {
                    case 0:
                        StartCoroutine(Ganti_Keberduri());
                        break;

                    case 1:
                        StartCoroutine(Ganti_Keroket());
                        break;

                    case 2:
                        StartCoroutine(Ganti_Diam());
                        break;

                    default:
                        break;
                }
            }

            if (Mode_Apa == "Berduri")
            {
                if (!Siap_Meluncur)
                {
                    if (!gm.TimeStop)
                    {
                        // The aim line turns toward the player, and its length scales with
                        // distance divided by 27.2; a player 27.2 units away gives y scale 1.
                        Vector3 differ_vector = (gm.Pemain_gameObject.transform.position - Boss_Bulat.transform.position);
                        differ_vector.Normalize();
                        float rs = Mathf.Atan2(differ_vector.y, differ_vector.x) * Mathf.Rad2Deg;
                        Boss_Arah.transform.rotation = Quaternion.Euler(0, 0, rs + 90);
                        Boss_Arah.transform.localScale = new Vector3(Boss_Arah.transform.localScale.x, Vector3.Distance(Boss_Arah.transform.position, gm.Pemain_gameObject.transform.position) / 27.2f, Boss_Arah.transform.localScale.z);
                    }
                    else
                    {
                        Boss_RB.velocity = Vector2.zero;
                    }
                }
                else
                {
                    // During the one-second lock-on, the line eases to width 0.5 and the frozen
                    // length instead of tracking the player.
                    Boss_Arah.transform.localScale = Vector3.Lerp(Boss_Arah.transform.localScale, new Vector3(0.5f, arahan_target, Boss_Arah.transform.localScale.z), 5f * Time.deltaTime);
                }
            }
        }
        else if (Apakah_Boss_Mati)
        {
            foreach (Transform item in pintu.transform)
            {
                item.localScale = Vector3.Lerp(item.localScale, new Vector3(1f, 0f, 1f), 0.1f * Time.time);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Triggers only once per fight: not while already fighting, and never after the boss has
        // died.
        if (!gm.ApakahLagiLawanBoss && !Apakah_Boss_Mati)
        {
            gm.ApakahLagiLawanBoss = true;
            StartCoroutine(GantiCamera_Size());
        }
    }
    /// <summary>
    /// Hits during the 0.05-second flash are dropped, not queued. Realtime waiting lets the flash
    /// end even when timeScale is zero.
    /// </summary>
    public IEnumerator Kena_Hit(int damage)
    {
        if (!Lagi_putih)
        {
            Lagi_putih = true;
            this.Darah -= damage;
            Color32 original_col = Boss_SR.color;

            Boss_SR.color = new Color32(255, 255, 255, 255);
            Boss_Audio.clip = audios[0];
            Boss_Audio.Play();

            yield return new WaitForSecondsRealtime(0.05f);
            Boss_SR.color = original_col;
            Lagi_putih = false;
        }
    }
    /// <summary>
    /// Reached from the Darah setter; it also ends the fight flag, which switches Update to
    /// shrinking the doors.
    /// </summary>
    public void Bunuh_Boss()
    {
        Apakah_Boss_Mati = true;
        gm.ApakahLagiLawanBoss = false;
        Particle_mati.Play();
        Boss_Bulat.SetActive(false);
        Boss_Audio.clip = audios[1];
        Boss_Audio.Play();
        gm.TambahinScore(100000, false, false, true, false);
    }

    // Ganti-ganti mode boss

    IEnumerator Ganti_Keberduri()
    {
        // The sequence is 2 seconds of aiming, then lock-on, then 1 second later a launch at speed
        // 100 in the locked direction. After 10 more seconds comes Ubah_Normal, then 3 seconds
        // before the next ability.
        Mode_Apa = "Berduri";
        StartCoroutine(Scale_Duri());
        StartCoroutine(Ganti_Warna(new Color32(248, 8, 8, 255)));

        Boss_Arah.SetActive(true);
        Boss_Duri.SetActive(true);

        yield return new WaitForSeconds(2f);

        Siap_Meluncur = true;
        meluncur = (gm.Pemain_gameObject.transform.position - Boss_Bulat.transform.position).normalized * 100f;
        arahan_target = Vector3.Distance(Boss_Arah.transform.position, gm.Pemain_gameObject.transform.position) / 27.2f;

        yield return new WaitForSeconds(1f);
        Siap_Meluncur = false;
        Boss_RB.velocity = meluncur;
        Boss_Arah.SetActive(false);
        // Puts the aim line back to its resting scale for the next spiked round.
        Boss_Arah.transform.localScale = new Vector3(1f, 0.65f, 1f);
        meluncur = new Vector3(0, 0, 0);
        arahan_target = 0f;

        yield return new WaitForSeconds(10f);
        StartCoroutine(Ubah_Normal());

        yield return new WaitForSeconds(3f);
        Boleh_ganti_abilities = true;
    }

    /// <summary>
    /// Lerp only approaches its target, so the scale snaps to 1 once past 0.9 to let the loop end.
    /// </summary>
    IEnumerator Scale_Duri()
    {
        while (Boss_Duri.transform.localScale.x < 0.99f)
        {
            Boss_Duri.transform.localScale = Vector3.Lerp(Boss_Duri.transform.localScale, new Vector3(1, 1, 1), Time.deltaTime * 5f);
            if (Boss_Duri.transform.localScale.x > 0.9f)
            {
                Boss_Duri.transform.localScale = new Vector3(1, 1, 1);
            }
            yield return null;
        }
    }

    /// <summary>
    /// It eases toward 0.5 but stops at 0.7 and deactivates the spikes rather than waiting on the
    /// slow tail.
    /// </summary>
    IEnumerator Hilangkan_Duri()
    {
        while (Boss_Duri.transform.localScale.x > 0.7f)
        {
            Boss_Duri.transform.localScale = Vector3.Lerp(Boss_Duri.transform.localScale, new Vector3(0.5f, 0.5f, 0.5f), Time.deltaTime * 10f);
            yield return null;
        }
        Boss_Duri.SetActive(false);
    }

    /// <summary>
    /// f rises 0.1 per frame from 0.01, so with FadeIn_Warna 5 it runs about 50 frames, each moving
    /// the colour a growing fraction closer.
    /// </summary>
    IEnumerator Ganti_Warna(Color32 warna)
    {
        float f = 0.01f;
        while (f < FadeIn_Warna)
        {
            Boss_SR.color = Color32.Lerp(Boss_SR.color, warna, f / FadeIn_Warna);
            if (Mode_Apa == "Berduri")
            {
                for (int i = 0; i < Boss_Duri.transform.childCount; i++)
                {
                    SpriteRenderer sr_duri = Boss_Duri.transform.GetChild(i).GetComponent<SpriteRenderer>();
                    sr_duri.color = Color32.Lerp(sr_duri.color, warna, f / FadeIn_Warna);
                }
            }
            yield return null;
            f += 0.1f;
        }
    }

    IEnumerator Ganti_Keroket()
    {
        Mode_Apa = "Roket";
        StartCoroutine(Ganti_Warna(new Color32(0, 253, 126, 255)));
        StartCoroutine(Summon_Roket());
        // Waits on the flag from Summon_Roket and resets it so the next rocket round waits again.
        yield return new WaitUntil(() => Apakah_Roket_selesai);
        Apakah_Roket_selesai = false;
        yield return new WaitForSecondsRealtime(2);
        StartCoroutine(Ubah_Normal());

        yield return new WaitForSecondsRealtime(2);
        Boleh_ganti_abilities = true;
    }

    /// <summary>
    /// It spawns 15 rockets, one about every 1.2 seconds, and pauses at the top of a cycle while
    /// time is stopped. Each rocket is parented to the boss, then enabled 0.7 seconds later as a
    /// boss rocket.
    /// </summary>
    IEnumerator Summon_Roket()
    {
        int berapa = 0;
        while (berapa < 15)
        {
            if (gm.TimeStop == true)
            {
                yield return new WaitUntil(() => gm.TimeStop == false);
            }

            yield return new WaitForSeconds(0.5f);

            GameObject rudalnya = Instantiate(Rudal, Boss_Bulat.transform.position, Quaternion.identity);
            rudalnya.transform.parent = Boss_Bulat.transform;

            yield return new WaitForSeconds(0.7f);
            // Unity's null check is also true for destroyed objects, so a rocket removed during
            // the wait is skipped.
            if (rudalnya != null)
            {
                rudalnya.GetComponent<Rudal_Script>().enabled = true;
                rudalnya.GetComponent<Rudal_Script>().apakah_boss = true;
            }
            berapa++;
        }

        Apakah_Roket_selesai = true;
    }

    IEnumerator Ganti_Diam()
    {
        Mode_Apa = "Diam";
        StartCoroutine(Ganti_Warna(new Color32(227, 91, 91, 255)));

        // The idle ability only holds its colour for 5 realtime seconds before returning to
        // normal.
        yield return new WaitForSecondsRealtime(5f);
        StartCoroutine(Ubah_Normal());
        yield return new WaitForSecondsRealtime(2);
        Boleh_ganti_abilities = true;
    }

    IEnumerator Ubah_Normal()
    {
        // Mode_Apa is checked before being overwritten below, so the spikes are removed only when
        // leaving spiked mode.
        if (Mode_Apa == "Berduri")
        {
            StartCoroutine(Hilangkan_Duri());
        }
        StartCoroutine(Ganti_Warna(new Color32(221, 32, 32, 255)));
        Mode_Apa = "Diam";
        // Damps the velocity each frame until its magnitude falls below 0.01.
        while (Boss_RB.velocity.magnitude > 0.01f)
        {
            Boss_RB.velocity = Vector2.Lerp(Boss_RB.velocity, new Vector2(0, 0), Time.deltaTime * 5f);
            yield return null;
        }

    }

    IEnumerator Mulai_Dialog()
    {
        // Appends one character every 0.05 realtime seconds onto whatever text holds, then waits 2
        // seconds and clears it. A 20-character line takes 1 second plus the hold; Sudah_story
        // then releases the boss.
        for (int i = 0; i < text_boss.Length; i++)
        {
            for (int j = 0; j < text_boss[i].Length; j++)
            {
                text.text = text.text + (text_boss[i][j]);
                yield return new WaitForSecondsRealtime(0.05f);
            }
            yield return new WaitForSecondsRealtime(2f);
            text.text = string.Empty;
        }
        yield return new WaitForSecondsRealtime(0.5f);
        Sudah_story = true;
    }

    IEnumerator GantiCamera_Size()
    {
        float TimeToStart = Time.time;
        while(gm.cam.orthographicSize < 19)
        {
            // The fraction grows by 0.1 per elapsed second, and the loop stops once the size
            // passes 19.
            gm.cam.orthographicSize = Mathf.Lerp(gm.cam.orthographicSize, 20, (Time.time - TimeToStart) * 0.1f);
            yield return null;
        }
    }
}
