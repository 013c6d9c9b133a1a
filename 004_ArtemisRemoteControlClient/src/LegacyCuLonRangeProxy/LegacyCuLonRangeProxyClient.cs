/*
 * Connects a remote-control client to an exercise controller over one MQTT communicator, built
 * with the "exercise" argument and the lane taken from the configured device index. The
 * constructor does all the wiring. Incoming view-data JSON becomes CurrentExerciseViewData and is
 * re-raised as ExerciseViewDataChanged. Cross-shot controller events are deserialized and
 * re-raised as CrossShotDetected. Print-stream text is forwarded only after ConnectToPrintStream
 * is called. Outgoing commands are enqueued as events on the same controller client.
 */
using System;
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.ProjectSettings;
using Artemis.ComponentLibrary.Common.Models.EventPayloads;
using Artemis.ServiceInteractionLibraries.ExerciseControllerLibrary;
using Hephaistos.Common.Models;
using Hephaistos.Controller;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using RangeDevices.Common.Models;
using RangeDevices.MinionSupport;
using ServiceInteractions.Domain;
using ServiceInteractions.Domain.Communicator.Mqtt;
using NorroZa.Mqtt.Kanopus.KanopusClient;

namespace Artemis.RemoteControl.Client.LegacyCuLonRangeProxy
{
    public class LegacyCuLonRangeProxyClient : ILegacyCuLonRangeProxyClient, IExerciseControllerClient
    {
        HephaistosControllerMqttClient _hephaistosControllerClient;
        ExerciseControllerClientLibrary _exerciseControllerLibrary;
        private readonly IKanopusNorroZaClient _kanopusNorroZaClient;
        private readonly IOptions<ArtemisCommonSettings> _options;
        private MqttExplicitSubscriptionClientCommunicator _mqttExplicitSubscriptionClientCommunicator;
        public event EventHandler<ExerciseViewData> ExerciseViewDataChanged;
        public event EventHandler<string> PrintStreamDataReceived;
        public event EventHandler<ArtemisShot> CrossShotDetected;
        public ExerciseViewData CurrentExerciseViewData { get; private set; }

        private bool _connectedToViewData = false;
        /// <summary>
        /// Set once the print-stream handler is attached, so repeated ConnectToPrintStream calls do
        /// not subscribe again.
        /// </summary>
        private bool _connectedToPrintStream = false;
        private bool _connectedToExerciseCommandButtons = false;
        public LegacyCuLonRangeProxyClient(IKanopusNorroZaClient kanopusNorroZaClient, IOptions<ArtemisCommonSettings> options)
        {
            _kanopusNorroZaClient = kanopusNorroZaClient;
            _options = options;
            InitConnection();
        }

        private void InitConnection()
        {
            // The controller client and the exercise library share this one communicator, so both
            // use the same connection and lane positioning.
            _mqttExplicitSubscriptionClientCommunicator = new MqttExplicitSubscriptionClientCommunicator(
                _kanopusNorroZaClient,
                "exercise",
                new Positioning()
                {
                    Lane = _options.Value.DeviceIndex,
                });
            _hephaistosControllerClient = new HephaistosControllerMqttClient(_mqttExplicitSubscriptionClientCommunicator);
            _exerciseControllerLibrary = new ExerciseControllerClientLibrary();
            _exerciseControllerLibrary.InitializeWithCommunicator(_mqttExplicitSubscriptionClientCommunicator);
          
            // Handlers are attached before the two subscriptions, so view data and events that
            // arrive once the subscriptions are in place reach them.
            _hephaistosControllerClient.ConnectToController();
            _hephaistosControllerClient.ControllerViewDataChanged += ExerciseViewDataChangeReceived; ;
            _hephaistosControllerClient.ControllerEventFired += ControllerEventFired;
            _hephaistosControllerClient.SubscribeToViewData();
            _hephaistosControllerClient.SubscribeToEventFeed();
        }


        public void ConnectToPrintStream()
        {
            // Without this guard, each call would add another handler, and every print line would
            // be raised once per call.
            if (!_connectedToPrintStream)
            {
                _exerciseControllerLibrary.SubscribeToPrintStream();
                _exerciseControllerLibrary.PrintStreamEvent.EventRaised += (sender, e) =>
                {
                    PrintStreamDataReceived?.Invoke(this, e.Event.PrintData);
                };
                _connectedToPrintStream = true;
            }
        }


        private void ExerciseViewDataChangeReceived(object sender, string e)
        {
            // A null or empty payload is ignored, so CurrentExerciseViewData keeps its previous
            // value and no change event fires.
            if (string.IsNullOrEmpty(e))
            {
                return;
            }

            // The property is updated before the event is raised, so handlers reading
            // CurrentExerciseViewData see the new data.
            CurrentExerciseViewData = JsonConvert.DeserializeObject<ExerciseViewData>(e);
            ExerciseViewDataChanged?.Invoke(this, CurrentExerciseViewData);
        }

        private void ControllerEventFired(object sender, HephaistosEvent controllerEvent)
        {
            // Every other event type from the controller is ignored; only this type carries a shot
            // as a JSON payload.
            if (controllerEvent.EventType == "Artemis.Target.CrossShotReceived")
            {
                CrossShotDetected?.Invoke(this, JsonConvert.DeserializeObject<ArtemisShot>(controllerEvent.Payload));
            }
        }

        public void SendBarcode(string barcode, bool includesCrC)
        {
            // The barcode and its CRC flag travel as a JSON payload in an event addressed to the
            // receiver "Controller".
            _hephaistosControllerClient.EnqueueEvent(new HephaistosEvent()
            {
                EventType = "Artemis.SendBarcode",
                Receiver = "Controller",
                Payload = JsonConvert.SerializeObject(new ExecuteBarcodePayload() { IncludesCrC = includesCrC, Barcode = barcode })
            });
        }

        public void SimulateSingleShot()
        {
            // This command sends only the event type string, with no receiver or payload set.
            _hephaistosControllerClient.EnqueueEvent(new HephaistosEvent()
            {
                EventType = "Artemis.SimulatSingleShot",
            });
        }
    }
}
