/*
 * Simulates a target lifter that moves a target between eight stored heights. Every move goes
 * through MoveToPositionInM, which marks the lifter Moving and starts a one-shot timer lasting
 * distance divided by speed. When the timer fires, AnimationFinished switches to the state held in
 * _stateToReach and records the new height, so callers must set _stateToReach and
 * _positionInMToReach before starting a move. NotOperational and InMaintenancePosition block moves
 * until ResumeOperation, except during calibration. Relative moves permanently change the stored
 * height of the current position until ResetPositions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Timers;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.Common.Functions;
using RangeDevices.Common.Functions.ParameterClasses;
using RangeDevices.Common.Models;
using Serilog;
using Timer = System.Timers.Timer;

namespace RangeDevices.Common.Mocks
{
    public class TargetLifterMock : ITargetLifter, IDeviceHasSessionData
    {
        /// <summary>
        /// Simulated height in metres; it is updated only when a move finishes, not while it runs.
        /// </summary>
        private double _currentLifterPositionInM;
        private readonly string _position;
        private DateTimeOffset _animationStart = DateTimeOffset.MinValue;
        private readonly Timer _animationTimer = new Timer();
        /// <summary>
        /// Working copy of the heights, indexed by (int)TargetLifterPositions. Relative moves write
        /// into it, and ResetPositions replaces it with a fresh copy of the factory list.
        /// </summary>
        private List<double> _currentPositionDefinitions;
        /// <summary>
        /// Factory heights in metres, never modified; index 0 is 1.3 m.
        /// </summary>
        private readonly List<double> _factoryPositionDefinitions = [1.3, 0.9, 0.1, 0.3, 0.5, 0.7, 1.1, 1.4];
        /// <summary>
        /// The state AnimationFinished switches to when the running move ends. Callers of
        /// MoveToPositionInM set it only to InPosition, InMaintenancePosition or Parked, so a
        /// finished move always changes the state.
        /// </summary>
        private TargetLifterState _stateToReach;
        private TargetLifterPositions _positionToReach;
        /// <summary>
        /// MoveToPositionInM computes the timer length from this field, not from its own position
        /// argument.
        /// </summary>
        private double _positionInMToReach;
        private const double MinimumPosition = 0.0;
        private const double MaximumPosition = 1.44;
        /// <summary>
        /// True from Calibrate until its first move finishes; it lets that move pass the
        /// NotOperational guard.
        /// </summary>
        private bool _calibrating;
        public TargetLifterPositions CurrentPosition { get; private set; }

        public event EventHandler<TargetLifterPositions> TargetLifterPositionChanged;
        public event EventHandler<TargetLifterState> TargetLifterStateChanged;
        public event EventHandler<ConnectionChange> ConnectionStatusChanged;
        public event EventHandler CurrentErrorsChanged;
        public event EventHandler<DeviceError> ApplicationErrorRaised;

        public bool IsEnabled { get; private set; }
        public event EventHandler IsEnabledChanged;

        public string Description { get; private set; }
        public bool IsRealDevice => true;
        public TargetLifterState CurrentState { get; private set; } = TargetLifterState.InPosition;
        public ConnectionState CurrentConnectionState => ConnectionState.Connected;
        public List<MaintenanceFunctionDescriptor> AvailableMaintenanceFunctions { get; private set; } = [];
        public List<DeviceError> CurrentErrors { get; private set; } = [];

        public TargetLifterMock(string position)
        {
            _position = position;

            Description = "TargetLifter Mock on " + _position;

            _currentPositionDefinitions = new List<double>(_factoryPositionDefinitions);
            // CurrentPosition still has its default value 0 here, so the lifter starts at the
            // first factory height, 1.3 m.
            _currentLifterPositionInM = _currentPositionDefinitions[(int)CurrentPosition];
            AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor
            {
                Id = "TargetLifter.MoveUpRelative",
                Name = "i18n.TargetLifter.MoveUp",
                ParameterDescriptor = typeof(SimpleIntegerParameter).FullName,
                ParameterDescription = "i18n.TargetLifter.MoveUp.ParameterDescription"
            });
            AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor
            {
                Id = "TargetLifter.MoveDownRelative",
                Name = "i18n.TargetLifter.MoveDown",
                ParameterDescriptor = typeof(SimpleIntegerParameter).FullName,
                ParameterDescription = "i18n.TargetLifter.MoveDown.ParameterDescription"
            });
            AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor
            {
                Id = "TargetLifter.MoveToPosition",
                Name = "i18n.TargetLifter.MoveToPosition",
                ParameterDescriptor = typeof(SimpleIntegerParameter).FullName,
                ParameterDescription = "i18n.TargetLifter.MoveToPosition.ParameterDescription"
            });
            AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor
            {
                Id = "TargetLifter.MoveToMaintenancePosition",
                Name = "i18n.TargetLifter.MoveToMaintenancePosition",
                ParameterDescriptor = string.Empty
            });
            AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor
            {
                Id = "GeneralMotorDevices.Calibrate",
                Name = "i18n.LaneDevices.Calibrate",
                ParameterDescriptor = string.Empty
            });
            AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor
            {
                Id = "GeneralMotorDevices.Park",
                Name = "i18n.LaneDevices.Park",
                ParameterDescriptor = string.Empty
            });
            AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor
            {
                Id = "TargetLifter.ResumeOperation",
                Name = "i18n.TargetLifter.ResumeOperation",
                ParameterDescriptor = string.Empty
            });

            // One-shot timer: each move starts it once, and AnimationFinished runs once per move.
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so state events are
            // raised from there.
            _animationTimer.AutoReset = false;
            _animationTimer.Elapsed += AnimationFinished;
        }
        /// <summary>
        /// Dispatches by descriptor id. The JSON integer is cast straight to the enum, so numbers
        /// outside the defined values are passed on as they are. Unknown ids do nothing.
        /// </summary>
        public async Task ExecuteMaintenanceFunction(MaintenanceFunctionParameters parameters)
        {
            var parameter = new SimpleIntegerParameter();
            switch (parameters.FunctionDescriptor.Id)
            {
                case "TargetLifter.MoveUpRelative":
                    parameter = JsonSerializer.Deserialize<SimpleIntegerParameter>(parameters.SerializedParameter);
                    await MoveUpRelative((RelativeMoveAmountType)parameter.Value);
                    break;
                case "TargetLifter.MoveDownRelative":
                    parameter = JsonSerializer.Deserialize<SimpleIntegerParameter>(parameters.SerializedParameter);
                    await MoveDownRelative((RelativeMoveAmountType)parameter.Value);
                    break;
                case "TargetLifter.MoveToPosition":
                    parameter = JsonSerializer.Deserialize<SimpleIntegerParameter>(parameters.SerializedParameter);
                    await MoveToPosition((TargetLifterPositions)parameter.Value);
                    break;
                case "TargetLifter.MoveToMaintenancePosition":
                    await MoveToMaintenancePosition();
                    break;
                case "GeneralMotorDevices.Calibrate":
                    await Calibrate();
                    break;
                case "GeneralMotorDevices.Park":
                    await Park();
                    break;
                case "TargetLifter.ResumeOperation":
                    await ResumeOperation();
                    break;
            }
        }

        public Task Calibrate()
        {
            // NotOperational while calibrating; MoveToPositionInM lets the calibration move go ahead.
            CurrentState = TargetLifterState.NotOperational;
            TargetLifterStateChanged?.Invoke(this, CurrentState);
            // The calibration move ends in InPosition at the top, after which AnimationFinished
            // sees _calibrating and moves back to CurrentPosition. Example: from 1.3 m at 0.05 m/s
            // the move takes 0.14 / 0.05 × 1000 = 2800 ms.
            _stateToReach = TargetLifterState.InPosition;
            Log.Information("{Description}: calibrating..", Description);
            _calibrating = true;
            // Must be set before MoveToPositionInM, which measures the distance from this field.
            _positionInMToReach = MaximumPosition;
            MoveToPositionInM(MaximumPosition, 0.05);
            return Task.CompletedTask;
        }

        public Task ResumeOperation()
        {
            // Switching to Moving first gets past the guard in MoveToPositionInM, and the lifter
            // returns to the height of CurrentPosition. In any other state the call does nothing.
            if (CurrentState is TargetLifterState.NotOperational or TargetLifterState.InMaintenancePosition)
            {
                Log.Information(Description + " Moving out of " + CurrentState);
                CurrentState = TargetLifterState.Moving;
                TargetLifterStateChanged?.Invoke(this, CurrentState);
                MoveToPosition(CurrentPosition);
            }

            return Task.CompletedTask;
        }

        public Task MoveToMaintenancePosition()
        {
            // The target is 0.0 m with state InMaintenancePosition; once it is reached, later
            // moves are refused until ResumeOperation. If the lifter is already NotOperational and
            // not calibrating, this move is refused too.
            _stateToReach = TargetLifterState.InMaintenancePosition;
            _positionInMToReach = 0.0;
            Log.Information("{Description}: moving to MaintenancePosition", Description);
            MoveToPositionInM(_positionInMToReach, 0.1);
            return Task.CompletedTask;
        }

        public Task MoveToPosition(TargetLifterPositions position)
        {
            // CurrentPosition and TargetLifterPositionChanged are updated before the move, even
            // when MoveToPositionInM then refuses to move.
            CurrentPosition = position;
            TargetLifterPositionChanged?.Invoke(this, CurrentPosition);
            _stateToReach = TargetLifterState.InPosition;
            // Reads the working list, so earlier relative adjustments to this position take
            // effect.
            _positionInMToReach = _currentPositionDefinitions[(int)position];
            Log.Information("{Description}: moving to Position:{position}", Description, position.ToString());
            MoveToPositionInM(_positionInMToReach, 0.1);
            return Task.CompletedTask;
        }

        public Task Park()
        {
            // Parked is not a blocking state, so moves after parking go ahead normally.
            _stateToReach = TargetLifterState.Parked;
            _positionInMToReach = MaximumPosition;
            Log.Information("{Description}: parking..", Description);
            MoveToPositionInM(MaximumPosition, 0.1);
            return Task.CompletedTask;
        }

        public Task MoveUpRelative(RelativeMoveAmountType amount)
        {
            // Only a lifter at rest InPosition can be nudged; during a move, and when parked or in
            // maintenance, the call is ignored.
            if (CurrentState != TargetLifterState.InPosition) { return Task.CompletedTask; }
            // Short, and any value other than Medium or Long, moves 0.01 m.
            var moveUp = 0.01;
            switch (amount)
            {
                case RelativeMoveAmountType.Medium:
                    moveUp = 0.05;
                    break;
                case RelativeMoveAmountType.Long:
                    moveUp = 0.10;
                    break;
            }
            _positionInMToReach = _currentPositionDefinitions[(int)CurrentPosition];
            _positionInMToReach += moveUp;
            // The new height is capped at 1.44 m and stored for this position until
            // ResetPositions. Example: 1.3 m with Long gives 1.4 m; a second Long gives 1.5 m,
            // capped to 1.44 m.
            _positionInMToReach = Math.Min(MaximumPosition, _positionInMToReach);
            _currentPositionDefinitions[(int)CurrentPosition] = _positionInMToReach;
            Log.Information("{Description}: Position: {position} increased by {Amount}m to {positionInM}m", Description, CurrentPosition.ToString(), moveUp, _positionInMToReach);
            _stateToReach = TargetLifterState.InPosition;
            MoveToPositionInM(_positionInMToReach, 0.1);
            return Task.CompletedTask;
        }

        public Task MoveDownRelative(RelativeMoveAmountType amount)
        {
            if (CurrentState != TargetLifterState.InPosition) { return Task.CompletedTask; }
            var moveDown = 0.01;
            switch (amount)
            {
                case RelativeMoveAmountType.Medium:
                    moveDown = 0.05;
                    break;
                case RelativeMoveAmountType.Long:
                    moveDown = 0.10;
                    break;
            }
            _positionInMToReach = _currentPositionDefinitions[(int)CurrentPosition];
            _positionInMToReach -= moveDown;
            // Floored at 0.0 m. Example: a position at 0.1 m moved down with Medium twice goes to
            // 0.05 m, then to 0.0 m.
            _positionInMToReach = Math.Max(MinimumPosition, _positionInMToReach);
            _currentPositionDefinitions[(int)CurrentPosition] = _positionInMToReach;
            Log.Information("{Description}: Position: {position} decreased by {Amount}m to {positionInM}m", Description, CurrentPosition.ToString(), moveDown, _positionInMToReach);
            _stateToReach = TargetLifterState.InPosition;
            MoveToPositionInM(_positionInMToReach, 0.1);
            return Task.CompletedTask;
        }

        public async Task ResetPositions()
        {
            // A new copy keeps later relative moves from altering the factory list.
            _currentPositionDefinitions = new List<double>(_factoryPositionDefinitions);
            Log.Information("{Description}: Reseted Positions to defaults", Description);
            // Moves to the restored factory height of the current position, under the same state
            // guard as any move.
            await MoveToPosition(CurrentPosition);
        }


        /// <summary>
        /// Raises IsEnabledChanged only when the value actually changes; none of the move methods
        /// here check IsEnabled.
        /// </summary>
        public void SetEnabledFromSetting(bool enabled)
        {
            if (this.IsEnabled != enabled)
            {
                IsEnabled = enabled;
                IsEnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void MoveToPositionInM(double position, double speedInMperS = 0.1)
        {
            // A lifter that is NotOperational or InMaintenancePosition is not moved, and its state
            // stays as it is, unless a calibration is running.
            if (!_calibrating && CurrentState is TargetLifterState.NotOperational or TargetLifterState.InMaintenancePosition)
            {
                Log.Warning("{Description} is {status} and will not move until operation is resumed.", Description, CurrentState);
                return;
            }
            
            CurrentState = TargetLifterState.Moving;
            TargetLifterStateChanged?.Invoke(this, CurrentState);
            // The distance comes from _positionInMToReach; the position argument is only logged.
            var distToTarget = Math.Abs(_currentLifterPositionInM - _positionInMToReach);

            Log.Information("{Description}: TargetLifter moving to Position {positionInM}m with speed {Speed}m/s", Description, position, speedInMperS);
            _animationStart = DateTimeOffset.Now;
            // Travel time in milliseconds, at least 1 ms. Example: moving from 0.9 m to 1.3 m at
            // 0.1 m/s gives 0.4 / 0.1 × 1000 = 4000 ms, and a zero distance gives 1 ms.
            _animationTimer.Interval = Math.Max(1, (distToTarget / speedInMperS) * 1000);
            // Setting Interval on a running timer restarts its count, so a move started mid-move
            // replaces the pending finish.
            _animationTimer.Start();
        }
        private void AnimationFinished(object sender, ElapsedEventArgs e)
        {
            if (_stateToReach != CurrentState)
            {
                CurrentState = _stateToReach;
                TargetLifterStateChanged?.Invoke(this, CurrentState);
                // A NaN target leaves the recorded height unchanged.
                if (!double.IsNaN(_positionInMToReach))
                {
                    _currentLifterPositionInM = _positionInMToReach;
                }
                // Ends the calibration by moving back from the top to the selected position, which
                // starts a new timer run and sets the state to Moving again.
                if (_calibrating)
                {
                    _calibrating = false;
                    MoveToPosition(CurrentPosition);
                }
                
                // After a calibration, this logs Moving, because the follow-up move has already
                // started.
                Log.Information("{Description}: Status changed to {targetLifterState} at {PositionInM}m", Description, CurrentState, _currentLifterPositionInM);
            }
        }

        /// <summary>
        /// Clearing session data restores the factory heights and moves back to the current
        /// position's height.
        /// </summary>
        public async Task DeleteSessionData()
        {
            await ResetPositions();
        }
    }
}
