/*
 * Three audio sources, added to the singleton's object in Awake, carry the music, the one-shot
 * effects and a single looping effect. Every play call loads its clip by name from
 * Resources/Sound. PlayEffectStop halts both effect sources but leaves the music playing.
 */
using UnityEngine;

/// <summary>
/// Plays the clips under Resources/Sound: looped music, one-shot effects and one looped effect.
/// </summary>
public class Sound : Singleton<Sound>
{
    private AudioSource m_bg;
    private AudioSource m_effect;
    private AudioSource m_effectAlways;

    protected override void Awake()
    {
        base.Awake();
        m_bg = gameObject.AddComponent<AudioSource>();
        m_bg.loop = true;
        m_effect = gameObject.AddComponent<AudioSource>();
        m_effectAlways = gameObject.AddComponent<AudioSource>();
        m_effectAlways.loop = true;
    }

    public void PlayBg(string name)
    {
        m_bg.clip = Load(name);
        m_bg.Play();
    }

    public void PlayEffect(string name)
    {
        m_effect.PlayOneShot(Load(name));
    }

    public void PlayEffectAlways(string name)
    {
        // Asking again for the loop that is already playing leaves it running instead of
        // restarting it.
        if (m_effectAlways.isPlaying && m_effectAlways.clip.name == name)
            return;
        m_effectAlways.clip = Load(name);
        m_effectAlways.Play();
    }

    public void StopEffectAlways(string name)
    {
        // A stop for a name other than the current loop's does nothing, so a late stop cannot cut
        // off a newer loop.
        if (m_effectAlways.clip != null && m_effectAlways.clip.name == name)
            m_effectAlways.Stop();
    }

    public void PlayEffectStop()
    {
        m_effect.Stop();
        m_effectAlways.Stop();
    }

    private AudioClip Load(string name)
    {
        return Resources.Load<AudioClip>("Sound/" + name);
    }
}
