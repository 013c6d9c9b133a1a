/*
 * Configures TLS with a client certificate on the MQTT client. The certificate comes from the
 * injected provider, and the connect and disconnect hooks do nothing.
 */
using System;
using System.Security.Authentication;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Extensions.ManagedClient;
using Serilog;
using NorroZa.Mqtt.Common.Interfaces;

namespace NorroZa.Mqtt.Common.Decorators;

public class TlsMqttDecorator : IInfrastructureRangesNorroZaClientMqttDecorator
{
    private readonly MQTTnet.Certificates.ICertificateProvider _certificateProvider;

    public TlsMqttDecorator(MQTTnet.Certificates.ICertificateProvider certificateProvider)
    {
        _certificateProvider = certificateProvider;
    }

    /// <summary>
    /// Any failure from the certificate provider or the TLS setup is logged as a warning and then
    /// rethrown. Client configuration therefore stops instead of going on without TLS.
    /// </summary>
    public void ConfigureMqttClientOptions(MqttClientOptionsBuilder mqttClientOptionsBuilder)
    {
        try
        {
            var certificate = _certificateProvider.GetCertificate();
            // Allows only TLS 1.2 and rejects untrusted server certificates. Chain and revocation
            // errors are not ignored, so the server certificate must fully validate.
            mqttClientOptionsBuilder.WithTlsOptions(tls => tls
                .WithAllowUntrustedCertificates(false)
                .UseTls(true)
                .WithSslProtocols(SslProtocols.Tls12)
                .WithClientCertificates(new[] { certificate })
                .WithIgnoreCertificateChainErrors(false)
                .WithIgnoreCertificateRevocationErrors(false));
        }
        catch (Exception e)
        {
            Log.Warning(e, "Certificate File evaluation failed");
            throw;
        }
    }

    public Task OnConnected(IManagedMqttClient managedMqttClient)
    {
        return Task.CompletedTask;
    }

    public Task OnDisconnected(IManagedMqttClient managedMqttClient)
    {
        return Task.CompletedTask;
    }
}
