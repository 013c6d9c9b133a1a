/*
 * Builds hub URIs for a cloud environment, taken from the injected settings unless the caller
 * passes an override. The parameterless GetHost chooses the scheme and host, the port overload
 * sets a port on that result, and GetFusionAuthUrl calls the port overload with the FusionAuth
 * port.
 */
using BrireVel.Common.ProjectSettings;
using System;
using Microsoft.Extensions.Options;

namespace BrireVel.Common
{
    public class SCloudUriRetriever
    {
        private const string Host = "rangehub.example";

        /// <summary>
        /// Value is read on every call, not cached here.
        /// </summary>
        private readonly IOptions<SCloudInteractionSettings> _cloudInteractionSettings;

        public SCloudUriRetriever(IOptions<SCloudInteractionSettings> cloudInteractionSettings)
        {
            _cloudInteractionSettings = cloudInteractionSettings;
        }

        public UriBuilder GetHost(int port, SCloudEnvironmentSettings? overrideEnvironment = null)
        {
            var defaultUriBuilder = GetHost(overrideEnvironment);
            defaultUriBuilder.Port = port;
            return defaultUriBuilder;
        }

        /// <summary>
        /// Localhost uses plain http, and an undefined enum value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public UriBuilder GetHost(SCloudEnvironmentSettings? overrideEnvironment = null)
        {
            var targetEnvironmentHost = overrideEnvironment ?? _cloudInteractionSettings.Value.SCloudEnvironmentSettings;

            var uriBuilder = targetEnvironmentHost switch {
                SCloudEnvironmentSettings.Alpha => new UriBuilder() { Scheme = Uri.UriSchemeHttps, Host = $"alpha.{Host}" },
                SCloudEnvironmentSettings.Stage => new UriBuilder() { Scheme = Uri.UriSchemeHttps, Host = $"stage.{Host}" },
                SCloudEnvironmentSettings.Prod => new UriBuilder() { Scheme = Uri.UriSchemeHttps, Host = Host },
                SCloudEnvironmentSettings.Localhost => new UriBuilder() {Scheme = Uri.UriSchemeHttp, Host = "localhost"},
                _ => throw new ArgumentOutOfRangeException(nameof(SCloudEnvironmentSettings))
            };

            return uriBuilder;
        }

        public string GetFusionAuthUrl()
        {
            UriBuilder uriBuilder = null;
            if(_cloudInteractionSettings.Value.SCloudEnvironmentSettings != SCloudEnvironmentSettings.Localhost)
            {
                uriBuilder = GetHost(FusionAuthConstants.Port);
            }
            else
            {
                uriBuilder = GetHost(FusionAuthConstants.Port, SCloudEnvironmentSettings.Alpha);
            }
            // ToString renders the full URI, including the non-default port and a trailing slash.
            return uriBuilder.ToString();
        }
    }
}
