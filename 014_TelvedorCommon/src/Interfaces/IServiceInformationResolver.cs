/*
 * Contract for obtaining a ServiceInformation object through one parameterless call.
 */
namespace Telvedor.Common.Interfaces;

public interface IServiceInformationResolver
{
    ServiceInformation GetServiceInformation();
}
