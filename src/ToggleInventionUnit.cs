/// <summary>
/// Declares an empty component type that adds nothing to MyMonoBehaviour.
/// </summary>
public class ToggleInventionUnit : MyMonoBehaviour {}
