using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.Common.Functions;
using RangeDevices.Common.Models;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using ArgumentOutOfRangeException = System.ArgumentOutOfRangeException;

namespace RangeDevices.Common.Mocks;

/// <summary>
/// Simulated target hider. A background loop works through a queue of timed animations. Every
/// status change is recorded with its time so that earlier states can be looked up later.
/// </summary>
public sealed class PopUpMock : ITargetHider
{
    /// <summary>
    /// The current status.
    /// </summary>
    public TargetHiderStatus CurrentTargetHiderStatus { get; private set; } = TargetHiderStatus.Parked;

    /// <summary>
    /// Is this a real or a mock device. Simple way to narrow down if simulation is running or not.
    /// </summary>
    public bool IsRealDevice => false;

    /// <summary>
    /// The device description.
    /// </summary>
    public string Description { get; private set; } = string.Empty;

    /// <summary>
    /// Current connection state.
    /// </summary>
    public ConnectionState CurrentConnectionState => ConnectionState.Connected;

    /// <summary>
    /// Current target hider status changed.
    /// </summary>
    public event EventHandler<TargetHiderStatus> TargetHiderStatusChanged;

    /// <summary>
    /// A connection state has changed.
    /// </summary>
    public event EventHandler<ConnectionChange> ConnectionStatusChanged;

    /// <summary>
    /// The key is the time of the change. Lookups by time rely on entries being added in time
    /// order, and two adds at the same timestamp would throw. Access is guarded by locking this
    /// dictionary.
    /// </summary>
    private readonly Dictionary<DateTimeOffset, TargetHiderAnimation> _animationHistory = new Dictionary<DateTimeOffset, TargetHiderAnimation>(); 
    private ConcurrentQueue<TargetHiderAnimation> _animationSequence = new ConcurrentQueue<TargetHiderAnimation>();
    private CancellationTokenSource _animationTaskCancellationToken = new CancellationTokenSource();
    private readonly Task _animationTask;
    private readonly string _position;
    private bool _animationTaskRunning = true;

    public PopUpMock(string position)
    {        
        _position = position;
        // A Park entry is seeded so that lookups before any change resolve to Parked, matching the
        // initial status.
        _animationHistory.Add(DateTimeOffset.Now, new TargetHiderAnimation{ Command = TargetHiderExerciseCommand.Park, Time = DateTimeOffset.Now});
        
        // StartNew with an async lambda returns a Task that wraps the inner task. Waiting on
        // _animationTask therefore only waits until the loop reaches its first await, not until
        // the loop ends.
        _animationTask = Task.Factory.StartNew(async () =>
        {
            await AnimationTask();
        });
            
        this.Description = "Popup Mock on " + position;
    }

    /// <summary>
    /// Gets the last historic TargethiderStatus for a given point in time
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public TargetHiderStatus GetTargetHiderStatusAtTime(DateTimeOffset time)
    {
        lock (_animationHistory)
        {
            // Takes the latest entry at or before the given time. If the time is earlier than
            // every entry, the default has a null Value and the result is Disconnected.
            var relevantCmd = _animationHistory.LastOrDefault(x => x.Key <= time).Value;
            if (relevantCmd == null)
                return TargetHiderStatus.Disconnected;
            return ResolveFromCommand(relevantCmd.Command);
        }
    }
        
    /// <summary>
    /// Hides the current shown popup. This is the preferred way as Parking has additional headrooms needed e.g. in an Combat C to walk past
    /// </summary>
    /// <returns>Task to await</returns>
    public Task Hide(DateTimeOffset time)
    {
        SetAnimationSequence(new List<TargetHiderAnimation> { new TargetHiderAnimation { Command = TargetHiderExerciseCommand.Hide, Time = time } });
        return Task.FromResult(true);
    }

    /// <summary>
    /// Shows the current hidden popup.
    /// </summary>
    /// <returns>Task to await</returns>
    public Task Show(DateTimeOffset time)
    {
        SetAnimationSequence(new List<TargetHiderAnimation> { new TargetHiderAnimation { Command = TargetHiderExerciseCommand.Show, Time = time } });
        return Task.FromResult(true);
    }

    /// <summary>
    /// Parks the current shown or hidden Popup. The parking position is the lowest possible position in this category. Thats is for the old popupc machanic, this is Hide but with additional headroom.
    /// </summary>
    /// <returns></returns>
    public Task Park()
    {
        // No Time is given here, so how soon the park runs depends on the Mode default of
        // TargetHiderAnimation.
        SetAnimationSequence(new List<TargetHiderAnimation> { new TargetHiderAnimation { Command = TargetHiderExerciseCommand.Park } });
        return Task.FromResult(true);
    }

    /// <summary>
    /// Does nothing when the status is unchanged, so history and events only record real
    /// transitions. The event is raised while the history lock is held, so handlers run inside that
    /// lock.
    /// </summary>
    private void SetCurrentStatus(TargetHiderStatus newStatus)
    {
        if (CurrentTargetHiderStatus != newStatus)
        {
            lock (_animationHistory)
            {
                this.CurrentTargetHiderStatus = newStatus;
                // The history stores the command that matches the new status, so
                // ResolveFromCommand can map it back in GetTargetHiderStatusAtTime.
                _animationHistory.Add(DateTimeOffset.Now, new TargetHiderAnimation{ Command = ResolveCommandFromStatus(newStatus) });
                TargetHiderStatusChanged?.Invoke(this, this.CurrentTargetHiderStatus);
                Serilog.Log.Information("PopupMock {Position}: Status changed to {popupAnimation}", _position, newStatus);
            }
        }
    }

    /// <summary>
    /// Sets the animation sequence for this device. This is generic and has more possibilities that the order API but can be used as such.
    /// </summary>
    /// <param name="animations">list of animations to execute</param>
    public void SetAnimationSequence(List<TargetHiderAnimation> animations)
    {
        // clear the queue
        while (_animationSequence.Count > 0)
            _animationSequence.TryDequeue(out var _);
            
        // add new items to queue
        animations.ForEach(animation =>
        {
            _animationSequence.Enqueue(animation);
        });
            
        // cancels all waiting then moves on to the current or next element in queue
        _animationTaskCancellationToken.Cancel();
    }

    /// <summary>
    /// Main loop. It takes one animation per pass. Entries that are due run immediately and the
    /// next one is fetched without the 50 ms pause. Entries in the future wait until their time
    /// unless cancelled.
    /// </summary>
    private async Task AnimationTask()
    {
        while (_animationTaskRunning)
        {
            _animationSequence.TryDequeue(out var popupAnimation);

            var delayTimeMs = -1;
            if (popupAnimation != null)
            {
                var now = DateTimeOffset.Now;
                switch (popupAnimation.Mode)
                {
                    case TimedMode.Immediate:
                        SetCurrentStatus(ResolveFromCommand(popupAnimation.Command));
                        continue;
                    case TimedMode.Initiate:
                    {
                        // An entry already in the past is applied at once. Complete is
                        // handled the same way as Initiate.
                        if (popupAnimation.Time < now)
                        {
                            SetCurrentStatus(ResolveFromCommand(popupAnimation.Command));
                            continue;
                        }

                        break;
                    }
                    case TimedMode.Complete:
                    {
                        if (popupAnimation.Time < now)
                        {
                            SetCurrentStatus(ResolveFromCommand(popupAnimation.Command));
                            continue;
                        }

                        break;
                    }
                    default: throw new ArgumentOutOfRangeException();
                }

                if (popupAnimation.Mode != TimedMode.Immediate)
                {
                    // Milliseconds until the target time. For example, a time 1.5 s ahead gives
                    // 1500.
                    delayTimeMs = (int)(popupAnimation.Time - now).TotalMilliseconds;
                    try
                    {
                        // A new token source is created for each wait, because the one cancelled
                        // by SetAnimationSequence cannot be reused.
                        _animationTaskCancellationToken = new CancellationTokenSource();
                        await Task.Delay(delayTimeMs, _animationTaskCancellationToken.Token);
                        if (!_animationTaskCancellationToken.IsCancellationRequested)
                        {
                            SetCurrentStatus(ResolveFromCommand(popupAnimation.Command));
                        }
                    }
                    catch (TaskCanceledException)
                    {
                        // this is normal when an animation gets cancelled by new animations before due to SetAnimationSequence() call
                        Serilog.Log.Debug("PopupMock {Position}: Animation Cancelled", _position);
                    }
                }
            }

            // add some waiting time to prevent cpu blocking + default waiting time
            await Task.Delay(50);
        }
    }

    /// <summary>
    /// Only Shown, Hidden and Parked can be mapped. Any other status throws.
    /// </summary>
    private TargetHiderExerciseCommand ResolveCommandFromStatus(TargetHiderStatus status)
    {
        switch (status)
        {
            case TargetHiderStatus.Shown:
                return TargetHiderExerciseCommand.Show;
            case TargetHiderStatus.Hidden:
                return TargetHiderExerciseCommand.Hide;
            case TargetHiderStatus.Parked:
                return TargetHiderExerciseCommand.Park;
            default:
                throw new ArgumentOutOfRangeException(nameof(status), status, null);
        }
    }

    private TargetHiderStatus ResolveFromCommand(TargetHiderExerciseCommand command)
    {
        switch (command)
        {
            case TargetHiderExerciseCommand.Show:
                return TargetHiderStatus.Shown;
            case TargetHiderExerciseCommand.Hide:
                return TargetHiderStatus.Hidden;
            case TargetHiderExerciseCommand.Park:
                return TargetHiderStatus.Parked;
            default:
                throw new ArgumentOutOfRangeException(nameof(command), command, null);
        }
    }

    /// <summary>
    /// Stops the loop and cancels any pending wait. As noted at the constructor, Wait does not wait
    /// for the loop itself to finish.
    /// </summary>
    public void Dispose()
    {
        _animationTaskRunning = false;
        _animationTaskCancellationToken.Cancel();
        _animationTask.Wait();
    }

    public List<MaintenanceFunctionDescriptor> AvailableMaintenanceFunctions => new List<MaintenanceFunctionDescriptor>();

    /// <inheritdoc />
    public event EventHandler CurrentErrorsChanged;

    /// <inheritdoc />
    public List<DeviceError> CurrentErrors => new List<DeviceError>();

    /// <inheritdoc />
    public event EventHandler<DeviceError> ApplicationErrorRaised;

    /// <inheritdoc />
    public Task ExecuteMaintenanceFunction(MaintenanceFunctionParameters parameters)
    {
        Serilog.Log.Debug(Description + ": No maintenance functions defined yet!");
        return Task.CompletedTask;
    }
}
