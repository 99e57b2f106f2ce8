using System;
using UnityEngine;

/* [Serializable] Make it appear in the inspector */
[Serializable]
public class MsgFrame : MsgUnitParent{}
