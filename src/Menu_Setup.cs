/*
 * On start it shows the money saved under the PlayerPrefs key Uang, and every frame it spins the
 * character object at 50 degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_Setup : MonoBehaviour
{
    public GameObject karakter;
    public Text text_uang;
    void Start()
    {
        text_uang.text = "$" + PlayerPrefs.GetInt("Uang").ToString();
    }

    // Update is called once per frame
    void Update()
    {
        karakter.transform.Rotate(0,0,50*Time.deltaTime);
    }
}
