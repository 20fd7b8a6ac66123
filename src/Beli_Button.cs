/*
 * Handles a shop purchase button. BeliBarang looks up the item named by Beli_apa, first in the
 * GameManager's levelled table and then in its one-time table. On a successful purchase it charges
 * gm.UANG, updates the price text and the "Habis" marker under Kumpulan_Level's parent, and saves
 * the result to PlayerPrefs under the item key. It then plays a success or failure clip. A
 * levelled purchase the player cannot afford also shakes the camera and flashes
 * uang_tidak_Cukup_GO for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Beli_Button : MonoBehaviour
{
    /// <summary>
    /// Key looked up in gm.StatusLevel and gm.StatusTanpaLevel; when left empty, pressing the
    /// button does nothing at all.
    /// </summary>
    public string Beli_apa = string.Empty;
    /// <summary>
    /// Hidden in the Inspector, so it must be assigned before a purchase; its children are the
    /// level pips, and its parent holds the "Harga" Text and the "Habis" object.
    /// </summary>
    [HideInInspector] public GameObject Kumpulan_Level;
    public GameObject uang_tidak_Cukup_GO;

    public int[,] harga = new int[,] { { 1500, 3000, 5000, 10000, 15000, 25000, 0, 0, 0, 0 }, { 3000, 4500, 6000, 8000, 10000, 12500, 0, 0, 0, 0 }, { 5000, 10000, 12500, 15000, 18500, 20000, 30000, 0, 0, 0 }, { 30000, 40000, 45000, 60000, 75000, 80000, 85000, 100000, 0, 0 }, { 10000, 30000, 50000, 75000, 90000, 100000, 115000, 125000, 0, 0 }, { 100000, 185000, 300000, 500000, 700000, 750000, 1000000, 0, 0, 0 }, { 15000, 50000, 100000, 185000, 300000, 495000, 650000, 800000, 0, 0 }, { 100000, 200000, 350000, 500000, 1000000, 1500000, 2000000, 3000000, 5000000, 0 }, { 9500000, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, { 10000000, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, { 50000, 100000, 150000, 200000, 0, 0, 0, 0, 0, 0 }, { 75000, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, { 100000, 0, 0, 0, 0, 0, 0, 0, 0, 0 } };
    public AudioClip[] audioClips;

    Camera_Movement cm;
    AudioSource audioSource;
    GameManager gm;
    Boost_Button bb;
    private void Awake()
    {
        gm = FindObjectOfType<GameManager>();
        // The shared AudioSource must sit on an object named exactly "EventSystem", or this lookup
        // throws.
        audioSource = GameObject.Find("EventSystem").GetComponent<AudioSource>();
        cm = FindObjectOfType<Camera_Movement>();
        bb = FindObjectOfType<Boost_Button>();
    }

    /// <summary>
    /// level is the level before buying and is only incremented locally, so the caller must raise
    /// the stored Level itself. For example, level 2 of max 6 whitens pip 2, and the label then
    /// shows Harga[3]; level 5 of 6 reaches the max, so it shows "Kehabisan" and activates "Habis".
    /// </summary>
    bool Cek_Barang(int _harga, int level, int maxLevel)
    {
        if (gm.Uang >= _harga)
        {
            gm.UANG -= _harga;
            Kumpulan_Level.transform.GetChild(level).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            level++;

            // When levels remain, this shows the price of the next level.
            Kumpulan_Level.transform.parent.Find("Harga").GetComponent<Text>().text = (level >= maxLevel) ? "Kehabisan" : gm.StatusLevel[Beli_apa].Harga[level].ToString() + "$";
            Kumpulan_Level.transform.parent.Find("Habis").gameObject.SetActive(level >= maxLevel);
            cm.Shake(0.2f, 0.1f, 1f);

            return true;
        }
        else
        {
            // Nothing is charged on this path; the caller gets false and plays the failure clip.
            StartCoroutine(uang_tidak_cukup());
            return false;
        }
    }
    public void BeliBarang()
    {
        if (Beli_apa != string.Empty)
        {
            bool Apakahbelibarangini = false;

            // Every entry is scanned, but only the matching key below its Max is bought; a maxed
            // item leaves the result false, so the failure clip plays.
            foreach (var item in gm.StatusLevel)
            {
                if (Beli_apa == item.Key && item.Value.Level < item.Value.Max)
                {
                    Apakahbelibarangini = Cek_Barang(item.Value.Harga[item.Value.Level], item.Value.Level, item.Value.Max);
                    if (Apakahbelibarangini)
                    {
                        item.Value.Level++;
                        PlayerPrefs.SetInt(item.Key, item.Value.Level);
                        // Same formula Boost_Button uses in Start; for example, level 2 gives 5 +
                        // 3 = 8 seconds of boost.
                        if (Beli_apa == "Auto Mantul") bb.durasi_boost = 5 + (item.Value.Level * 1.5f);

                        // Hides the usage meter's first child, which Boost_Button shows during a
                        // boost and shrinks during cooldown.
                        if (Beli_apa == "Auto Mantul" && gm.Boost_Pemakaian.transform.GetChild(0).gameObject.activeSelf == true)
                        {
                            gm.Boost_Pemakaian.transform.GetChild(0).gameObject.SetActive(false);
                        }
                        if (Beli_apa == "TimeStop" && gm.TimeStop_Pemakaian.transform.GetChild(0).gameObject.activeSelf == true)
                        {
                            gm.TimeStop_Pemakaian.transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
                }
            }

            // Status Value Tanpa Level
            if (Beli_apa == "Ledakan Roket" && !gm.StatusTanpaLevel[Beli_apa].SudahBeli)
            {
                // Only these four keys reach the one-time purchase; an item already bought skips
                // its branch and keeps whatever result the level loop left.
                Apakahbelibarangini = Beli_Tanpa_level(Beli_apa);
            }
            else if (Beli_apa == "Uang Bonus" && !gm.StatusTanpaLevel[Beli_apa].SudahBeli)
            {
                Apakahbelibarangini = Beli_Tanpa_level(Beli_apa);
            }
            else if (Beli_apa == "Kunci aneh" && !gm.StatusTanpaLevel[Beli_apa].SudahBeli)
            {
                Apakahbelibarangini = Beli_Tanpa_level(Beli_apa);
            }
            else if (Beli_apa == "Anti duri" && !gm.StatusTanpaLevel[Beli_apa].SudahBeli)
            {
                Apakahbelibarangini = Beli_Tanpa_level(Beli_apa);
            }
            // audioClips needs at least two entries: index 0 for success, 1 for failure.
            audioSource.clip = Apakahbelibarangini ? audioClips[0] : audioClips[1];
            audioSource.Play();
        }
    }
    /// <summary>
    /// Charges the flat price once, marks the item sold out in the UI, and stores 1 in PlayerPrefs.
    /// When money is short it returns false without showing the popup.
    /// </summary>
    bool Beli_Tanpa_level(string NamaBarang)
    {
        int Harga = gm.StatusTanpaLevel[NamaBarang].Harga;

        if (gm.UANG >= Harga)
        {
            gm.UANG -= Harga;
            Kumpulan_Level.transform.parent.Find("Harga").GetComponent<Text>().text = "Kehabisan";
            Kumpulan_Level.transform.parent.Find("Habis").gameObject.SetActive(true);

            gm.StatusTanpaLevel[NamaBarang].SudahBeli = true;
            PlayerPrefs.SetInt(NamaBarang, 1);
            cm.Shake(0.2f, 0.1f, 1f);
            return true;
        }
        return false;
    }
    /// <summary>
    /// The shake always happens, but the popup only starts when hidden, so taps during its second
    /// don't restart the timer.
    /// </summary>
    IEnumerator uang_tidak_cukup()
    {
        cm.Shake(0.2f, 0.1f, 1f);
        if (!uang_tidak_Cukup_GO.activeInHierarchy)
        {
            uang_tidak_Cukup_GO.SetActive(true);
            yield return new WaitForSeconds(1);
            uang_tidak_Cukup_GO.SetActive(false);
        }
    }
}
