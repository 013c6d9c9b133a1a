/*
 * Simulates a running target that travels between left, right and center without hardware, and
 * always reports itself as connected. A move request sets a sweep status and starts a one-shot
 * timer whose length depends on distance and speed. When the timer fires, AnimationFinished sets
 * the end status, raises MoveStatistics and starts any move that was queued in the meantime. Only
 * one move runs at a time and only one more can wait; the last request wins that slot. Every
 * status change goes through SetCurrentStatus, which stamps it with the time in a history that
 * GetRunningTargetStatusAtTime searches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Timers;
using Artemis.Common.TypeDefinitions;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.Common.Functions;
using RangeDevices.Common.Functions.ParameterClasses;
using RangeDevices.Common.Models;
using Timer = System.Timers.Timer;

namespace RangeDevices.Common.Mocks;

public sealed class RunningTargetMock : IRunningTarget
{
    /// <summary>
    /// Starts at IsRight, so the constructor's SetCurrentStatus(IsRight) changes nothing, records
    /// no history entry and raises no event.
    /// </summary>
    public RunningTargetStatus CurrentRunningTargetStatus { get; private set; } =
        RunningTargetStatus.IsRight;

    public RunningTargetSpeed CurrentSpeed { get; private set; }

    public string Description { get; private set; }
    /// <summary>
    /// The key is the time of the change. A later status change at the same timestamp replaces the
    /// earlier entry.
    /// </summary>
    private readonly Dictionary<DateTimeOffset, RunningTargetStatus> _runningTargetStatusHistory = new Dictionary<DateTimeOffset, RunningTargetStatus>();
    /// <summary>
    /// The move the timer is currently timing. None means idle; while it holds any other value, new
    /// move requests are queued instead of started.
    /// </summary>
    private RunningTargetAnimation _currentAnimation = RunningTargetAnimation.None;
    /// <summary>
    /// Holds at most one pending move. A later request made during the same move overwrites an
    /// earlier one.
    /// </summary>
    private RunningTargetAnimation _nextScheduledAnimation = RunningTargetAnimation.None;
    /// <summary>
    /// Set just before the timer starts, so that AnimationFinished can report the measured move
    /// time.
    /// </summary>
    private DateTimeOffset _animationStart = DateTimeOffset.MinValue;
    private readonly Timer _animationTimer = new Timer();
    private readonly string _position;

    public bool IsRealDevice => false;
    public ConnectionState CurrentConnectionState => ConnectionState.Connected;

    public event EventHandler<RunningTargetStatus> RunningTargetStatusChanged;
    public event EventHandler<MoveStatisticStruct> MoveStatistics;
    public event EventHandler<ConnectionChange> ConnectionStatusChanged;

    public RunningTargetMock(string position)
    {
        _position = position;
            
        Description = "RunningTarget Mock on " + _position;
        this.CurrentSpeed = RunningTargetSpeed.Slow;

        SetCurrentStatus(RunningTargetStatus.IsRight);
            
        // AvailableMaintenanceFunctions already exists through its property initializer when this
        // body runs. The Id strings must match the cases in ExecuteMaintenanceFunction.
        AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor()
        {
            Id = "RunningTarget.MoveLeft",
            Name = "i18n.LaneDevices.RunningTarget.MoveToLeft",
            ParameterDescriptor = string.Empty
        });
        AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor()
        {
            Id = "RunningTarget.MoveRight",
            Name = "i18n.LaneDevices.RunningTarget.MoveToRight",
            ParameterDescriptor = string.Empty
        });
        AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor()
        {
            Id = "RunningTarget.MoveCenter",
            Name = "i18n.LaneDevices.RunningTarget.MoveToCenter",
            ParameterDescriptor = string.Empty
        });
        // Its parameter arrives as a JSON-serialized SimpleIntegerParameter, which
        // ExecuteMaintenanceFunction decodes.
        AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor()
        {
            Id = "RunningTarget.SetSpeed",
            Name = "i18n.LaneDevices.RunningTarget.SetSpeedSlowFast",
            ParameterDescriptor = typeof(SimpleIntegerParameter).FullName,
            ParameterDescription = "i18n.LaneDevices.RunningTarget.SetSpeedSlowFast.ParameterDescription"
        });
            
        // One-shot timer: each move starts it once, and Elapsed runs AnimationFinished once on a
        // thread-pool thread, not on the caller's thread.
        _animationTimer.AutoReset = false;
        _animationTimer.Elapsed += AnimationFinished;
    }

    /// <inheritdoc />
    public async Task ExecuteMaintenanceFunction(MaintenanceFunctionParameters parameters)
    {
        // Each move is called with the current time, so it never waits. An unknown Id falls
        // through and does nothing.
        switch (parameters.FunctionDescriptor.Id)
        {
            case "RunningTarget.MoveLeft":
                await MoveLeft(DateTimeOffset.Now);
                break;
            case "RunningTarget.MoveRight":
                await MoveRight(DateTimeOffset.Now);
                break;
            case "RunningTarget.MoveCenter":
                await MoveCenter(DateTimeOffset.Now);
                break;
            case "RunningTarget.SetSpeed":
                var speed = JsonSerializer.Deserialize<SimpleIntegerParameter>(parameters.SerializedParameter);
                // 0 selects Slow and any other value selects Fast; for example, 1 and 5 both give
                // Fast.
                await this.SetSpeed(speed.Value == 0 ? RunningTargetSpeed.Slow : RunningTargetSpeed.Fast);
                break;
        }
    }

    /// <summary>
    /// Gets the last historic RunningTargetStatus for a given point in time
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public RunningTargetStatus GetRunningTargetStatusAtTime(DateTimeOffset time)
    {
        lock (_runningTargetStatusHistory)
        {
            // Takes the last entry at or before time, in the dictionary's enumeration order. If no
            // entry matches, the default pair yields the enum's zero value.
            var relevantState = _runningTargetStatusHistory.LastOrDefault(x => x.Key <= time).Value;
            // A zero value is reported as IsRight, the starting position. This includes the empty
            // history right after construction.
            return relevantState == 0 ? RunningTargetStatus.IsRight : relevantState;
        }
    }

    /// <inheritdoc />
    public Task MoveCenter(DateTimeOffset time)
    {
        // Only an exact IsCenter match is skipped. During a sweep the status is a sweep value, so
        // the request reaches the queueing branch below.
        if (this.CurrentRunningTargetStatus == RunningTargetStatus.IsCenter)
        {
            Serilog.Log.Information("{Description}: allready is in center position, move to center canceled.", Description);
            return Task.CompletedTask;
        }

        if (_currentAnimation != RunningTargetAnimation.None)
        {
            _nextScheduledAnimation = RunningTargetAnimation.toCenter;
            Serilog.Log.Information("{Description}: is already moving, move to center scheduled for next movement.", Description);
            return Task.CompletedTask;
        }
            
        // A future time blocks the calling thread until then, so the returned Task is already
        // complete when the call returns. For example, a time 1.5 s ahead waits about 1500 ms.
        // Past or present times start at once.
        if (time > DateTimeOffset.Now)
        {
            var delayTime = (int)(time - DateTimeOffset.Now).TotalMilliseconds;
            Serilog.Log.Information("{Description}: MoveCenter run delayed by {time}ms", Description, delayTime);
            Task.Delay(delayTime).Wait();
        }
            
        _currentAnimation = RunningTargetAnimation.toCenter;

        // The direction follows the start position: from IsLeft the target sweeps right, and from
        // any other status, such as IsRight, it sweeps left.
        this.SetCurrentStatus(this.CurrentRunningTargetStatus == RunningTargetStatus.IsLeft
            ? RunningTargetStatus.RightSweep
            : RunningTargetStatus.LeftSweep);
        // Center is half the travel of a side move, so the intervals are halved: 2500 ms slow and
        // 1250 ms fast. Any other speed value keeps the timer's previous interval.
        switch (this.CurrentSpeed)
        {
            case RunningTargetSpeed.Slow:
                _animationTimer.Interval = 2500;
                break;
            case RunningTargetSpeed.Fast:
                _animationTimer.Interval = 1250;
                break;
        }

        this._animationStart = DateTimeOffset.Now;
        _animationTimer.Start();
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public Task MoveLeft(DateTimeOffset time)
    {
        // Follows the same flow as MoveCenter: skip when already there, queue while moving, wait
        // for a future time, then sweep.
        if (this.CurrentRunningTargetStatus == RunningTargetStatus.IsLeft)
        {
            Serilog.Log.Information("{Description}: allready is left, leftsweep canceled.", Description);
            return Task.CompletedTask;
        }

        if (_currentAnimation != RunningTargetAnimation.None)
        {
            _nextScheduledAnimation = RunningTargetAnimation.toLeft;
            Serilog.Log.Information("{Description}: is already moving, left move scheduled for next movement.", Description);
            return Task.CompletedTask;
        }
            
        if (time > DateTimeOffset.Now)
        {
            var delayTime = (int)(time - DateTimeOffset.Now).TotalMilliseconds;
            Serilog.Log.Information("{Description}: MoveLeft run delayed by {time}ms", Description, delayTime);
            Task.Delay(delayTime).Wait();
        }
            
        _currentAnimation = RunningTargetAnimation.toLeft;
        this.SetCurrentStatus(RunningTargetStatus.LeftSweep);
        // A full side move takes 5000 ms at slow speed and 2500 ms at fast speed.
        switch (this.CurrentSpeed)
        {
            case RunningTargetSpeed.Slow:
                _animationTimer.Interval = 5000;
                break;
            case RunningTargetSpeed.Fast:
                _animationTimer.Interval = 2500;
                break;
        }

        this._animationStart = DateTimeOffset.Now;
        _animationTimer.Start();
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public Task MoveRight(DateTimeOffset time)
    {
        // Mirrors MoveLeft, with IsRight as the target and RightSweep as the moving status.
        if (this.CurrentRunningTargetStatus == RunningTargetStatus.IsRight)
        {
            Serilog.Log.Information("{Description}: allready is right, rightsweep canceled.", Description);
            return Task.CompletedTask;
        }

        if (_currentAnimation != RunningTargetAnimation.None)
        {
            _nextScheduledAnimation = RunningTargetAnimation.toRight;
            Serilog.Log.Information("{Description}: is already moving, right move scheduled for next movement.", Description);
            return Task.CompletedTask;
        }
            
        if (time > DateTimeOffset.Now)
        {
            var delayTime = (int)(time - DateTimeOffset.Now).TotalMilliseconds;
            Serilog.Log.Information("{Description}: MoveRight run delayed by {time}ms", Description, delayTime);
            Task.Delay(delayTime).Wait();
        }
            
        _currentAnimation = RunningTargetAnimation.toRight;
        this.SetCurrentStatus(RunningTargetStatus.RightSweep);
        switch (this.CurrentSpeed)
        {
            case RunningTargetSpeed.Slow:
                _animationTimer.Interval = 5000;
                break;
            case RunningTargetSpeed.Fast:
                _animationTimer.Interval = 2500;
                break;
        }

        this._animationStart = DateTimeOffset.Now;
        _animationTimer.Start();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Tracks only timer-driven moves. None marks both an idle timer and an empty queue slot.
    /// </summary>
    private enum RunningTargetAnimation
    {
        toLeft,
        toRight,
        toCenter,
        None
    }

    /// <inheritdoc />
    public Task SetSpeed(RunningTargetSpeed speed)
    {
        // The speed is only stored. A move already running keeps its interval, and the next move
        // reads the new speed.
        this.CurrentSpeed = speed;
        return Task.CompletedTask;
    }

    private void AnimationFinished(object sender, ElapsedEventArgs e)
    {
        // Built before the end status is set, so Movement carries the sweep status, for example
        // LeftSweep. MoveTimeInMs is the measured run time, about 5000 for a slow left move.
        var moveStatistic = new MoveStatisticStruct()
        {
            Movement = CurrentRunningTargetStatus,
            MoveTimeInMs = (uint)(DateTimeOffset.Now - _animationStart).TotalMilliseconds,
            Speed = this.CurrentSpeed
        };
        switch (_currentAnimation)
        {
            case RunningTargetAnimation.toLeft:
                SetCurrentStatus(RunningTargetStatus.IsLeft);
                break;
            case RunningTargetAnimation.toRight:
                SetCurrentStatus(RunningTargetStatus.IsRight);
                break;
            case RunningTargetAnimation.toCenter:
                SetCurrentStatus(RunningTargetStatus.IsCenter);
                break;
        }
        this.MoveStatistics?.Invoke(this, moveStatistic);
            
        // Cleared before the queued move starts; otherwise that move would see a running animation
        // and queue itself again instead of starting.
        _currentAnimation = RunningTargetAnimation.None;

        // The slot is reset before the call so the queued move runs only once. It starts with the
        // current time and so has no delay; if the target already sits at that position, the move
        // only logs. The returned Task is not awaited.
        switch (_nextScheduledAnimation)
        {
            case RunningTargetAnimation.toLeft:
                _nextScheduledAnimation = RunningTargetAnimation.None;
                MoveLeft(DateTimeOffset.Now);
                break;
            case RunningTargetAnimation.toRight:
                _nextScheduledAnimation = RunningTargetAnimation.None;
                MoveRight(DateTimeOffset.Now);
                break;
            case RunningTargetAnimation.toCenter:
                _nextScheduledAnimation = RunningTargetAnimation.None;
                MoveCenter(DateTimeOffset.Now);
                break;
        }
    }
        
    private void SetCurrentStatus(RunningTargetStatus newStatus)
    {
        // Setting the same status again is ignored, so it adds no duplicate history entry and
        // raises no event.
        if (CurrentRunningTargetStatus != newStatus)
        {
            lock (_runningTargetStatusHistory)
            {
                this.CurrentRunningTargetStatus = newStatus;
                _runningTargetStatusHistory[DateTimeOffset.Now] = newStatus;
                // The event is raised while the lock is held, on whichever thread made the change;
                // for end statuses this is usually the timer's thread.
                RunningTargetStatusChanged?.Invoke(this, this.CurrentRunningTargetStatus);
                Serilog.Log.Information("{Description}: Status changed to {runningTargetStatus}", Description,
                    this.CurrentRunningTargetStatus);
            }
        }
    }


    /// <inheritdoc />
    public event EventHandler CurrentErrorsChanged;

    /// <summary>
    /// The constructor fills this list with four entries.
    /// </summary>
    public List<MaintenanceFunctionDescriptor> AvailableMaintenanceFunctions { get; private set; } =
        new List<MaintenanceFunctionDescriptor>();

    /// <inheritdoc />
    public List<DeviceError> CurrentErrors { get; private set; } = new List<DeviceError>();

    /// <inheritdoc />
    public event EventHandler<DeviceError> ApplicationErrorRaised;
}
