using System;

namespace Telvedor.Common;

/// <summary>
/// Enum that determines the network protocol to be used for services and APIs.
/// Current protocols implemented:
/// <list type="number">
///     <item>
///         <term>0</term>
///         <description>HTTP, unsecured</description>
///     </item>
///     <item>
///         <term>1</term>
///         <description>HTTPS, secured</description>
///     </item>
/// </list>
/// </summary>
public enum Protocol
{
    /// <summary>
    /// The underlying values are HTTP = 0 and HTTPS = 1, so reordering these members changes any
    /// stored or sent numeric value.
    /// </summary>
    HTTP,
    HTTPS
}
