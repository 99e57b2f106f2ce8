// Stands in for the Camera Filter Pack image-effect components (global namespace) that src turns on and off and
// whose effect fields it sets. Plain stand-in: the fields only keep their values; nothing is drawn.
using UnityEngine;

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_AAA_SuperComputer : MonoBehaviour
{
    public float Shape;
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_TV_Chromatical : MonoBehaviour
{
    public float Fade;
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_AAA_SuperHexagon : MonoBehaviour
{
    public float _AlphaHexa;
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_FX_Screens : MonoBehaviour
{
    public float Tiles;
    public float PosX;
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_Colors_Adjust_PreFilters : MonoBehaviour
{
    public float FadeFX;
}

/// <summary>Stand-in image effect (only enabled is used).</summary>
public class CameraFilterPack_Real_VHS : MonoBehaviour
{
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_Drawing_Paper3 : MonoBehaviour
{
    public float Fade_With_Original;
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_FX_Glitch1 : MonoBehaviour
{
    public float Glitch;
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_FX_Glitch3 : MonoBehaviour
{
    public float _Glitch;
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_TV_WideScreenHorizontal : MonoBehaviour
{
    public float Size;
    public float Smooth;
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_FX_Spot : MonoBehaviour
{
    public float Radius;
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_NightVision_4 : MonoBehaviour
{
    public float FadeFX;
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_TV_ARCADE_2 : MonoBehaviour
{
    public float Fade;
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_FX_EarthQuake : MonoBehaviour
{
    public float Speed;
    public float X;
    public float Y;
}

/// <summary>Stand-in image effect; only its fields are kept.</summary>
public class CameraFilterPack_TV_Tiles : MonoBehaviour
{
    public float Fade;
}
