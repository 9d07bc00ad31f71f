/*
 * Plays music on MusicSource and one-shot effects on _soundSource. Awake keeps the first instance
 * across scene loads and destroys any later one, so the copy built again each time Menu loads does
 * not replace it.
 */
using UnityEngine;

/// <summary>
/// Persistent music and sound player, kept across scenes like the ads and analytics managers.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public enum SoundName
    {
        Click,
        RouletteRoll,
        Prize,
        ScoreCounting,
        LevelUp,
        Win,
        Lose
    }

    public static SoundManager Instance;

    public AudioSource MusicSource;
    public AudioClip Gameclip;
    [SerializeField] private AudioSource _soundSource;
    /// <summary>
    /// Indexed by SoundName.
    /// </summary>
    [SerializeField] private AudioClip[] _sounds;

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
            Destroy(gameObject);
    }

    public void PlaySound(SoundName sound)
    {
        // The enum value is the index: Click (0) plays _sounds[0] and Lose (6) plays _sounds[6],
        // so the array must hold the clips in enum order.
        _soundSource.PlayOneShot(_sounds[(int)sound]);
    }

    public void SetMusicClip(AudioClip clip)
    {
        MusicSource.clip = clip;
        MusicSource.Play();
    }

    public void PauseAllAudio()
    {
        MusicSource.Pause();
        _soundSource.Pause();
    }

    public void ResumePausedAudio()
    {
        MusicSource.UnPause();
        _soundSource.UnPause();
    }
}
