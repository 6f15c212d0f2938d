using UnityEngine;

class cbUtility {
    /// <summary>
    /// Plays the clip once on a new GameObject's AudioSource, after delay seconds.
    /// </summary>
    public static AudioSource CreateAudioSource(AudioClip clip, float volume, float pitch, float delay)
    {
        AudioSource source = new GameObject(clip.name).AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.PlayDelayed(delay);
        return source;
    }
}
