/*
 * Drives the multiplier labels shown beside the pockets. Restart hides pocket lines and builds one
 * label per pocket. Action either reveals the labels in place (first shot) or rotates the pocket
 * order by one and slides each label to its new pocket; in both paths the last pocket's tween
 * completion calls AppearLine, which renumbers pockets by list position, shows their lines and
 * calls the caller back 0.2 s later. A label's multiplier comes from its pocket's position in the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class PEPocketLabels : MonoBehaviour {
public List<Transform> pockets;
public GameObject labelPrefab;
List<GameObject> _labels;

void Awake() {
    _labels = new List<GameObject>();
    Restart();
}

public void Restart() {
    // Lines are hidden before labels are rebuilt so no stale highlight stays from the previous
    // order.
    CleanPocketLine();
    ClearLabels();
    CreateLabels();
}

void ClearLabels() {
    for (var i = 0; i < _labels.Count; i++) {
        Destroy(_labels[i]);
    }
    _labels.Clear();
}

void CreateLabels() {
    for(var i = 0; i < pockets.Count; i++) {
        _labels.Add(Instantiate(labelPrefab, pockets[i].position, Quaternion.identity, transform));
    }
}

void CleanPocketLine() {
    foreach(var pocket in pockets) {
        pocket.GetComponent<PEPocket>().show = false;
    }
}

/// <summary>
/// shotCount of 0 or 1 reveals labels where they are; higher counts advance the pocket order first.
/// </summary>
public void Action(int shotCount, Action callback = null) {
    PESoundManager.instance.Play("switch_0", 1);
    if(shotCount <= 1) {
        Appear(callback);
    } else {
        Next(callback);
    }
}

void Appear(Action callback) {
    Action cb = () => { AppearLine(callback); };
    for (var i = 0; i < pockets.Count; ++i) {
        // Each label animates its first child, which holds the Text component.
        var label = _labels[i].transform.GetChild(0).gameObject;
        // Only the last label's tween gets the callback, so AppearLine runs once.
        LabelAppear(label, pockets[i], i == pockets.Count - 1 ? cb : null);
    }
}

void Next(Action callback) {
    // Reindex pockets
    var last = pockets[0];
    // Rotates left by one: [A,B,C,D,E,F] becomes [B,C,D,E,F,A]. The label list is not rotated, so
    // label 0 slides to B and every label shifts one pocket.
    pockets.RemoveAt(0);
    pockets.Add(last);

    Action cb = () => { AppearLine(callback); };
    for (var i = 0; i < pockets.Count; ++i) {
        var p = pockets[i].GetComponent<PEPocket>();
        p.show = false;
        var move = i == pockets.Count - 1;
        MoveLabelTo(_labels[i], p.transform.position, move ? cb : null);
    }
}

public void AppearLine(Action callback) {
    for (var i = 0; i < pockets.Count; ++i) {
        var p = pockets[i].GetComponent<PEPocket>();
        // Indices follow the new list order, so after a rotation different pockets become 4 and 5
        // and get lines.
        p.index = i;
        p.show = true;
    }
    LeanTween.delayedCall(0.2f, callback);
}

void Swap<T>(int a, int b, List<T> list, Action<T, T> beforeSwap = null) {
    var temp = list[a];
    if(beforeSwap != null) {
        beforeSwap.Invoke(temp, list[b]);
    }
    list[a] = list[b];
    list[b] = temp;
}

Transform NextPocket(int idx) {
    return pockets[NextIndex(idx)];
}

int NextIndex(int idx) {
    var max = pockets.Count - 1;
    // Clamps to the valid range before wrapping: with 6 pockets, 5 gives 0 and 9 is clamped to 5,
    // also giving 0.
    idx = Mathf.Min(max, Mathf.Max(0, idx));
    return idx == max ? 0 : idx+1;
}

LTDescr MoveLabelTo(GameObject label, Vector3 vector, Action callback) {
    var tween = LeanTween.move(label, vector, 1f);
    tween.setEaseInOutCubic();
    if (callback != null) {
        tween.setOnComplete(callback);
    }
    return tween;
}

void LabelAppear(GameObject label, Transform pocket, Action callback) {
    var endPoint = AppearOffset(label.transform.position, 5f);
    var score = ScoreForPocket(pocket);
    // Ping-pongs once: the label moves out for one second and back for one second.
    MoveLabelTo(label, endPoint, callback).setLoopPingPong(1);
    // The text changes at the one-second turning point, when the alpha ping-pong below has faded
    // it fully out, so the new value appears as it fades back in.
    LeanTween.delayedCall(1, delegate() {
        label.GetComponent<Text>().text = score;
    });
    LeanTween.textAlpha(label.transform as RectTransform, 0, 1).setLoopPingPong(1).setEaseInOutCubic();
}

Vector3 AppearOffset(Vector3 start, float length) {
    // Subtracting pi/2 and taking (-sin, cos) gives (cos, sin) of the original angle, so the
    // offset points straight away from the origin by length units.
    var angle = Mathf.Atan2(start.y, start.x) - Mathf.PI / 2;
    return start + length * new Vector3(-Mathf.Sin(angle), Mathf.Cos(angle));
}

public string ScoreForPocket(Transform pocket) {
    return "x" + ScoreForPocketInt(pocket);
}

public int ScoreForPocketInt(Transform pocket) {
    int idx = pockets.FindIndex(a => a == pocket);
    // Position 0 gives 1, 1 gives 2, 5 gives 10; a pocket not in the list has index -1, which also
    // gives 1.
    return Mathf.Max(idx * 2, 1);
}
}
