/*
 * Stand-in for the PlayHaven ad service's content requester (not PlayHaven's code): there is no
 * ad network, so a prefetch or a request is logged with the requesting object's name.
 */
using UnityEngine;

namespace PlayHaven
{
    public class PlayHavenContentRequester : MonoBehaviour
    {
        public void PreFetch() { Debug.Log("playhaven prefetch: " + gameObject.name); }
        public void Request() { Debug.Log("playhaven request: " + gameObject.name); }
    }
}
