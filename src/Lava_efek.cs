/*
 * Kills the player through the GameManager when its tagged object collides with this one, unless a
 * boost or a time stop is active.
 */
using UnityEngine;

public class Lava_efek: MonoBehaviour
{
    private GameManager gm;

    private void Awake()
    {
        gm = FindObjectOfType<GameManager>();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player" && !Boost_Button.LagiBoost && !gm.TimeStop)
        {
           gm.Matikan_Player();
        }
    }
}
