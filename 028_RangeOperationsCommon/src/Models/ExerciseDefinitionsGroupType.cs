/*
 * Group names: a plain default and an i18n key for resume.
 */
namespace RangeOperations.Common.Models;

public static class ExerciseDefinitionsGroupType
{
    public const string Default = "Default";
    public const string Resume = "i18n.Generic.Resume";
}
