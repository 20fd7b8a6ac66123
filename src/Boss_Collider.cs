/*
 * Shakes the camera when the boss hits an object named with "dinding" while in spiked mode; the
 * shake strength is the boss's speed divided by 60.
 */
using UnityEngine;

public class Boss_Collider : MonoBehaviour
{
    Camera_Movement cm;

    Boss_Bulat_Trigger bbt;
    // Start is called before the first frame update
    void Start()
    {
        cm = FindObjectOfType<Camera_Movement>();
        bbt = FindObjectOfType<Boss_Bulat_Trigger>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name.Contains("dinding") && bbt.Mode_Apa == "Berduri")
        {
            cm.Shake(0.35f, bbt.Boss_RB.velocity.magnitude / 60f, 1f);
        }
    }
}
