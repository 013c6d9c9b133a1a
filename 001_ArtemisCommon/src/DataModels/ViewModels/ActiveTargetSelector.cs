/*
 * Picks the active target or targets by index, defaulting to a single target at index 0 with an
 * empty multi-target list.
 */
namespace Artemis.Common.DataModels.ViewModels;

public class ActiveTargetSelector
{
    public enum Type
    {
        None = 0,
        SingleTarget = 1,
        MultipleTargets = 2
    }
    
    public Type SelectorType { get; set; } = Type.SingleTarget;
    public int SingleTargetIndex { get; set; } = 0;
    public List<int> MultiTargetIndices { get; set; } = new List<int>();
}
