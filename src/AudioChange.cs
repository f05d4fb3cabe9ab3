/// <summary>
/// Keeps a volume slider and the mixer's exposed MasterVolume parameter in step, and stores the
/// slider position in PlayerPrefs. Start restores the stored value, or 0.53 when none exists.
/// ChangeVolume reads the slider itself, not its argument, and Mathf.Lerp maps 0..1 onto -20..20,
/// so 0.5 gives 0 and 0.53 gives 1.2.
/// </summary>
public class AudioChange : UnityEngine.MonoBehaviour
{
    [UnityEngine.Header("Audio")]
    public UnityEngine.Audio.AudioMixerGroup Mixer;
    public UnityEngine.UI.Slider volumeSlider;
    private void Start()
    {
        if (UnityEngine.PlayerPrefs.HasKey("MasterVolume"))
        {
            volumeSlider.value = UnityEngine.PlayerPrefs.GetFloat("MasterVolume");
        }
        else
        {
            volumeSlider.value = 0.53f;
        }
    }
    public void ChangeVolume(float volume)
    {
        Mixer.audioMixer.SetFloat("MasterVolume", UnityEngine.Mathf.Lerp(-20, 20, volumeSlider.value));
        UnityEngine.PlayerPrefs.SetFloat("MasterVolume", volumeSlider.value);
    }
}
