using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds through AudioSources on one "AudioManager" object kept across scenes:
/// one source per sound effect path, one per music path and one for the background music.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager m_instance;

    public static AudioManager Instance
    {
        get
        {
            // Made again when its object was destroyed.
            if (!m_instance)
            {
                GameObject go = new GameObject("AudioManager");
                DontDestroyOnLoad(go);
                m_instance = go.AddComponent<AudioManager>();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Scales the sound effects started after it is set.
    /// </summary>
    public float volume = 1f;
    /// <summary>
    /// Scales the music and background music started after it is set.
    /// </summary>
    public float bgMusicVolume = 1f;

    private Dictionary<string, AudioSource> m_effects = new Dictionary<string, AudioSource>();
    private Dictionary<string, AudioSource> m_musics = new Dictionary<string, AudioSource>();
    private AudioSource m_bgMusic;

    public void PlaySoundEffect(string path, float volume = 1f, float delay = 0f)
    {
        if (delay > 0)
        {
            StartCoroutine(PlaySoundEffectLater(path, volume, delay));
            return;
        }
        Play(GetSource(m_effects, path), path, volume * this.volume, false);
    }

    IEnumerator PlaySoundEffectLater(string path, float volume, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlaySoundEffect(path, volume);
    }

    public void StopSoundEffect(string path)
    {
        Stop(m_effects, path);
    }

    /// <summary>
    /// A music path already playing goes on unless restart is set.
    /// </summary>
    public void PlayMusic(string path, float volume = 1f, bool loop = false, bool restart = false)
    {
        AudioSource source = GetSource(m_musics, path);
        if (source.isPlaying && !restart)
        {
            return;
        }
        Play(source, path, volume * bgMusicVolume, loop);
    }

    public void StopMusicByPath(string path)
    {
        Stop(m_musics, path);
    }

    /// <summary>
    /// The background music is one track at a time: a new one replaces the last.
    /// </summary>
    public void PlayBgMusic(string path, bool loop)
    {
        if (!m_bgMusic)
        {
            m_bgMusic = NewSource();
        }
        Play(m_bgMusic, path, bgMusicVolume, loop);
    }

    /// <summary>
    /// Stops the sound effects (pending delayed ones too) and the music; the background music only
    /// when stopBgMusic is set.
    /// </summary>
    public void StopAll(bool stopBgMusic = false)
    {
        StopAllCoroutines();
        foreach (AudioSource source in m_effects.Values)
        {
            source.Stop();
        }
        foreach (AudioSource source in m_musics.Values)
        {
            source.Stop();
        }
        if (stopBgMusic && m_bgMusic)
        {
            m_bgMusic.Stop();
        }
    }

    private AudioSource GetSource(Dictionary<string, AudioSource> sources, string path)
    {
        AudioSource source;
        if (!sources.TryGetValue(path, out source))
        {
            source = NewSource();
            sources[path] = source;
        }
        return source;
    }

    private void Stop(Dictionary<string, AudioSource> sources, string path)
    {
        AudioSource source;
        if (sources.TryGetValue(path, out source))
        {
            source.Stop();
        }
    }

    private AudioSource NewSource()
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.playOnAwake = false;
        return source;
    }

    private void Play(AudioSource source, string path, float volume, bool loop)
    {
        // Folder paths are Resources paths as they stand; a short name is a UI sound (C's short
        // "button_camera" and "title" are "UI/button_camera" and "UI/title" in the scripts).
        source.clip = Resources.Load<AudioClip>(path.Contains("/") ? path : "UI/" + path);
        source.volume = volume;
        source.loop = loop;
        source.Play();
    }
}
