using System.Collections.Generic;

namespace Telvedor.Common.Interfaces;

/// <summary>
/// Gives the group names used for access decisions in the current session.
/// </summary>
public interface IGroupsResolver
{
    /// <summary>
    /// Gets the user groups the user is member of. This list is used for the current session only.
    /// </summary>
    List<string> GetGroups();
}
