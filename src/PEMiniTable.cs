/*
 * Shows one theme preview: it copies a theme's colors onto the preview images and joins a toggle
 * group, starting selected if its index is the saved theme.
 */
using UnityEngine;
using UnityEngine.UI;

public class PEMiniTable : MonoBehaviour {
public PETheme theme;
public Image board;
public Image circle1,
             circle2,
             shadow,
             border,
             stripes,
             inneredge;
public int idx;

public void SetTheme(PETheme t, ToggleGroup group, int idx) {
    this.idx = idx;
    board.color        = t.board;
    circle1.color      = t.circle_1;
    circle2.color      = t.circle_2;
    shadow.color       = t.innerShadow;
    border.color       = t.border;
    stripes.color      = t.borderStripes;
    inneredge.color    = t.borderInnerEdge;
    var toggle         = GetComponent<Toggle>();
    toggle.group       = group;
    // Compares with the saved theme index, so only the preview matching settings starts switched
    // on.
    toggle.isOn        = idx == PEGameSettings.instance.theme;
}
}
