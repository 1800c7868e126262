using UnityEngine;

/// <summary>
/// The sound effects, on the Menu scene's Audio object, which lives on across scenes. Each plays
/// only while GameManager.key_sound is 1; while it is 0 the object's music (its first AudioSource,
/// which ShopController plays) is muted too.
/// </summary>
public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    public AudioSource audioEffect;
    public AudioClip clipButton;
    public AudioClip clipError;
    public AudioClip clipSellItem;
    public AudioClip clipCraftSuccess;
    public AudioClip clipBlood;

    void Awake()
    {
        // The Menu scene brings a new Audio object each time it loads; the first one stays.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        GetComponent<AudioSource>().mute = GameManager.key_sound == 0;
    }

    public void SoundbuttonAll()
    {
        Play(clipButton);
    }

    public void SoundError()
    {
        Play(clipError);
    }

    public void SoundSellItem()
    {
        Play(clipSellItem);
    }

    public void SoundCraftSuccess()
    {
        Play(clipCraftSuccess);
    }

    public void SoundBlood()
    {
        Play(clipBlood);
    }

    void Play(AudioClip clip)
    {
        if (GameManager.key_sound == 1)
        {
            audioEffect.PlayOneShot(clip);
        }
    }
}
