using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using FsaDataRecorderStyx.Models;
using FsaDataRecorderStyx.Views;
using FsaRecorderRepository;
using Localisation.Interface;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using NorroZa.Mqtt.Kanopus.KanopusClient;
using RangeDevices.Common.Models;
using RangeOperations.Client;
using ServiceInteractions.Domain.Communicator.Mqtt;
using StyxModels;
using UtilitiesCore;

namespace FsaDataRecorderStyx.ViewModel
{
	/// <summary>
	/// View model of the main window: serves DocumentGenerator/CreateDocument while the import runs,
	/// saves every Hephaistos result into the FSA database and lists what happened.
	/// </summary>
	public class MainViewModel : ObservableObject
	{
		private readonly IServiceProvider _serviceProvider;
		private readonly IConfiguration _config;
		private readonly ILocalisation _loc;
		private readonly ILogger<MainViewModel> _logger;
		private readonly IKanopusNorroZaClient _kanopusClient;
		private readonly SynchronizationContext _uiContext;

		private MqttServiceServerCommunicator _communicator;
		private DocGenServerLib _docGenServerLib;
		private DocumentHandling _documentHandling;

		private readonly string _eventId;
		private string _laneRange;
		private string _disziplinKey;
		private bool _processDemoShots;

		public MainViewModel(IServiceProvider serviceProvider, IConfiguration config, ILocalisation loc, ILogger<MainViewModel> logger, IKanopusNorroZaClient kanopusClient)
		{
			_serviceProvider = serviceProvider;
			_config = config;
			_loc = loc;
			_logger = logger;
			_kanopusClient = kanopusClient;
			// Created on the window's thread, so list lines added from the broker's threads are
			// posted back to it; without a context (no window) they are added directly.
			_uiContext = SynchronizationContext.Current;

			_eventId = _config.GetValue<string>("AppSettings:EventId");
			_laneRange = _config.GetValue<string>("AppSettings:LaneRange");
			_disziplinKey = _config.GetValue<string>("AppSettings:DisziplinKey");
			_processDemoShots = _config.GetValue<bool>("AppSettings:ProcessDemoShots");

			StartCommand = new RelayCommand(Start);
			StopCommand = new RelayCommand(Stop);
			SettingsCommand = new RelayCommand(ShowSettings);
			RecoverAllCommand = new AsyncRelayCommand(RecoverAll);
		}

		public ObservableCollection<LogEntry> ShotImportLines { get; } = new ObservableCollection<LogEntry>();
		public ObservableCollection<LogEntry> ShooterExportLines { get; } = new ObservableCollection<LogEntry>();

		public ICommand StartCommand { get; }
		public ICommand StopCommand { get; }
		public ICommand SettingsCommand { get; }
		public ICommand RecoverAllCommand { get; }

		public void Startup()
		{
			Start();
		}

		public void OnExit()
		{
			Stop();
		}

		/// <summary>
		/// Serves DocumentGenerator/CreateDocument for the document generator service; a second
		/// Start while running does nothing.
		/// </summary>
		public void Start()
		{
			if (_communicator != null) return;

			_documentHandling = new DocumentHandling();
			_documentHandling.HephaistosResultReceived += OnHephaistosResultReceived;
			_docGenServerLib = new DocGenServerLib();
			_docGenServerLib.CreateDocument.ActionListChanged += _documentHandling.GenerateDocumentDataReceived;

			_communicator = new MqttServiceServerCommunicator(_kanopusClient, ServiceInteractionServiceNameDefinitions.DocumentGeneratorService, new SingletonPositioning());
			// Registering blocks on the client's subscriptions; run on the thread pool, their
			// continuations don't wait for the window's thread that is blocked here.
			var communicator = _communicator;
			var docGenServerLib = _docGenServerLib;
			Task.Run(() => docGenServerLib.InitializeWithCommunicator(communicator)).GetAwaiter().GetResult();

			AddLine(ShotImportLines, $"Import started (event {_eventId})");
			_logger.LogInformation("Result import started for event {EventId}", _eventId);
		}

		/// <summary>
		/// Ends the serving: the responder and its subscriptions are released.
		/// </summary>
		public void Stop()
		{
			if (_communicator == null) return;

			_docGenServerLib.CreateDocument.ActionListChanged -= _documentHandling.GenerateDocumentDataReceived;
			_documentHandling.HephaistosResultReceived -= OnHephaistosResultReceived;
			var communicator = _communicator;
			Task.Run(() => communicator.Dispose()).GetAwaiter().GetResult();
			_communicator = null;
			_docGenServerLib = null;
			_documentHandling = null;

			AddLine(ShotImportLines, "Import stopped");
			_logger.LogInformation("Result import stopped");
		}

		private void OnHephaistosResultReceived(object sender, string json)
		{
			try
			{
				var result = JsonConvert.DeserializeObject<StyxResult>(json);
				var user = result.UserSessionInformation?.UserData;
				var shooter = $"{user?.MemberId} {user?.FirstName} {user?.Name}".Trim();

				var hasDemoShots = result.Practices?.SelectMany(p => p.Groups ?? []).SelectMany(g => g.Shots ?? []).Any(s => s.Demo) ?? false;
				if (hasDemoShots && !_processDemoShots)
				{
					AddLine(ShotImportLines, $"{shooter}: demo shots, not saved");
					return;
				}

				// One scope per result, so every save works on a fresh database context.
				using var scope = _serviceProvider.CreateScope();
				var repository = scope.ServiceProvider.GetRequiredService<IFsaRepository>();
				var language = _config.GetValue<string>("AppSettings:FallbackLanguage");

				if (repository.SaveResult(_eventId, result, language, out string totalStr, out int numShots))
				{
					AddLine(ShotImportLines, $"{shooter}: total {totalStr}, {numShots} shots");
				}
				else if (repository.ResultExists(_eventId, result.Id))
				{
					AddLine(ShotImportLines, $"{shooter}: result {result.Id} already saved");
				}
				else
				{
					AddLine(ShotImportLines, $"{shooter}: shooter unknown in event {_eventId}, not saved");
				}
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Result could not be saved: {Json}", json);
				AddLine(ShotImportLines, $"Error: {ex.Message}");
			}
		}

		/// <summary>
		/// Shows the lanes of AppSettings:LaneRange as one block to choose from and recovers the
		/// chosen lanes' results.
		/// </summary>
		private async Task RecoverAll()
		{
			var lanes = NumberRange.GetNumbers(_laneRange);
			if (lanes == null || lanes.Count == 0)
			{
				AddLine(ShotImportLines, $"Lane range '{_laneRange}' is not valid");
				return;
			}

			var dlg = new DialogTargetSelect
			{
				Owner = Application.Current.MainWindow,
				TargetFrom = lanes.First(),
				TargetTo = lanes.Last(),
			};
			if (dlg.ShowDialog() != true) return;

			var first = dlg.FirstSelectedTarget;
			var last = dlg.LastSelectedTarget;
			await Task.Run(() => RecoverLanes(first, last));
		}

		/// <summary>
		/// Asks range operations for the result of each lane from firstLane to lastLane and saves it
		/// as an imported result is saved; a lane without a result or a refused request gets a line
		/// of its own.
		/// </summary>
		public async Task RecoverLanes(int firstLane, int lastLane)
		{
			var rangeOperations = _serviceProvider.GetRequiredService<IRangeOperationsClient>();
			for (var lane = firstLane; lane <= lastLane; lane++)
			{
				string json;
				try
				{
					json = (await rangeOperations.GetExerciseLaneResult(lane))?.Item?.Data;
				}
				catch (Exception ex)
				{
					_logger.LogError(ex, "Result of lane {Lane} could not be read", lane);
					AddLine(ShotImportLines, $"Lane {lane}: request refused: {ex.Message}");
					continue;
				}

				if (string.IsNullOrEmpty(json))
				{
					AddLine(ShotImportLines, $"Lane {lane}: no result");
					continue;
				}
				OnHephaistosResultReceived(this, json);
			}
		}

		private void AddLine(ObservableCollection<LogEntry> lines, string message)
		{
			var entry = new LogEntry { Timemark = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), Message = message };
			if (_uiContext == null)
			{
				lock (lines) lines.Add(entry);
			}
			else
			{
				_uiContext.Post(_ => lines.Add(entry), null);
			}
		}

		/// <summary>
		/// Shows the settings the program reads and saves them to appsettings.json; the
		/// database server takes effect after a restart, as the dialog says.
		/// </summary>
		private void ShowSettings()
		{
			var language = _config.GetValue<string>("AppSettings:FallbackLanguage");
			var dlg = new DialogSettings(_loc)
			{
				Owner = Application.Current.MainWindow,
				SqlServerInstance = _config.GetValue<string>("AppSettings:SqlServerInstanceName"),
				ProcessDemoShots = _processDemoShots,
				LaneRange = _laneRange,
				DisziplinKey = _disziplinKey,
				CurrLanguage = language,
			};
			if (dlg.ShowDialog() != true) return;

			AppSettingsUpdater.SetValue("AppSettings:SqlServerInstanceName", dlg.SqlServerInstance);
			AppSettingsUpdater.SetValue("AppSettings:ProcessDemoShots", dlg.ProcessDemoShots.ToString());
			AppSettingsUpdater.SetValue("AppSettings:LaneRange", dlg.LaneRange);
			AppSettingsUpdater.SetValue("AppSettings:DisziplinKey", dlg.DisziplinKey);
			AppSettingsUpdater.SetValue("AppSettings:FallbackLanguage", dlg.CurrLanguage);

			_processDemoShots = dlg.ProcessDemoShots;
			_laneRange = dlg.LaneRange;
			_disziplinKey = dlg.DisziplinKey;
		}
	}
}
