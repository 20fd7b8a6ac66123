/*
 * Holds a one-time purchase: whether it has been bought, and its price.
 */
using UnityEngine;

public class PemberianTanpaLevelClass
{
    public PemberianTanpaLevelClass(bool sudahBeli, int harga)
    {
        SudahBeli = sudahBeli;
        Harga = harga;
    }

    public bool SudahBeli { get; set; }
    public int Harga { get; set; }
}
