/*
 * Inspector settings for a message box: background area and tint plus frame, image, text and
 * button unit arrays, one of each by default.
 */
using System;
using UnityEngine;

[Serializable]
public class MsgBoxCtrlValues {
    public Rect BGRect;
    public Color BGColor = new Color(0f, 0f, 0f, 0.4f);
    public MsgFrame[] FrameValueArr = new MsgFrame[1];
    public MsgImage[] ImageValuesArr = new MsgImage[1];
    public MsgText[] TextValueArr = new MsgText[1];
    public MsgBtn[] BtnValueArr = new MsgBtn[1];
}
