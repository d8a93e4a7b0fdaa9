/*
 * Stand-in for the Orthello 2D framework's sprites (not Orthello's code): OTObject, OTSprite,
 * OTTextSprite, OTAnimatingSprite, and OT, the main object of a scene, which each frame advances
 * the tweens, hands a mouse press to the object under the pointer and reports rectangle overlaps.
 * There is no frame art: a play-once lasts 0.5 s divided by speed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OTObject : MonoBehaviour
{
    public delegate void ObjectDelegate(OTObject owner);

    public Vector2 size;
    public bool collidable;
    public ObjectDelegate onInput;
    public ObjectDelegate onCollision;
    public ObjectDelegate onEnter;
    public ObjectDelegate onExit;
    public OTObject collisionObject;

    public Vector2 position
    {
        get { return transform.position; }
        set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
    }

    public float rotation
    {
        get { return transform.localEulerAngles.z; }
        set { transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, value); }
    }

    // Turns the object's top towards the target.
    public void RotateTowards(OTObject target)
    {
        rotation = (float)(System.Math.Atan2(target.position.y - position.y, target.position.x - position.x) * 180 / System.Math.PI) + 90;
    }

    internal bool Contains(Vector2 point)
    {
        return System.Math.Abs(point.x - position.x) <= size.x / 2 && System.Math.Abs(point.y - position.y) <= size.y / 2;
    }

    internal bool Overlaps(OTObject other)
    {
        return System.Math.Abs(other.position.x - position.x) * 2 < size.x + other.size.x
            && System.Math.Abs(other.position.y - position.y) * 2 < size.y + other.size.y;
    }
}

public class OTSprite : OTObject
{
    public float alpha = 1;
    public Color tintColor = Color.white;
    /// <summary>
    /// alpha, tintColor and image are only held in this stub and nothing is drawn, unlike Orthello,
    /// whose sprites render their image with that tint and alpha.
    /// </summary>
    public Texture image;
}

public class OTTextSprite : OTSprite
{
    public string text = "";
}

public class OTAnimatingSprite : OTSprite
{
    public string animationFrameset = "";
    public float speed = 1;
    public ObjectDelegate onAnimationFinish;
    float playLeft;

    public void Play() { PlayOnce(); }
    public void PlayOnce() { playLeft = 0.5f / speed; }
    public void PlayOnce(string frameset) { animationFrameset = frameset; PlayOnce(); }
    /// <summary>
    /// A backward play-once is the same as PlayOnce in this stub: it only times the play and calls
    /// onAnimationFinish, while Orthello runs the frameset in reverse.
    /// </summary>
    public void PlayOnceBackward() { PlayOnce(); }
    public void PlayLoop() { playLeft = 0; }

    void Update()
    {
        if (playLeft <= 0) return;
        playLeft -= Time.deltaTime;
        if (playLeft <= 0 && onAnimationFinish != null) onAnimationFinish(this);
    }
}

public class OT : MonoBehaviour
{
    HashSet<(OTObject, OTObject)> touching = new HashSet<(OTObject, OTObject)>();

    void Update()
    {
        OTTween.Advance(Time.deltaTime);
        List<OTObject> objects = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<OTObject>()).ToList();
        if (Input.GetMouseButtonDown(0))
        {
            OTObject hit = objects.Where(o => o.onInput != null && o.Contains(Input.mousePosition)).OrderBy(o => o.size.x * o.size.y).FirstOrDefault();
            if (hit != null) hit.onInput(hit);
        }
        List<OTObject> bodies = objects.Where(o => o.collidable).ToList();
        HashSet<(OTObject, OTObject)> now = new HashSet<(OTObject, OTObject)>();
        for (int i = 0; i < bodies.Count; i++)
            for (int j = i + 1; j < bodies.Count; j++)
            {
                OTObject a = bodies[i], b = bodies[j];
                if (!a || !b || !a.Overlaps(b)) continue;
                now.Add((a, b));
                if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                Report(a, b, a.onEnter, a.onCollision);
                Report(b, a, b.onEnter, b.onCollision);
            }
        foreach ((OTObject a, OTObject b) in touching.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))))
        {
            Report(a, b, a.onExit);
            Report(b, a, b.onExit);
        }
        touching = now;
    }

    static void Report(OTObject self, OTObject other, params OTObject.ObjectDelegate[] handlers)
    {
        if (!self || !other) return;
        self.collisionObject = other;
        foreach (OTObject.ObjectDelegate handler in handlers) if (handler != null) handler(self);
    }
}
