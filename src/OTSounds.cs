/*
 * Acts as the single sound hub for the scene. Awake registers this instance and, in play mode,
 * loads every configured clip and indexes it by its lower-cased name. Update keeps the volume in
 * range, mirrors mute and volume onto the AudioListener, and steps each queued OTSound through
 * waiting, delay, playback and removal. The sounds are driven only through their ready, tick and
 * isPlaying members and _boolMessage calls, so when they start depends on this per-frame loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class OTSounds : MonoBehaviour
{
    private static OTSounds _instance;

    /// <summary>
    /// Gets the instance
    /// </summary>
    public static OTSounds instance { get { return _instance; } }

    /// <summary>
    /// Sound clips that this object can play
    /// </summary>
    public OTSoundClip[] soundClips;

    /// <summary>
    /// Volume of all sounds (synced with Unity)
    /// </summary>
    public float volume = 1.0f;

    /// <summary>
    /// If true, all sounds are muted. This sets Unity AudioListener.volume to 0
    /// </summary>
    public bool mute;

    /// <summary>
    /// Name of the sound clip to lookup and the sound clip itself. This is filled at run time from the sound clips.
    /// </summary>
    public Dictionary<string, OTSoundClip> lookup = new Dictionary<string, OTSoundClip>();

    /// <summary>
    /// List of all sounds that are playing / waiting to play / playing with a delay
    /// </summary>
    public List<OTSound> sounds = new List<OTSound>();

    void Awake()
    {
        // A later Awake on another instance replaces this one as the static instance.
        _instance = this;

        // Clips are loaded only in play mode, so the editor never starts downloads.
        if (Application.isPlaying && soundClips != null)
        {
            for (int i = 0; i < soundClips.Length; i++)
            {
                soundClips[i].Load();

                // if name already exists, skip it
                if (!lookup.ContainsKey(soundClips[i].name.ToLower()))
                {
                    // Lookups are case-insensitive because keys are lower-cased; with duplicate
                    // names the first clip wins, though every clip is still loaded.
                    lookup.Add(soundClips[i].name.ToLower(), soundClips[i]);
                }
            }
        }
    }

    private void Update()
    {
        int i;

        // verify volume is in range
        if (volume < 0.0f)
        {
            volume = 0.0f;
        }
        else if (volume > 1.0f)
        {
            volume = 1.0f;
        }

        // don't let Editor mode save our audio listener values as Unity automatically does
        if (Application.isPlaying)
        {
            // set mute and volume
            float newVol = (mute ? 0.0f : volume);
            // AudioListener.volume is written only when it differs, and mute silences playback
            // without changing the stored volume.
            if (newVol != AudioListener.volume)
            {
                AudioListener.volume = newVol;
            }
        }

        i = 0;
        // The index advances only for sounds that stay in the list. After Destroy the same index
        // is read again, and after a first tick the same sound is handled again in this frame.
        while (i < sounds.Count)
        {
            OTSound sound = sounds[i];

            // wait for sound to get to a ready state (loaded from web)
            if (!sound.ready)
            {
                i++;
                continue;
            }
            // first tick only advances the tick counter, then the sound is handled again
            else if (sound.tick == 0)
            {
                // Example: a ready sound at tick 0 becomes tick 1 and is processed again straight
                // away. If it has no delay it plays at once, and it ends this frame at tick 2.
                sound.tick++;
                continue;
            }

            // second tick will play since the id was properly set
            if (sound.tick == 1 && !sound._boolMessage(OTSound.MessageType.HasDelay))
            {
                sound._boolMessage(OTSound.MessageType.Play);
            }

            sound.tick++;

            // handle delayed play
            if (sound._boolMessage(OTSound.MessageType.HasDelay))
            {
                sound._boolMessage(OTSound.MessageType.Wait, Time.deltaTime);
                if (!sound._boolMessage(OTSound.MessageType.HasDelay))
                {
                    sound._boolMessage(OTSound.MessageType.Play);
                }
            }
            else
            {
                sound._boolMessage(OTSound.MessageType.Playing, Time.deltaTime);

                if (!sound.isPlaying)
                {
                    // check for repeat
                    if (!sound._boolMessage(OTSound.MessageType.Repeat))
                    {
                        sound._boolMessage(OTSound.MessageType.Destroy);
                        continue;
                    }
                }
                else if (sound._boolMessage(OTSound.MessageType.Expired))
                {
                    sound._boolMessage(OTSound.MessageType.Destroy);
                    continue;
                }
            }

            i++;
        }
    }
}
