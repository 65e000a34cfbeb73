/*
 * Subscribes to the three sound events while enabled and looks up each request's sender by name in
 * sounds. One-shots play through the object's own AudioSource. Each looped name gets its own extra
 * AudioSource, created on first use and reused after that. Several loops can therefore run
 * together, and stopping one leaves the others playing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the sounds named in AceEvents: one-shots at their volume, and loops until stopped.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AceSoundManager : MonoBehaviour
{
    public SoundsAndName[] sounds;
    /// <summary>
    /// Keyed by sound name, and entries are never removed, so a stopped loop's source is played
    /// again on its next request.
    /// </summary>
    readonly Dictionary<string, AudioSource> loops = new Dictionary<string, AudioSource>();

    void OnEnable()
    {
        AceEvents.playSingleshotsounds += playSingleshotsounds;
        AceEvents.playloopsounds += playloopsounds;
        AceEvents.stoploopsounds += stoploopsounds;
    }

    void OnDisable()
    {
        AceEvents.playSingleshotsounds -= playSingleshotsounds;
        AceEvents.playloopsounds -= playloopsounds;
        AceEvents.stoploopsounds -= stoploopsounds;
    }

    SoundsAndName Sound(object name)
    {
        // The first match wins among duplicate names, and an unknown name yields null, which both
        // players skip. A sender that is not a string makes the cast throw.
        return sounds.FirstOrDefault(s => s.name == (string)name);
    }

    void playSingleshotsounds(object name, EventArgs args)
    {
        SoundsAndName sound = Sound(name);
        if (sound != null)
            GetComponent<AudioSource>().PlayOneShot(sound.clip, sound.volume);
    }

    void playloopsounds(object name, EventArgs args)
    {
        SoundsAndName sound = Sound(name);
        if (sound == null)
            return;
        // A repeated request for a loop that is already playing restarts the same source rather
        // than adding a second one.
        if (!loops.ContainsKey(sound.name))
            loops[sound.name] = gameObject.AddComponent<AudioSource>();
        AudioSource source = loops[sound.name];
        source.clip = sound.clip;
        source.volume = sound.volume;
        source.loop = true;
        source.Play();
    }

    void stoploopsounds(object name, EventArgs args)
    {
        AudioSource source;
        // Stopping a name that was never looped does nothing.
        if (loops.TryGetValue((string)name, out source))
            source.Stop();
    }
}
