/*
 * Registers localisation in dependency injection. One shared Localisation instance serves
 * ILocalisation, and the setup callback fills its database connection options.
 */
using Localisation.Interface;
using Localisation.Options;
using System;
using Microsoft.Extensions.DependencyInjection;


namespace Localisation
{
    public static class LocalisationExtension
    {
        public static IServiceCollection AddLocalization(this IServiceCollection services, Action<LocalisationDbOptions> setup)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }
            services.AddSingleton<ILocalisation, Localisation>();
            services.Configure(setup);
            return services;
        }
    }
}
