/*
 * Conflict-handling choices for imports, with Undefined as the zero default value.
 */
namespace ResourceServer.Common.Models.Enums;

public enum ImportResourceConflictsResolver
{
    Undefined = 0,

    Replace = 1,

    Skip = 2
}
