using System.Collections.Generic;

/// <summary>
/// The game's input axes by name ("Horizontal", "Vertical", "Pitch"), set by the touch controls and
/// read by the vehicles.
/// </summary>
public static class CrossInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static void SetAxis(string name, float value)
    {
        axes[name] = value;
    }

    /// <summary>
    /// 0 for an axis never set.
    /// </summary>
    public static float GetAxis(string name)
    {
        float value;
        axes.TryGetValue(name, out value);
        return value;
    }
}
