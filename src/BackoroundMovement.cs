/*
 * Starts two endlessly looping linear tweens that move the floor sprites to the same position,
 * floor[0] over 4 seconds and floor[1] over 8.
 */
using UnityEngine;

public class BackoroundMovement : MonoBehaviour
{
    public OTSprite[] floor;
    private int time;

    // Use this for initialization
    void Start()
    {
        OTTween tween = new OTTween(floor[0], 4f, OTEasing.Linear).Tween("position", new Vector2(-1985f, -259.69f));
        tween.playLoop = true;
        tween = new OTTween(floor[1], 8f, OTEasing.Linear).Tween("position", new Vector2(-1985f, -259.69f));
        tween.playLoop = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Finish(OTTween tween)
    {
        Debug.Log("Zavrsen!");
    }
}
