/*
 * Contract for checking network readiness and awaiting a valid IP address.
 */
using System.Net;
using System.Threading.Tasks;

namespace Telvedor.Common.Interfaces;

public interface IIPNetworkInterface
{
    bool NetworkReady();

    bool IgnoreValidity { set; }

    Task<IPAddress> WaitForValidIpAddress();
}
