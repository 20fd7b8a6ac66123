using UnityEngine;

/// <summary>
/// Aim dots: while dragging, dot i marks where the player would be at time i × dotSpacing after the
/// launch, under gravity.
/// </summary>
public class Trajectory : MonoBehaviour
{
    public int dotsNumber = 20;
    public GameObject dotsParent;
    public GameObject dotPrefab;
    public float dotSpacing = 0.05f;

    Transform[] dotsList;

    void Start()
    {
        dotsList = new Transform[dotsNumber];
        for (int i = 0; i < dotsNumber; i++)
        {
            dotsList[i] = Instantiate(dotPrefab).transform;
            dotsList[i].SetParent(dotsParent.transform);
        }
        Hide();
    }

    public void Show()
    {
        dotsParent.SetActive(true);
    }

    public void Hide()
    {
        dotsParent.SetActive(false);
    }

    /// <summary>
    /// The launch velocity is forceApplied, an impulse on a body of mass 1, so p = p0 + v·t + ½·g·t².
    /// </summary>
    public void UpdateDots(Vector3 ballPos, Vector2 forceApplied)
    {
        for (int i = 0; i < dotsNumber; i++)
        {
            float t = i * dotSpacing;
            Vector2 pos = (Vector2)ballPos + forceApplied * t + Physics2D.gravity * (t * t / 2f);
            dotsList[i].position = pos;
        }
    }
}
