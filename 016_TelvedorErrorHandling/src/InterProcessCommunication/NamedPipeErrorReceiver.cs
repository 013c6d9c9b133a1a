/*
 * Hosts the named pipe server that forwarders connect to. It decodes each MessagePack message and
 * replays it on the shared handler: Add messages call RaiseError and Remove messages call
 * ClearError. Because replay goes through those methods, received errors are logged, counted and
 * announced through CurrentErrorsChanged in this process just like local ones. Start returns
 * before the server is listening.
 */
using System;
using System.Threading.Tasks;
using H.Pipes;
using H.Pipes.Args;
using MessagePack;
using MessagePack.Resolvers;
using Telvedor.ErrorHandling.InterProcessCommunication.Messages;
using Serilog;

namespace Telvedor.ErrorHandling.InterProcessCommunication;

public class NamedPipeErrorReceiver : IDisposable
{
    private MessagePackSerializerOptions? _options;
    private const string PipeName = "TelvedorErrorHandling";
    
    private PipeServer<byte[]>? _server;
    private bool _started;
    
    public void Start()
    {
        // A second Start returns at once, so the server is created only once.
        if (_started) return;
        
        // Must match the forwarder's options, since the payload carries type information written
        // by the typeless resolver.
        _options = MessagePackSerializerOptions.Standard.WithResolver(TypelessContractlessStandardResolver.Instance);
        
        _started = true;
        _server = new PipeServer<byte[]>(PipeName);
        _server.ClientConnected += (o, args) => { Log.Debug("NamedPipeErrorForwarder " + args.Connection.PipeName + " is now connected!"); };
        _server.ClientDisconnected += (o, args) => { Log.Debug("NamedPipeErrorForwarder " + args.Connection.PipeName + " disconnected");};
        _server.MessageReceived += (sender, args) => { MessageHandler(args.Message); };
        _server.ExceptionOccurred += (sender, args) => { Log.Warning(args.Exception, "Exception in NamedPipeErrorReceiver"); };
        Log.Debug("NamedPipeErrorReceiver starting...");
        Task.Run(() => _server.StartAsync());
    }

    private void MessageHandler(byte[] telvedorErrorForwarderMessageSerialized)
    {
        Log.Debug("NamedPipeErrorReceiver received message");
        try
        {
            // A malformed payload, an Add message without BravorioRaisedError, a Remove message
            // without BravorioErrorCode or an unknown type all throw inside this try. The catch
            // logs a warning and drops the message.
            var telvedorErrorForwarderMessage = MessagePackSerializer.Deserialize<TelvedorErrorForwarderMessage>(telvedorErrorForwarderMessageSerialized, _options);

            switch (telvedorErrorForwarderMessage.MessageType)
            {
                case MessageType.TelvedorWarningAdd:
                    Log.Debug($"Received error {telvedorErrorForwarderMessage.BravorioRaisedError.BravorioErrorCode} for raising");
                    // Uses the default logDebugWhenAlreadyRaised. A resync of an error already
                    // current here therefore only adds to its count and logs at Debug level.
                    BravorioErrorHandler.GetInstance().RaiseError(telvedorErrorForwarderMessage.BravorioRaisedError);
                    break;
                case MessageType.TelvedorWarningRemove:
                    Log.Debug($"Received error {telvedorErrorForwarderMessage.BravorioErrorCode.Id} for clearing");
                    BravorioErrorHandler.GetInstance().ClearError(telvedorErrorForwarderMessage.BravorioErrorCode);
                    break;
                default:
                    Log.Warning("Invalid message type received");
                    // Thrown into the surrounding catch, so an unknown type ends as a logged
                    // warning and not as a crash.
                    throw new ArgumentOutOfRangeException();
            }
        }
        catch (Exception e)
        {
            Log.Warning(e, "Failed to deserialize update client ipc message");
        }
    }

    #region IDisposable

    public void Dispose()
    {
        // DisposeAsync is started but not awaited.
        _server?.DisposeAsync();
    }

    #endregion
}
