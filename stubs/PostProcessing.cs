// Stand-in for Unity's Post Processing package (UnityEngine.Rendering.PostProcessing): a volume whose
// profile holds the settings the host put in it. Not the package: settings keep their values, nothing
// is rendered.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering.PostProcessing
{
    public class ParameterOverride<T>
    {
        public T value;
        public ParameterOverride(T value) { this.value = value; }
    }

    public sealed class FloatParameter : ParameterOverride<float> { public FloatParameter(float value = 0f) : base(value) { } }
    public sealed class BoolParameter : ParameterOverride<bool> { public BoolParameter(bool value = false) : base(value) { } }

    public class PostProcessEffectSettings { public BoolParameter enabled = new BoolParameter(true); }
    public sealed class Bloom : PostProcessEffectSettings { public FloatParameter intensity = new FloatParameter(); }
    public sealed class LensDistortion : PostProcessEffectSettings { public FloatParameter intensity = new FloatParameter(); }
    public sealed class ColorGrading : PostProcessEffectSettings { public FloatParameter saturation = new FloatParameter(); }

    public sealed class PostProcessProfile
    {
        public readonly List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public T AddSettings<T>() where T : PostProcessEffectSettings, new()
        {
            var s = new T();
            settings.Add(s);
            return s;
        }

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = settings.OfType<T>().FirstOrDefault();
            return outSetting != null;
        }
    }

    /// <summary>
    /// A plain field holding one new profile; in the package, reading profile makes and keeps an
    /// instance copy of sharedProfile.
    /// </summary>
    public sealed class PostProcessVolume : MonoBehaviour { public PostProcessProfile profile = new PostProcessProfile(); }
}
