/*
 * Project settings listing which target lifter positions can be selected: standing, kneeling and
 * prone are enabled by default, and custom positions four to eight are disabled.
 */
namespace RangeDevices.Common.ProjectSettings;

public class TargetLifterSettings
{
    /// <summary>
    /// A newly constructed settings object already holds these defaults, because this property
    /// starts with a fresh instance.
    /// </summary>
    public TargetLifterSelectablePositions SelectablePositions { get; set; } = new TargetLifterSelectablePositions();
}

public class TargetLifterSelectablePositions
{
    public bool Standing { get; set; } = true;
    public bool Kneeling { get; set; } = true;
    public bool Prone { get; set; } = true;
    public bool CustomPosition4 { get; set; } = false;
    public bool CustomPosition5 { get; set; } = false;
    public bool CustomPosition6 { get; set; } = false;
    public bool CustomPosition7 { get; set; } = false;
    public bool CustomPosition8 { get; set; } = false;
}
