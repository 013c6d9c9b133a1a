using System;

namespace Telvedor.Common.CustomAttributes;

/// <summary>
/// CustomAttribute that allows guest user to log in via NetVis even though there is guest user access by default.
/// All existing public methods tagged with this attribute in telvedorLib allow guest user login.
/// 
/// IMPORTANT: This Method is not allowed for ACL group level membership!
/// 
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class AllowGuestUserAttribute : Attribute
{
    /// <summary>
    /// Constructor
    /// </summary>
    public AllowGuestUserAttribute()
    {
    }
}
