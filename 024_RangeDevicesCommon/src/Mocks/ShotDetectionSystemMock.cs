/*
 * Simulates a shot detection target without hardware. RequestDemoShot draws a random point within
 * a disc of radius _demoDiffusion around _demoOffset and raises ShotReceived with it. RegisterShot
 * raises the same event for a shot the caller supplies. SetDemoDiffusionInM changes the disc that
 * later demo shots use. The light setters only store their values, the other device commands only
 * write a debug log, and no maintenance functions are offered.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Artemis.Common.DataModels;
using Artemis.Common.Interfaces.Shot;
using RangeDevices.Common.DeviceInterfaces;
using RangeDevices.Common.Functions;
using RangeDevices.Common.Models;
using Serilog;

namespace RangeDevices.Common.Mocks;

public class ShotDetectionSystemMock : IShotDetectionSystem, IHSLSDetectionSystem, ITargetMock
{
	private readonly Random _randomizer;

	public event EventHandler<TargetStatus>? TargetStatusChanged;

	public event EventHandler<IShot>? ShotReceived;

	public event EventHandler<string>? TargetTestCompleted;

	public event EventHandler? PaperFeedFailure;

	public event EventHandler<string>? MessageReceived;

	public event EventHandler<ConnectionChange>? ConnectionStatusChanged;

	public event EventHandler CurrentErrorsChanged;

	public event EventHandler<DeviceError> ApplicationErrorRaised;

	public bool HasError { get; private set; }
	public TargetMountingRefKindEnum CurrentMountingRefKind { get; private set; }

	public string Description { get; private set; }



    public bool IsRealDevice => false;

    /// <summary>
    /// Starts as lane 1; the constructor replaces Position with its argument before Description is
    /// built from it.
    /// </summary>
    public Positioning Positioning { get; private set; } = new()
	{
		Lane = 1,
		Position = "10m"
	};

	public string ErrorMessage { get; private set; } = string.Empty;

	public bool BackLightActive { get; private set; } = true;

	public int BackLightIntensity { get; private set; } = 100;

	public TargetStatus CurrentStatus { get; } = TargetStatus.Uninitialized;

	public string TargetTestData { get; } = string.Empty;

	public ConnectionState CurrentConnectionState { get; private set; } = ConnectionState.Connected;
	public List<MaintenanceFunctionDescriptor> AvailableMaintenanceFunctions { get; private set; } = [];
	public List<DeviceError> CurrentErrors { get; private set; } = [];

	public ShotDetectionSystemMock(string position)
	{
		Positioning.Position = position;
		_randomizer = new Random();

		Description = $"ShotDetectionSystemMock at {Positioning.Position}";
	}

	public void Adjust()
	{
		Log.Debug("ShotDetectionSystemMock: Adjust");
	}

	public void ExecuteTargetTest()
	{
		Log.Debug("ShotDetectionSystemMock: ExecuteTargetTest");
	}

	public void SetTargetLightIntensity(int intensity)
	{
		BackLightIntensity = intensity;
		Log.Debug("ShotDetectionSystemMock: SetTargetLightIntensity: {intensity}", intensity);
	}

	public void SetTargetLightActive(bool active)
	{
		BackLightActive = active;
		Log.Debug("ShotDetectionSystemMock: SetTargetLightActive");
	}

	public void RequestDemoShot()
	{
		// create random shot in diffusion around center
		Log.Debug("ShotDetectionSystemMock: RequestDemoShot");
		// The radius is uniform in [0, diffusion) and the angle uniform in [0, 2π), so points fall
		// more densely near the centre than near the edge of the disc.
		var radius = _demoDiffusion * _randomizer.NextDouble();
		var phiInRad = 2 * Math.PI * _randomizer.NextDouble();
		if (phiInRad < 0) phiInRad += 2 * Math.PI;
        // The offset shifts the point after the polar calculation, so RadiusInM and PhiInRad stay
        // relative to the offset. Example: radius 0.1, phi π/2 and offset [0.02, 0] give x ≈ 0.02
        // and y = 0.1.
        var x = (Math.Cos(phiInRad) * radius) + _demoOffset[0];
		var y = (Math.Sin(phiInRad) * radius) + _demoOffset[1];

		var shot = new ArtemisShot
		{
			Miss = false,
			FrameHit = false,
			Demo = true,
			Drawable = true,
			XCoordinateInM = x,
			YCoordinateInM = y,
			RadiusInM = radius,
			PhiInRad = phiInRad,
            Velocity = 900,
			Ricochet = false,
		};

		ShotReceived?.Invoke(this, shot);
	}

	private double _demoDiffusion = 0.15;
	private List<double> _demoOffset = [0, 0];
	/// <summary>
	/// A null diffusion keeps the current value. An offset is taken only with exactly two entries,
	/// x then y; otherwise the previous offset stays. The list reference itself is stored, so later
	/// edits by the caller move the demo centre.
	/// </summary>
	public void SetDemoDiffusionInM(float? diffusion, List<double>? offset = null)
	{
		Log.Debug("ShotDetectionSystemMock: SetDemoDiffusionInM");
		if (diffusion != null)
		{
			_demoDiffusion = diffusion.Value;
		}
		if (offset != null && offset.Count == 2)
		{
			_demoOffset = offset;
		}
	}

	public void PaperfeedMove()
	{
		Log.Debug("ShotDetectionSystemMock: PaperfeedMove");
    }


	public void SetPaperFeedValueInMm(int value)
	{
		Log.Debug("ShotDetectionSystemMock: SetPaperFeedValueInMm");
	}

	/// <summary>
	/// Sends an externally built shot down the same ShotReceived path that demo shots use.
	/// </summary>
	public void RegisterShot(ArtemisShot shot)
	{
        ShotReceived?.Invoke(this, shot);
    }

	/// <summary>
	/// Completes immediately; AvailableMaintenanceFunctions stays empty for this mock.
	/// </summary>
	public Task ExecuteMaintenanceFunction(MaintenanceFunctionParameters parameters)
	{
		Log.Debug("ShotDetectionSystemMock: No maintenance functions defined yet!");
		return Task.CompletedTask;
	}

	public void SetTargetConfiguration(double caliberInM, int targetIdent = 0)
	{
		Log.Debug("Set target Configuration CalibreInM:{Calibre} TargetIdent:{TargetIdent}", caliberInM, targetIdent);
	}
}
