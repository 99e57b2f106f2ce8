/*
 * Text unit settings for message boxes, mirroring legacy UI Text options such as font, size,
 * alignment, overflow and best-fit size limits.
 */
using System;
using UnityEngine;

[Serializable]
public class MsgText : MsgUnitParent{
    public string content;
    public Font font;
    public int font_size = 30;
    public TextAnchor alignment;
    public int line_spacing = 1;
    public bool rich_text = true;
    public HorizontalWrapMode horizontal_overflow;
    public VerticalWrapMode vertical_overflow;
    public bool best_fit;
    public int min_size = 10;
    public int max_size = 40;
}
