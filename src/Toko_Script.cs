/*
 * Opens the shop when anything enters its trigger while no shop is open. It animates a random
 * Dialog_Toko line, swaps the main frame for the shop frame, blocks health loss and sets
 * dalam_shop, so further entries do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toko_Script : MonoBehaviour
{
    public GameObject toko_frame;
    public GameObject main_frame;
    private GameManager gm;
    public string[] Dialog_Toko;
    private void Awake()
    {
        gm = FindObjectOfType<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(!gm.dalam_shop)
        {
            StartCoroutine(gm.AnimasiText(Dialog_Toko[Random.Range(0,Dialog_Toko.Length)]));
            toko_frame.SetActive(true);
            main_frame.SetActive(false);
            gm.boleh_kurang_Health = false;
            gm.dalam_shop = true;
        }
    }
}
