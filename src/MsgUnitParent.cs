/*
 * Shared fields for message box units: target object, area, background sprite and color, and
 * default flags.
 */
using UnityEngine;

public class MsgUnitParent{
    public GameObject obj;
    public Rect rect;
    public Sprite bg;
    public bool use_default = true, use_image_source = true;
    public Color bg_color = new Color(1f, 1f, 1f, 1f);
}
