using System;

namespace RangeConfigurator.Common.Exceptions.Service;

/// <summary>
/// Thrown when a service name has no known naming convention.
/// </summary>
public class ServiceNotFoundException : Exception
{
    public ServiceNotFoundException(string message) : base(message)
    {
    }
}
