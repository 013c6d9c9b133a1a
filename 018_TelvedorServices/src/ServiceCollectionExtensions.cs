/*
 * Registers the translation types with dependency injection in three ways: a singleton service
 * resolved by the container, a transient factory for per-language services, or a singleton service
 * fixed to English.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Telvedor.Services.LanguagesAndTranslation;
using System;

namespace Telvedor.Services
{
    public static class ServiceCollectionExtensions
    {
        public static void AddTranslationService(this IServiceCollection serviceCollection)
        {
            serviceCollection.AddSingleton<LanguagesRepository>();
            serviceCollection.AddSingleton<ITranslationService, SimpleTranslationService>();
        }

        /// <summary>
        /// Registers only the factory; the LanguagesRepository it needs must be registered
        /// separately, e.g. by AddTranslationService or AddSimpleTranslationService.
        /// </summary>
        public static void AddTranslationServiceFactory(this IServiceCollection serviceCollection)
        {
            serviceCollection.AddTransient<ITranslationServiceFactory, SimpleTranslationServiceFactory>();
        }

        public static IServiceCollection AddSimpleTranslationService(this IServiceCollection serviceCollection)
        {
            // TryAddSingleton leaves an existing repository registration in place, so calling this
            // after AddTranslationService does not add a second one.
            serviceCollection.TryAddSingleton<LanguagesRepository>();
            serviceCollection.AddSingleton<ITranslationService>(provider => new SimpleTranslationService(provider.GetRequiredService<LanguagesRepository>(), new SimpleTranslationServiceFactory.LanguageIdentifierProvider()
            {
                RangeLanguageIdentifier = "en"
            }));
            return serviceCollection;
        }
    }
}
