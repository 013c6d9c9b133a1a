/*
 * Exception types used by the network and resolver code. The four No...DefinedException types
 * carry a fixed message that names the resolver interface to register at startup.
 * MacAddressResolverException carries no message, and SimpleMacAddressResolver throws it when no
 * MAC address can be obtained.
 */
namespace Telvedor.Common.Exceptions;

public class MacAddressResolverException : Exception
{
    public MacAddressResolverException()
    {
    }
}

public class NoGroupsResolverDefinedException : Exception
{
    /// <summary>
    /// Only parameterless constructors exist, so callers cannot add an inner exception or custom
    /// text.
    /// </summary>
    public NoGroupsResolverDefinedException() : base("No GroupsResolver defined -> add a " +
                                                     "IGroupsResolver in Programm/Startup")
    {
    }
}

public class NoHostnameResolverDefinedException : Exception
{
    public NoHostnameResolverDefinedException() : base("No HostnameResolver defined -> add a " +
                                                       "IHostnameResolver in Programm/Startup")
    {
    }
}

public class NoMacAddressResolverDefinedException : Exception
{
    public NoMacAddressResolverDefinedException() : base("No MacAddressResolver defined -> add a " +
                                                         "IMacAddressResolver in Programm/Startup")
    {
    }
}

public class NoServiceInformationResolverDefinedException : Exception
{
    public NoServiceInformationResolverDefinedException() :
        base("No ServiceInformationResolver defined -> add a " +
             "IServiceNameResolver in Programm/Startup")
    {
    }
}
