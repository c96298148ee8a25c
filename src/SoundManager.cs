/*
 * Plays button and one-shot sounds through a shared AudioSource and keeps a mute setting in
 * PlayerPrefs, applying it to that source and to the global listener volume and firing onMute or
 * onUnMute on each change.
 */
using UnityEngine;
using UnityEngine.Events;

public class SoundManager : MonoBehaviour
{
    [HideInInspector] public AudioSource AS;
    public AudioClip buttonSfx;

    public UnityEvent onMute;
    public UnityEvent onUnMute;

    private AudioListener audioListener;


    void Start()
    {
        // Reuses an AudioSource object kept across scene loads, creating it once if absent.
        var mainAudioSource = GameObject.Find("MainAudioSource");
        if (mainAudioSource == null)
        {
            GameObject go = new GameObject("MainAudioSource");
            AS = go.AddComponent<AudioSource>();
            AS.playOnAwake = false;
            DontDestroyOnLoad(go);
        }
        else
        {
            AS = mainAudioSource.GetComponent<AudioSource>();
        }

        if (PlayerPrefs.HasKey("Mute"))
            Mute = Mute;
        else
            Mute = false;
    }

    public void PlayButtonSfx()
    {
        AS.PlayOneShot(buttonSfx);
    }

    public void PlayOneShot(AudioClip ac)
    {
        AS.PlayOneShot(ac);
    }

    public bool Mute
    {
        // A stored 0 means muted, and a missing key also reads 0, which is why Start writes false
        // when no key exists.
        get { return PlayerPrefs.GetInt("Mute") == 0; }
        set
        {
            PlayerPrefs.SetInt("Mute", value ? 0 : 1);
            PlayerPrefs.Save();
            AS.mute = value;
            AudioListener.volume = value ? 0 : 1;
            var command = value ? onMute : onUnMute;
            command.Invoke();
        }
    }

    public void muteToggle()
    {
        Mute = !Mute;
    }
}
