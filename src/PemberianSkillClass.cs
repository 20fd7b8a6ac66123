using UnityEngine;

public class PemberianSkillClass
{
    public PemberianSkillClass(int level, int max, int[] harga)
    {
        Max = max;
        Level = level;
        Harga = harga;
    }

    private int level;
    public int Level
    {
        get { return level; }
        // Values at or above Max are clamped to Max. Max must be set before Level, which is why
        // the constructor assigns it first.
        set { level = ( value >= Max ? Max : value ); }
    }
    public int Max { get; set; }
    /// <summary>
    /// Price list indexed by level; its length is not checked against Max.
    /// </summary>
    public int[] Harga { get; set; }
}
