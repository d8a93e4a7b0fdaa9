/*
 * Loops the run frameset and, two seconds later, plays the named animation once. Its finish
 * handler restores the run loop and schedules the next one, so the cycle repeats indefinitely.
 */
using UnityEngine;
using System.Collections;

public class AnimMenuControl : MonoBehaviour
{
    public OTAnimatingSprite animation;
    public string animationsName;

    // Use this for initialization
    void Start()
    {
        animation.animationFrameset = "run";
        StartCoroutine(playNeed());
        animation.PlayLoop();
    }

    IEnumerator playNeed()
    {
        yield return new WaitForSeconds(2.0f);
        animation.onAnimationFinish = new OTObject.ObjectDelegate(AnimFinish);
        animation.PlayOnce(animationsName);
    }

    void AnimFinish(OTObject obj)
    {
        animation.animationFrameset = "run";
        animation.PlayLoop();
        StartCoroutine(playNeed());
    }
}
