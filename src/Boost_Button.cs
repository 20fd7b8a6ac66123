/*
 * Runs a homing boost. Boost() starts it by setting the static LagiBoost flag, removing the
 * player's gravity and showing the meter. While the game is not in a menu, paused or over,
 * FixedUpdate drains durasi_boost and aims the player at the nearest enemy under "Musuh_" at speed
 * 30. When the duration runs out, Matikan_Boost restores gravity, the duration is refilled from
 * the "Auto Mantul" level, and a 30-second cooldown shrinks the meter before boleh_boost allows
 * another boost. Beli_Button rewrites durasi_boost when that upgrade is bought.
 */
using UnityEngine;

public class Boost_Button : MonoBehaviour
{
    public GameObject pemain;

    [HideInInspector] public float durasi_boost;
    /// <summary>
    /// Static, so every instance shares one flag; Boost sets it and Matikan_Boost clears it.
    /// </summary>
    public static bool LagiBoost;

    /// <summary>
    /// Set at the start of each steering step and cleared at its end, including the early return
    /// when there are no enemies.
    /// </summary>
    private bool db_boost;
    private bool boleh_kurang_boost;
    /// <summary>
    /// Seconds of cooldown left; it counts down only while boleh_kurang_boost is true.
    /// </summary>
    private float cd_boost = 30;
    private readonly float max_cd_boost = 30;
    private GameManager gm;
    private Pergerakan_Pemain Pergerakan_Pemain;
    private bool boleh_boost = true;

    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        Pergerakan_Pemain = pemain.GetComponent<Pergerakan_Pemain>();
        // For example, "Auto Mantul" level 0 gives 5 seconds and level 4 gives 11.
        durasi_boost = 5 + (gm.StatusLevel["Auto Mantul"].Level * 1.5f);
    }

    private void FixedUpdate()
    {
        if (gm.Dalam_menu == false && GameManager.PauseGame == false && gm.Apakah_Mati == false)
        {
            if (LagiBoost && !db_boost && boleh_boost)
            {
                db_boost = true;
                if (durasi_boost > 0)
                {
                    // Time.deltaTime inside FixedUpdate returns the fixed step, so the duration
                    // drains in seconds.
                    durasi_boost -= 1 * Time.deltaTime;
                }
                else
                {
                    Matikan_Boost();
                    // Refilled for the next boost, while boleh_boost false blocks Boost() until
                    // the cooldown below finishes.
                    durasi_boost = 5 + (gm.StatusLevel["Auto Mantul"].Level * 1.5f);
                    boleh_boost = false;
                    boleh_kurang_boost = true;
                }
                Transform[] semua_musuh = new Transform[GameObject.Find("Musuh_").transform.childCount];
                Transform attackTarget;
                for (int i = 0; i < semua_musuh.Length; i++)
                {
                    // The array is sized from the child count, so it holds every child of
                    // "Musuh_".
                    semua_musuh[i] = GameObject.Find("Musuh_").transform.GetChild(i);
                }
                // With no enemy under "Musuh_" the player keeps its course until the boost runs
                // out.
                if (semua_musuh.Length == 0) { db_boost = false; return; }
                // The first enemy is the starting candidate whatever its time-stop flag; later
                // ones replace it only when nearer and not hit by time stop. Each one needs a
                // Musuh component.
                attackTarget = semua_musuh[0];
                float shortestDistance = Vector2.Distance(pemain.transform.position, attackTarget.position);
                for (int i = 0; i < semua_musuh.Length; i++)
                {
                    if (Vector2.Distance(pemain.transform.position, semua_musuh[i].transform.position) < shortestDistance && (semua_musuh[i].GetComponent<Musuh>().Kenak_waktu_timestop == false))
                    {
                        shortestDistance = Vector2.Distance(pemain.transform.position, semua_musuh[i].transform.position);
                        attackTarget = semua_musuh[i].transform;
                    }
                }
                Vector3 differ_vector = (attackTarget.position - pemain.transform.position).normalized;
                // The direction is normalized, then scaled by 30; a target at offset (3, 4) gives
                // velocity (18, 24).
                Pergerakan_Pemain.rb.velocity = new Vector2(differ_vector.x * 30f, differ_vector.y * 30f);
                db_boost = false;
            }

            if (boleh_kurang_boost)
            {

                if (cd_boost > 0)
                {
                    cd_boost -= 1 * Time.deltaTime;
                    // The meter's height follows the cooldown left; 15 of 30 seconds gives a y
                    // scale of 0.5.
                    gm.Boost_Pemakaian.transform.GetChild(0).localScale = new Vector3(1, cd_boost / max_cd_boost, 1);

                }
                else
                {
                    // Restores the full cooldown and meter, then re-enables boosting and stops the
                    // countdown.
                    cd_boost = max_cd_boost;
                    gm.Boost_Pemakaian.transform.GetChild(0).gameObject.SetActive(false);
                    gm.Boost_Pemakaian.transform.GetChild(0).localScale = new Vector3(1, 1, 1);
                    boleh_boost = true;
                    boleh_kurang_boost = false;
                }
            }
        }
    }

    /// <summary>
    /// Clears LagiBoost and copies it into Ada_beli_Anti_duri. Integer Random.Range excludes the
    /// upper bound, so the impulse is x in -10..9 and y in -15..14.
    /// </summary>
    public void Matikan_Boost()
    {
        LagiBoost = false;
        db_boost = false;
        gm.Ada_beli_Anti_duri = LagiBoost;
        Rigidbody2D grv = GameObject.Find("Pemain").GetComponent<Rigidbody2D>();
        grv.gravityScale = 1;
        grv.AddForce(new Vector2(Random.Range(-10, 10), Random.Range(-15, 15)), ForceMode2D.Impulse);
    }


    public void Boost()
    {
        // Requires no active boost, no press already flagged, no cooldown, at least one "Auto
        // Mantul" level, and no boss fight.
        if (!LagiBoost && GameManager.apakah_tekan == false && boleh_boost && gm.StatusLevel["Auto Mantul"].Level > 0 && gm.ApakahLagiLawanBoss == false)
        {
            LagiBoost = true;
            gm.Ada_beli_Anti_duri = true;
            gm.Boost_Pemakaian.transform.GetChild(0).gameObject.SetActive(true);
            GameObject.Find("Pemain").GetComponent<Rigidbody2D>().gravityScale = 0;
        }
    }
}
