/*
 * Describes one playable clip that either comes from the editor or, when url is set, is fetched
 * from the web by Load; ready tells OTSounds when a fetched clip can be played.
 */
using System;
using UnityEngine;

/// <summary>
/// Defines a sound clip for use in OTSounds
/// </summary>
[System.Serializable]
public class OTSoundClip
{
    /// <summary>
    /// Name of sound clip to look up
    /// </summary>
    public string name;
    
    /// <summary>
    /// The actual clip, which can be filled in via the Unity editor OR loaded dynamically via url being set to a proper URL
    /// </summary>
    public AudioClip clip;

    /// <summary>
    /// URL to load the sound clip from, i.e. https://sounds.example/soundeffects/explosion.ogg
    /// This must be a downlable sound - the OGG format is supported
    /// </summary>
    public string url = string.Empty;

    /// <summary>
    /// Returns a value indicating if this sound clip is ready to play
    /// </summary>
    public bool ready
    {
        get
        {
            // if url is empty, we are always ready to play
            if (url != string.Empty)
            {
                // Depends on Load having already assigned clip from the download.
                return clip.isReadyToPlay;
            }
            else
            {
                return true;
            }
        }
    }

    public void Load()
    {
        if (url != string.Empty)
        {
            WWW www = new WWW(url);
            // Requests a 2D, streamed clip from the download, replacing any clip set in the
            // editor.
            clip = www.GetAudioClip(false, true);
        }
    }
}
