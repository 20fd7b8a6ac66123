/*
 * Keeps a test health value clamped to 0 to 100 and animates the UIHp bar's x scale to match over
 * half a second. The first instance to wake becomes the static instance.
 */
using UnityEngine;

public class TestGameManager : MonoBehaviour
{
    int _berapaHp = 100;
    public static TestGameManager instance { get; private set; }
    public RectTransform UIHp;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public int berapaHp
    {
        get { return _berapaHp; }
        set
        {
            _berapaHp = Mathf.Clamp(value, 0, 100);
            LeanTween.cancel(UIHp);
            UIHp.LeanScaleX(_berapaHp / 100f, 0.5f).setEaseLinear();
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
