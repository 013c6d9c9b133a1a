/*
 * Target hiding modes numbered from one, so the default zero is unnamed.
 */
namespace Artemis.Common.ProjectSettings;

public enum TargetHidingKind
{
    Popup = 1,
    Rotate = 2
}
