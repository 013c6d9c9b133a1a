/*
 * Keeps this process's record of error codes in two maps keyed by error code Id: errors currently
 * raised, and every code ever raised. Both maps hold the same BravorioError objects, so a count
 * updated through one shows in the other. RaiseError adds a code or counts another occurrence, and
 * ClearError removes it from the current map only. Both log and send CurrentErrorsChanged a fresh
 * snapshot when the current set changes. After the forwarder is activated, each raise and clear is
 * also sent over a named pipe without waiting, and a receiver replays such messages into the
 * shared instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telvedor.ErrorHandling.InterProcessCommunication;
using Serilog;

namespace Telvedor.ErrorHandling;

public class BravorioErrorHandler
{
    #region Attributes

    /// <summary>
    /// Errors raised and not yet cleared. ErrorIsCurrentlyRaised, GetCurrentErrors and the change
    /// event read from here.
    /// </summary>
    private readonly ConcurrentDictionary<int, BravorioError> _currentErrorList = new();
    /// <summary>
    /// Nothing here removes entries, so cleared codes stay. A later raise of the same Id reuses
    /// that entry and keeps its occurrence count, without restarting it at 1 or adding to it.
    /// </summary>
    private readonly ConcurrentDictionary<int, BravorioError> _allErrors = new();

    private readonly NamedPipeErrorForwarder _forwarderNamedPipe = new();
    private readonly NamedPipeErrorReceiver _receiverNamedPipe = new();

    /// <summary>
    /// Only ActivateInterProcessCommunicationForwarder sets this, after the pipe client has
    /// started. Every forward checks it.
    /// </summary>
    private bool _useIpcForwarder;
    #endregion

    #region Events

    public event EventHandler<List<BravorioError>>? CurrentErrorsChanged;
    public event EventHandler<BravorioApplicationError>? ApplicationErrorFired;
    public event EventHandler? DeleteApplicationErrorsRequested;

    #endregion

    #region Singleton

    private BravorioErrorHandler()
    {
    }

    /// <summary>
    /// A Lazy in its default mode creates the shared instance once, even when the first calls run
    /// at the same time.
    /// </summary>
    private static readonly Lazy<BravorioErrorHandler> Instance = new(() => new BravorioErrorHandler());

    public static BravorioErrorHandler GetInstance()
    {
        return Instance.Value;
    }

    /// <summary>
    /// Gives an independent handler with its own maps and pipe objects. The forwarder's resync on
    /// connect and the receiver always use GetInstance, not a handler made here.
    /// </summary>
    public static BravorioErrorHandler GetSeparateInstance()
    {
        return new BravorioErrorHandler();
    }

    #endregion

    public bool ErrorIsCurrentlyRaised(BravorioErrorCode bravorioErrorCode)
    {
        return _currentErrorList.ContainsKey(bravorioErrorCode.Id);
    }

    /// <summary>
    /// Returns a new list on each call, so callers can keep or change it without touching the
    /// handler.
    /// </summary>
    public List<BravorioError> GetCurrentErrors()
    {
        return _currentErrorList.Values.ToList();
    }

    public List<BravorioError> GetAllErrors()
    {
        return _allErrors.Values.ToList();
    }

    public void RequestDeleteApplicationErrors()
    {
        DeleteApplicationErrorsRequested?.Invoke(this, EventArgs.Empty);
    }

    #region Public Methods

    public void RaiseError(BravorioRaisedError bravorioRaisedError, bool logDebugWhenAlreadyRaised = true)
    {
        // customDescriptionInfo is spliced into the message template, while exceptionInfo is
        // passed as the last value. Each starts with a newline, and an absent exception or empty
        // description adds nothing.
        var exceptionInfo = bravorioRaisedError.Exception != null
            ? Environment.NewLine + " Exception = " + bravorioRaisedError.Exception
            : string.Empty;
        var customDescriptionInfo = !string.IsNullOrEmpty(bravorioRaisedError.CustomDescription)
            ? Environment.NewLine + " Description = " + bravorioRaisedError.CustomDescription
            : string.Empty;
        // Serilog binds values to template holes by position: Id, description, then
        // DescriptionObjects for the holes in CustomDescription, then exceptionInfo. For example,
        // "Axis {Axis}" with DescriptionObjects [3] gives Id, description, 3, exceptionInfo. The
        // number of objects must match the holes for exceptionInfo to reach {ErrorException}.
        var logParams = new List<object?>()
        {
            bravorioRaisedError.BravorioErrorCode.Id,
            bravorioRaisedError.BravorioErrorCode.ErrorDescription
        };
        if (bravorioRaisedError.DescriptionObjects != null) logParams.AddRange(bravorioRaisedError.DescriptionObjects);
        logParams.Add(exceptionInfo);

        // The first raise since the last clear takes this branch; repeats go to the else branch
        // and are only counted.
        if (!_currentErrorList.TryGetValue(bravorioRaisedError.BravorioErrorCode.Id, out var currentError))
        {
            if (!_allErrors.TryGetValue(bravorioRaisedError.BravorioErrorCode.Id, out var globalError))
            {
                globalError = new BravorioError
                {
                    BravorioErrorCode = bravorioRaisedError.BravorioErrorCode,
                    Occurencies = 1
                };
                // TryAdd fails only if another thread added the same Id since the lookup. In that
                // case the call logs a warning and returns without raising anything.
                if (!_allErrors.TryAdd(globalError.BravorioErrorCode.Id, globalError))
                {
                    Log.Warning("Failed to add bravorio error code {ErrorCode}", globalError.BravorioErrorCode.Id);
                    return;
                }
            }

            try
            {
                // The JSON itself is discarded; only a throw matters. An exception that makes the
                // serializer throw is replaced by a plain Exception whose message holds the
                // original message, the stack trace and the first inner exception's message and
                // stack trace as text.
                Newtonsoft.Json.JsonConvert.SerializeObject(bravorioRaisedError.Exception);
            }
            catch (Exception)
            {
                if (bravorioRaisedError.Exception != null)
                    bravorioRaisedError.Exception = new Exception(bravorioRaisedError.Exception.Message +
                                                              Environment.NewLine +
                                                              bravorioRaisedError.Exception.StackTrace +
                                                              (bravorioRaisedError.Exception.InnerException != null
                                                                  ? Environment.NewLine + "InnerException:" +
                                                                    bravorioRaisedError.Exception.InnerException.Message +
                                                                    Environment.NewLine +
                                                                    bravorioRaisedError.Exception.InnerException
                                                                        .StackTrace
                                                                  : string.Empty));
            }

            // Set each time the code becomes current, so after a clear and a new raise it points
            // at the newer raising. ClearError logs its ErrorTime, and the forwarder resends it
            // when it connects.
            globalError.FirstError = bravorioRaisedError;
            // The same race as the _allErrors insert, this time on the current map.
            if (!_currentErrorList.TryAdd(globalError.BravorioErrorCode.Id, globalError))
            {
                Log.Warning("Failed to add bravorio error code {ErrorCode}", globalError.BravorioErrorCode.Id);
                return;
            }

            if (bravorioRaisedError.IsWarning)
                Log.Warning("Error {ErrorId}: {ErrorDescriptionShort}" + customDescriptionInfo + "{ErrorException}",
                    logParams.ToArray());
            else
                Log.Error("Error {ErrorId}: {ErrorDescriptionShort}" + customDescriptionInfo + "{ErrorException}",
                    logParams.ToArray());
            // Fire and forget: RaiseError returns before the pipe write finishes, and a failed
            // forward only reaches the log.
            if (_useIpcForwarder)
                Task.Run(async () =>
                {
                    try
                    {
                        await _forwarderNamedPipe.ForwardRaisedError(bravorioRaisedError);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, "Failed to forward Raised Error");
                    }
                });
            // Fired only when the current set changes, not for repeated raises.
            CurrentErrorsChanged?.Invoke(this, GetCurrentErrors());
        }
        else
        {
            // currentError is the same object stored in _allErrors, so both maps see the new
            // count. The modulo wraps the count to 0 when it reaches int.MaxValue: int.MaxValue -
            // 1 + 1 = int.MaxValue, and int.MaxValue % int.MaxValue = 0.
            currentError.Occurencies = (currentError.Occurencies + 1) % int.MaxValue;
            
            // Repeats log at Debug level, and not at all when the caller passes false.
            if (logDebugWhenAlreadyRaised)
                Log.Debug("Error {ErrorId}: {ErrorDescriptionShort}" + customDescriptionInfo + "{ErrorException}",
                    logParams.ToArray());
            
            // Repeats are still forwarded, so the receiving process counts them as well.
            if (_useIpcForwarder)
                Task.Run(async () =>
                {
                    try
                    {
                        await _forwarderNamedPipe.ForwardRaisedError(bravorioRaisedError);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, "Failed to forward Raised Error");
                    }
                });
        }
    }

    public void ClearError(BravorioErrorCode errorCode)
    {
        // An unknown or already cleared code returns with no log, forward or event. The entry
        // stays in _allErrors.
        if (!_currentErrorList.TryRemove(errorCode.Id, out var oldError)) return;

        // Logged at Warning level, together with the count and the time of the raising stored in
        // FirstError.
        Log.Warning(
            "Cleared Error {ErrorCodeId} (description: {ErrorDescription}; total {Occurrences} occurrences; first occurence at {FirstErrorTime})",
            errorCode.Id, oldError.BravorioErrorCode.ErrorDescription, oldError.Occurencies,
            oldError.FirstError.ErrorTime);

        if (_useIpcForwarder)
            Task.Run(async () =>
            {
                try
                {
                    await _forwarderNamedPipe.ForwardClearError(errorCode);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Failed to forward clear Error");
                }
            });
        CurrentErrorsChanged?.Invoke(this, GetCurrentErrors());
    }

    public void ActivateInterProcessCommunicationForwarder()
    {
        _forwarderNamedPipe.Start();
        // Set after Start, so forwards begin only once the client exists. Errors that are already
        // current are sent from the client's Connected handler.
        _useIpcForwarder = true;
    }

    public void ActivateInterProcessCommunicationReceiver()
    {
        // Receiving does not set _useIpcForwarder, so received errors are passed on again only if
        // this process also activated the forwarder.
        _receiverNamedPipe.Start();
    }


    public void FireApplicationError(BravorioApplicationError applicationError)
    {
        ApplicationErrorFired?.Invoke(this, applicationError);
    }

    #endregion
}
