/*
 * Declares an empty public class with no fields, properties or methods.
 */
namespace RangeConfigurator.Common.Constants.Configurator
{
    public class GroupNamings
    {
    }
}
