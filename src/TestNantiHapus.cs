/*
 * Raises or lowers the test health on TestGameManager.instance by the given amount.
 */
using UnityEngine;

public class TestNantiHapus : MonoBehaviour
{
    public void TambahinScore(int berapa)
    {
        TestGameManager.instance.berapaHp += berapa;
    }

    public void KuranginScore(int berapa)
    {
        TestGameManager.instance.berapaHp -= berapa;
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
