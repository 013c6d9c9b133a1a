/*
 * Simulates a lane's target effect generator by logging each requested effect together with the
 * lane position it was created for. No state is kept: the backlight, return fire, hit flash and
 * intensity calls change nothing and raise no events, and no maintenance functions are offered.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.Common.Functions;
using RangeDevices.Common.Models;

namespace RangeDevices.Common.Mocks
{
	public class TargetEffectGeneratorMock : ITargetEffectGenerator
	{
		private readonly string _position;

		public event EventHandler<ConnectionChange>? ConnectionStatusChanged;
		public event EventHandler CurrentErrorsChanged;
		public event EventHandler<DeviceError> ApplicationErrorRaised;

		public string Description { get; private set; }
		public bool IsRealDevice => false;
        public ConnectionState CurrentConnectionState { get; private set; } = ConnectionState.Connected;
		public List<MaintenanceFunctionDescriptor> AvailableMaintenanceFunctions { get; private set; } = [];
		public List<DeviceError> CurrentErrors { get; private set; } = [];

		/// <summary>
		/// The position is used only as text, in the description and in every log line.
		/// </summary>
		public TargetEffectGeneratorMock(string position)
		{
			_position = position;
			Description = "TargetEffectGeneratorMock on " + position;
		}

		public void ActivateBackLight(bool activate)
		{
			// Interpolated strings are built before Serilog receives them, so these log entries
			// carry no structured properties.
			Serilog.Log.Information($"TargetEffectGeneratorMock {_position} Backlight: {activate}");
		}

		public void ActivateReturnFire(bool activate)
		{
			Serilog.Log.Information($"TargetEffectGeneratorMock {_position} ReturnFire: {activate}");
		}

		public void DoHitFlash()
		{
			Serilog.Log.Information("TargetEffectGeneratorMock " + _position + " HitFlash!!!");
		}

		/// <summary>
		/// Intensity percentages are logged as given, with no range check.
		/// </summary>
		public void HitFlashIntensity(int intensityInPercent)
		{
			Serilog.Log.Information($"TargetEffectGeneratorMock {_position} HitFlash Intensity in Percent: {intensityInPercent}");
		}

		public void SetBackLightIntensity(int intensityInPercent)
		{
			Serilog.Log.Information($"TargetEffectGeneratorMock {_position} Backlight Intensity in Percent: {intensityInPercent}");
		}

		public void SetReturnFireIntensity(int intensityInPercent)
		{
			Serilog.Log.Information($"TargetEffectGeneratorMock {_position} ReturnFire Intensity in Percent: {intensityInPercent}");
		}
		/// <summary>
		/// Completes immediately; AvailableMaintenanceFunctions stays empty for this mock.
		/// </summary>
		public Task ExecuteMaintenanceFunction(MaintenanceFunctionParameters parameters)
		{
			Serilog.Log.Information("TargetEffectGeneratorMock " + _position + ": No maintenance functions defined yet!");
			return Task.CompletedTask;
		}
	}
}
