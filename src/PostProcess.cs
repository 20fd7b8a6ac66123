/*
 * Loads post-processing and sound settings from PlayerPrefs on start: lens distortion on or off
 * from lensEnabled, bloom intensity from bloomIntensity, and the volume, which is copied into the
 * slider if one is set. Ganti_Suara_Volume stores a new volume under Suara_Volume, the key Musuh
 * and Rudal_Script read for their sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;

public class PostProcess: MonoBehaviour
{
    PostProcessVolume Volume;
    [Header("PostProcess")]
    public Slider slider;
    [HideInInspector]
    public Bloom bloom;
    [HideInInspector]
    public LensDistortion lensDistortion;
    [HideInInspector]
    public ColorGrading colorGrading;
    [HideInInspector]
    public float Suara_Volume;

    void Start()
    {
        Volume = gameObject.GetComponent<PostProcessVolume>();
        Volume.profile.TryGetSettings(out lensDistortion);
        Volume.profile.TryGetSettings(out bloom);
        Volume.profile.TryGetSettings(out colorGrading);
        Suara_Volume = PlayerPrefs.GetFloat("Suara_Volume");
        if(slider != null) {slider.value = Suara_Volume;}
        lensDistortion.enabled.value = PlayerPrefs.GetInt("lensEnabled") != 0;
        bloom.intensity.value = PlayerPrefs.GetInt("bloomIntensity");
    }

    public void Ganti_Suara_Volume(float vol)
    {
        Suara_Volume = vol;
        slider.value = vol;
        PlayerPrefs.SetFloat("Suara_Volume", vol);
    }
}
