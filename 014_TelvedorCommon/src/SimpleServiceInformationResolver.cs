using Telvedor.Common.Interfaces;

namespace Telvedor.Common;

/// <summary>
/// Returns the service information it was created with.
/// </summary>
public class SimpleServiceInformationResolver : IServiceInformationResolver
{
    private readonly ServiceInformation _serviceInformation;

    public SimpleServiceInformationResolver(ServiceInformation serviceInformation)
    {
        _serviceInformation = serviceInformation;
    }

    public ServiceInformation GetServiceInformation()
    {
        return _serviceInformation;
    }
}
