using ResourceServer.Common.Attributes;
using System.ComponentModel;

namespace ResourceServer.Common.Models.Enums;

/// <summary>
/// The set of possible <see cref="ResourceServer.Common.Models.Resources.User"/> genders. 
/// </summary>
public enum Gender
{
    /// <summary>
    /// Each member has a fixed Guid and an i18n key. GetEnumFromDescription looks members up by
    /// that key.
    /// </summary>
    [Id("cc2809a1-f5b5-47aa-bf89-94de8b6331ae")]
    [Description("i18n.Generic.Gender.Male")]
    Male = 1,

    [Id("593df21b-1083-49d2-b649-825b49156af1")]
    [Description("i18n.Generic.Gender.Female")]
    Female = 2
}
