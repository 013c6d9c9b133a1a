/*
 * Sends raised and cleared errors as MessagePack byte arrays through a named pipe client to a
 * receiver listening on the same pipe name. Start must run first; until then both forward methods
 * return without sending anything. The connection is made in the background. Each time Connected
 * fires, the shared handler's current errors are sent again so the receiver learns of errors
 * raised earlier.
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

public class NamedPipeErrorForwarder : IDisposable
{
    private MessagePackSerializerOptions? _options;
    private PipeClient<byte[]>? _client;

    private const string PipeName = "TelvedorErrorHandling";
    
    private bool _started;
    public void Start()
    {
        // A second Start returns at once, so the client and its handlers are created only once.
        if (_started) return;
        
        // The typeless contractless resolver serializes these classes without MessagePack
        // attributes and records concrete types for object-typed values such as
        // DescriptionObjects. The receiver uses the same options.
        _options = MessagePackSerializerOptions.Standard.WithResolver(TypelessContractlessStandardResolver.Instance);
        
        _started = true;
        _client = new PipeClient<byte[]>(PipeName);
        _client.MessageReceived += (o, args) => { Log.Debug("NamedPipeErrorForwarder " + args.Message); };
        _client.Disconnected += (o, args) =>
        {
            Log.Debug("NamedPipeErrorReceiver disconnected from server");
        };
        // Each current error's first raising is sent again in its own task, and failures are only
        // logged.
        _client.Connected += (o, args) =>
        {
            //Forward all existing errors for sync
            foreach (var error in BravorioErrorHandler.GetInstance().GetCurrentErrors())
                Task.Run(async () =>
                {
                    try
                    {
                        await ForwardRaisedError(error.FirstError);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, "Failed to forward Raised Error");
                    }
                });
            Log.Debug("NamedPipeErrorReceiver connected to server");
        };
        _client.ExceptionOccurred += (o, args) => { Log.Warning(args.Exception, "Exception in NamedPipeErrorReceiver"); };
        // ConnectAsync runs detached, so Start returns at once and Connected fires later.
        Task.Run(() => _client.ConnectAsync());
    }


    public async Task ForwardRaisedError(BravorioRaisedError bravorioRaisedError)
    {
        // Before Start, _client is null and nothing is sent.
        if (_client == null) return;

        var message = new TelvedorErrorForwarderMessage
        {
            MessageType = MessageType.TelvedorWarningAdd,
            BravorioRaisedError = bravorioRaisedError
        };
        var serialized = MessagePackSerializer.Serialize(message,_options);

        Log.Debug($"Forwarding error {bravorioRaisedError.BravorioErrorCode} for raising");
        await _client.WriteAsync(serialized);
    }

    public async Task ForwardClearError(BravorioErrorCode bravorioErrorCode)
    {
        if (_client == null) return;

        var message = new TelvedorErrorForwarderMessage
        {
            MessageType = MessageType.TelvedorWarningRemove,
            BravorioErrorCode = bravorioErrorCode
        };
        var serialized = MessagePackSerializer.Serialize(message,_options);
        
        Log.Debug($"Forwarding error {bravorioErrorCode} for clearing: {message}");
        await _client.WriteAsync(serialized);
    }

    #region IDisposable

    public void Dispose()
    {
        // DisposeAsync is started but not awaited.
        _client?.DisposeAsync();
    }

    #endregion
}
