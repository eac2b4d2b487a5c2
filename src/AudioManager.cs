using UnityEngine;

/// <summary>
/// Plays UI sounds by id. The clip of id N is Resources "Audio/N"; lastAudioId is the last id asked for.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource audioSource;

    public int lastAudioId;

    void Awake()
    {
        Instance = this;
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    public void PlayAudio(int audioId)
    {
        lastAudioId = audioId;
        AudioClip clip = Resources.Load("Audio/" + audioId) as AudioClip;
        if (clip == null)
        {
            return;
        }
        audioSource.clip = clip;
        audioSource.Play();
    }
}
