using System;

namespace ServiceInteractionLibraryInformation
{
    /// <summary>
    /// Marks a library or object name constant of a service interaction library as part of the
    /// library's definition file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CreateDefinitionFileAttribute : Attribute
    {
    }
}
