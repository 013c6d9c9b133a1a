using Microsoft.Extensions.DependencyInjection;
using RangeOperations.Client.Signing;

namespace RangeOperations.Client
{
    // disable warning for missing XML comment on public type
    #pragma warning disable CS1591
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// 	Extension method for IServiceCollection. Registers the RangeOperationsClient and its dependencies.
        /// </summary>
        public static IServiceCollection AddRangeOperationsClient(this IServiceCollection serviceCollection)
        {
            // Adds the HTTP client factory services. Repeated calls to AddHttpClient add no
            // duplicate registrations.
            AddRangeOperationsClientCoreDependencies(serviceCollection);
            
            // Singletons give one instance per container, shared by all scopes, so neither client
            // may depend on scoped services.
            serviceCollection.AddSingleton<IRangeOperationsClient, RangeOperationsClient>();
            serviceCollection.AddSingleton<IExerciseResultSigningClient, ExerciseResultSigningClient>();
            return serviceCollection;
        }

        private static IServiceCollection AddRangeOperationsClientCoreDependencies(this IServiceCollection serviceCollection)
        {
            serviceCollection.AddHttpClient();
            return serviceCollection;
        }
    }
}
