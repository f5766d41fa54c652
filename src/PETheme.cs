/*
 * Serializable plain data holding the colours of one table theme.
 */
using System;
using UnityEngine;

[Serializable]
public class PETheme
{
    public Color board;
    public Color circle_1;
    public Color circle_2;
    public Color innerShadow;
    public Color border;
    public Color borderStripes;
    public Color borderInnerEdge;
}
