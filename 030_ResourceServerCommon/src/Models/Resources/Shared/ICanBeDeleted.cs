/*
 * Contract exposing a settable flag that reports whether an item may be deleted.
 */
namespace ResourceServer.Common.Models.Resources.Shared;

public interface ICanBeDeleted
{
    bool CanBeDeleted { get; set; }
}
