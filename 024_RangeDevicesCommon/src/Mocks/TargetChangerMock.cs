/*
 * Simulates a target changer that holds a slot index and reports changes through
 * TargetIndexChanged. While disabled, both slot setters return a completed task without changing
 * the index or raising events. SetEnabledFromSetting toggles this state and raises
 * IsEnabledChanged only on an actual change. Two maintenance functions are published, and
 * ExecuteMaintenanceFunction dispatches by id, deserializing a JSON integer parameter to select a
 * slot.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.Common.Functions;
using RangeDevices.Common.Functions.ParameterClasses;
using RangeDevices.Common.Models;

namespace RangeDevices.Common.Mocks
{
    public sealed class TargetChangerMock : ITargetChanger
    {
        private readonly string _position;

        public int CurrentTargetIndex { get; private set; }
        public TargetChangerState TargetChangerState => TargetChangerState.Operational;

        public event EventHandler IsEnabledChanged;
        public event EventHandler<TargetChangerState> TargetChangerStateChanged;
        public event EventHandler<int> TargetIndexChanged;
        public event EventHandler<ConnectionChange> ConnectionStatusChanged;
        public event EventHandler CurrentErrorsChanged;
        public event EventHandler<DeviceError> ApplicationErrorRaised;

        public ConnectionState CurrentConnectionState { get; private set; } = ConnectionState.Connected;
        public List<MaintenanceFunctionDescriptor> AvailableMaintenanceFunctions { get; private set; } = [];
        public List<DeviceError> CurrentErrors { get; private set; } = [];

        public TargetChangerMock(string position)
        {
            _position = position;
            Description = "TargetChangerMock on " + position;

            // ParameterDescriptor carries the full type name of SimpleIntegerParameter, which
            // ExecuteMaintenanceFunction deserializes for this id.
            AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor
            {
                Id = "TargetChanger.SetTargetSlot",
                Name = "i18n.LaneDevices.TargetChanger.SelectTargetIndex",
                ParameterDescriptor = typeof(SimpleIntegerParameter).FullName,
                ParameterDescription = "i18n.LaneDevices.TargetChanger.SelectTargetIndex.ParameterDescription"
            });
            // This function takes no parameter, so ParameterDescriptor is empty.
            AvailableMaintenanceFunctions.Add(new MaintenanceFunctionDescriptor
            {
                Id = "GeneralMotorDevices.Calibrate",
                Name = "i18n.LaneDevices.Calibrate",
                ParameterDescriptor = string.Empty
            });
        }

        public string Description { get; private set; }
        public bool IsRealDevice => false;
        /// <summary>
        /// Defaults to false, so slot changes are ignored until settings enable the device.
        /// </summary>
        public bool IsEnabled { get; private set; }

        /// <summary>
        /// The hardware target id is only logged; the index resets to slot 0 and the event reports
        /// 0.
        /// </summary>
        public Task SetTargetPicture(Guid hardwareTargetId)
        {
            if (!IsEnabled)
            {
                return Task.FromResult(true);
            }

            CurrentTargetIndex = 0;

            Serilog.Log.Information("TargetChangerMock HardwareTargetPicture changed to {TargetIndex}", hardwareTargetId);
            TargetIndexChanged?.Invoke(this, CurrentTargetIndex);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Any index is accepted as given. Example: SetTargetSlot(3) while enabled sets
        /// CurrentTargetIndex to 3 and raises TargetIndexChanged with 3.
        /// </summary>
        public Task SetTargetSlot(int index)
        {
            if (!IsEnabled)
            {
                return Task.FromResult(true);
            }

            CurrentTargetIndex = index;

            Serilog.Log.Information("TargetChangerMock Slot changed to {TargetIndex}", index);
            TargetIndexChanged?.Invoke(this, CurrentTargetIndex);
            return Task.FromResult(true);
        }

        public void Dispose()
        {
        }

        public async Task ExecuteMaintenanceFunction(MaintenanceFunctionParameters parameters)
        {
            // Ids without a case here complete with no effect. Example: SerializedParameter
            // {"Value":2} selects slot 2; System.Text.Json matches property names case-sensitively
            // by default.
            switch (parameters.FunctionDescriptor.Id)
            {
                case "TargetChanger.SetTargetSlot":
                    var slotParameter = JsonSerializer.Deserialize<SimpleIntegerParameter>(parameters.SerializedParameter);
                    await SetTargetSlot(slotParameter.Value);
                    break;
            }
        }
        public void SetEnabledFromSetting(bool enabled)
        {
            if (this.IsEnabled != enabled)
            {
                IsEnabled = enabled;
                IsEnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
