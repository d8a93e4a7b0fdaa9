/*
 * Stand-in for Orthello's OTSound (not Orthello's code): a sound takes its clip from
 * OTSounds.instance and joins its list; the messages that src/OTSounds.cs sends each frame keep
 * the books of play time against the clip's length, repeat and removal. There is no audio
 * device: playing and volume changes are logged, nothing is heard.
 */
using UnityEngine;

public class OTSound
{
    public enum MessageType { HasDelay, Wait, Play, Playing, Repeat, Expired, Destroy }

    string name;
    OTSoundClip clip;
    bool looping;
    float played;
    public int tick;
    public bool isPlaying { get; private set; }
    public bool ready { get { return clip != null && clip.ready; } }

    public OTSound(string name)
    {
        this.name = name;
        OTSounds.instance.lookup.TryGetValue(name.ToLower(), out clip);
        OTSounds.instance.sounds.Add(this);
    }

    public OTSound Loop()
    {
        looping = true;
        return this;
    }

    public OTSound Volume(float volume)
    {
        Debug.Log("sound: " + name + " volume " + volume);
        return this;
    }

    public bool _boolMessage(MessageType message, params object[] args)
    {
        switch (message)
        {
            case MessageType.Play:
                isPlaying = true;
                played = 0;
                Debug.Log("sound: " + name + " plays");
                return true;
            case MessageType.Playing:
                played += (float)args[0];
                isPlaying = played < clip.clip.length;
                return isPlaying;
            case MessageType.Repeat:
                return looping && _boolMessage(MessageType.Play);
            case MessageType.Destroy:
                OTSounds.instance.sounds.Remove(this);
                return true;
            default: // no delays or expiry are set: HasDelay, Wait and Expired answer false
                return false;
        }
    }
}
