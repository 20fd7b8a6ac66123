/*
 * Spawns enemies at two edges that follow the player, 25 units to its left and right, each time an
 * edge moves far enough past the place it last spawned. The left edge spawns once it is more than
 * 1 unit past its last spot, the right once it is at least 2 past. Both start 5 units from the
 * player, so the first frame spawns on each side. Spawning stops when the player's x reaches 375
 * or the player is dead. The enemy type is a weighted draw over Kelangkaan, and the height is
 * skewed toward low values.
 */
using UnityEngine;

public class Spawn_Musuh : MonoBehaviour
{
    public GameObject[] Musuh;

    public int[] Kelangkaan;

    public GameObject Pemain;

    private GameManager gm;

    private float distansi; private float distansi_kanan;

    private float distansi_yang_digunakan; private float distansi_yang_digunakan_kanan;

    private int total = 0;

    private void Start()
    {
        gm = FindObjectOfType<GameManager>();
        distansi = Pemain.transform.position.x - 5f;
        distansi_yang_digunakan = distansi;
        distansi_kanan = Pemain.transform.position.x + 5f;
        distansi_yang_digunakan_kanan = distansi_kanan;
        foreach (int x in Kelangkaan) 
        {
            total += x;
        }
    }

    private void Update()
    {
        if (gm.Apakah_Mati) return;
        if(Pemain.transform.position.x + 25f < 400)
        {
            if(distansi < Pemain.transform.position.x) { distansi = Pemain.transform.position.x - 25f; }
            if(distansi_kanan > Pemain.transform.position.x) { distansi_kanan = Pemain.transform.position.x + 25f; }
            var hasil = Mathf.Floor(distansi - distansi_yang_digunakan);
            var hasil2 = Mathf.Floor(distansi_kanan - distansi_yang_digunakan_kanan);
            if(distansi < distansi_yang_digunakan)
            {
                if(hasil < -1f) { distansi_yang_digunakan = distansi; SpawnMusuh("kiri"); }
            }
            if(distansi_kanan > distansi_yang_digunakan_kanan)
            {
                if(hasil2 > 1f) { distansi_yang_digunakan_kanan = distansi_kanan; SpawnMusuh("kanan"); }
            }
        }
        
    }

    void SpawnMusuh(string kanan_atau_kiri)
    {
        var Musuh_Yang_akan_dikeluarin = Musuh_Yang_Dipilih();
        // The difference of two uniform draws is triangular, peaking at 0, so heights run from -2
        // to 100 with low ones most common.
        var randomPosition = Mathf.Floor(Mathf.Abs(Random.Range(0f,1f) - Random.Range(0f,1f)) * 103f - 2f);
        Vector2 Posisi_Musuh = new Vector2(kanan_atau_kiri == "kiri" ? distansi : distansi_kanan, randomPosition);
        var x = Instantiate(Musuh_Yang_akan_dikeluarin,Posisi_Musuh,Quaternion.identity);
        x.transform.SetParent(GameObject.Find("Musuh_").transform);
    }

    GameObject Musuh_Yang_Dipilih()
    {
        // Weighted pick, e.g. weights {5, 3, 2} and rekap 6: 6 is not under 5, so 5 is subtracted,
        // and 1 is under 3, so entry 1 is returned.
        int rekap = Random.Range(0, total);
        for (int i = 0; i < Kelangkaan.Length; i++)
        {
            if (rekap < Kelangkaan[i]) return this.Musuh[i];
            rekap -= Kelangkaan[i];
        }
        return this.Musuh[0];
    }
}
