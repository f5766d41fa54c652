/*
 * Detects balls entering a table pocket and shows a colored line for the pocket. A non-trigger
 * collider tagged Ball is removed on entry; the pottedBall event is raised first, with a bounce
 * effect and sound, only when someone subscribes. The show property fades the line in or out, but
 * only pockets with index 4 or 5 get a visible line, colored by the blind colors.
 */
using System;
using UnityEngine;
[RequireComponent(typeof(CircleCollider2D))]
public class PEPocket : MonoBehaviour {
public event Action<PEPocket, PEBall> pottedBall;
public GameObject line;
public Color bigBlind;
public Color smallBlind;
[HideInInspector]
public int index;
private bool _show;
public bool show {
    get {
        return _show;
    }
    set {
        // Repeated assignments of the same value start no new fade.
        if (_show==value) {
            return;
        }
        _show = value;
        if (value) {
            Appear();
        } else {
            Disappear();
        }
    }
}

private CircleCollider2D _collider;

void Awake() {
    _collider = GetComponent<CircleCollider2D>();
}

void OnTriggerEnter2D(Collider2D collision) {
    if (collision.tag != "Ball") {
        return;
    }
    // A ball whose own collider is a trigger is skipped, so only solid balls count as potted.
    if (collision.GetComponent<CircleCollider2D>().isTrigger) {
        return;
    }

    if(pottedBall!=null) {
        Potted();
        pottedBall(this, collision.GetComponent<PEBall>());
    }
    // The ball is removed whether or not anyone listens to the event.
    collision.GetComponent<PEBall>().Remove();
}

public void Disappear(bool animate=true) {
    if(animate) {
        LeanTween.alpha(line, 0, 0.2f);
    } else {
        line.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
    }
}

public void Appear() {
    // Only indices 5 and 4 have colors; any other pocket keeps its line hidden.
    if (index != 5 && index != 4) {
        return;
    }
    var c = ColorForIndex(index);
    // The blind colors have zero alpha, so the line starts invisible before fading to full alpha
    // over 0.2 s.
    line.GetComponent<SpriteRenderer>().color = c;
    LeanTween.cancel(line);
    LeanTween.alpha(line, 1, 0.2f);
}

Color ColorForIndex(int idx) {
    Color c = Color.clear;
    switch (idx) {
        case 5: c = bigBlind; break;
        case 4: c = smallBlind; break;
        default: break;
    }
    return c;
}

/// <summary>
/// Alpha is forced to 0 so Appear can fade in from nothing; a line already shown keeps its current
/// alpha and takes only the new hue.
/// </summary>
public void SetColors(Color c1, Color c2) {
    bigBlind   = c1;
    bigBlind.a = 0;
    smallBlind = c2;
    smallBlind.a = 0;
    if (_show) {
        var renderer = line.GetComponent<SpriteRenderer>();
        var c        = ColorForIndex(index);
        c.a = renderer.color.a;
        renderer.color = c;
    }
}

void Potted() {
    var scale = line.transform.localScale;
    // Shrinks the line to 70% and springs it back to its original size over one second with an
    // elastic ease.
    line.transform.localScale = scale * 0.7f;
    LeanTween.scale(line, scale, 1f).setEaseOutElastic();
    PESoundManager.instance.Play("pocket_2", 1);
}
}
