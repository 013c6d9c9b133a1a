/*
 * Runs a queue of events for a controller and handles them one at a time on a background loop that
 * the constructor starts. EnqueueEvent adds to the queue. The loop strips this controller's own id
 * from each receiver, awaits the derived ProcessEvent, and turns any failure into error events and
 * log entries. Child controllers registered under an alias send their events and data changes back
 * into this same queue, with the sender renamed to the alias. Events addressed to an alias are
 * rewritten and handed to that child. Data and view data are stored before their change events are
 * raised.
 */
using Hephaistos.Common.Exceptions;
using Hephaistos.Common.Interfaces;
using Hephaistos.Common.Models;
using Telvedor.ErrorHandling;
using Newtonsoft.Json;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Hephaistos.Controller
{
    public abstract class HephaistosControllerAbstract : IHephaistosController
    {
        /// <summary>
        /// Keeps the spooler loop running; the constructor sets it before the loop starts, and the
        /// loop checks it on every pass.
        /// </summary>
        bool _eventSpoolerRunning;

        public event EventHandler<HephaistosEvent> ControllerEventFired;
        public event EventHandler<string> ControllerDataChanged;
        public event EventHandler<string> ControllerViewDataChanged;
        public event EventHandler<HephaistosControllerEventProcessed> ControllerEventProcessed;
        public event EventHandler<HephaistosError> ControllerErrorFired;
        public string ControllerId { get; protected set; } = string.Empty;

        public string CurrentControllerData { get; protected set; } = string.Empty;
        public string CurrentControllerViewData { get; protected set; } = string.Empty;

        /// <summary>
        /// Child controllers keyed by the alias given at registration;
        /// CheckAndTrySendEventToChildController matches this alias as a prefix of receivers.
        /// </summary>
        Dictionary<string, IHephaistosController> _childControllers = new Dictionary<string, IHephaistosController>();
        /// <summary>
        /// Reverse lookup from a child's ControllerId to its alias, used to rename senders on the
        /// way up and receivers on the way down.
        /// </summary>
        Dictionary<string, string> _childControllersIdToNameMap = new Dictionary<string, string>();
        /// <summary>
        /// A concurrent queue because EnqueueEvent can be called from any thread while the spooler
        /// task dequeues.
        /// </summary>
        ConcurrentQueue<HephaistosEvent> _eventQueue = new ConcurrentQueue<HephaistosEvent>();

        public HephaistosControllerAbstract()
        {
            _eventSpoolerRunning = true;
            // Starts the loop on the thread pool without awaiting it, so it can run while derived
            // constructors are still setting ControllerId.
            Task.Run(async () => await EventSpooler());
        }

        public void EnqueueEvent(HephaistosEvent controllerEvent)
        {
            Log.Verbose("{class}: enqueued controller event {id}/{type}", this.GetType().Name, controllerEvent.Id, controllerEvent.EventType);
            // Only queues the event, so the caller never gets a result or an exception from
            // ProcessEvent.
            _eventQueue.Enqueue(controllerEvent);
        }

        public virtual void SetControllerFilter(string controllerFilter)
        {
            // Keeps the part before the first slash and replaces the rest. Example: ControllerId
            // "Door/Left" with filter "Right" becomes "Door/Right"; an empty ControllerId gives
            // "/Right".
            var split = ControllerId.Split('/');
            this.ControllerId = split[0] + "/" + controllerFilter;
        }

        private async Task EventSpooler()
        {
            // The next event is dequeued only after ProcessEvent for the current one has finished,
            // so events are handled in queue order.
            while (_eventSpoolerRunning)
            {
                HephaistosEvent? controllerEvent;
                if (_eventQueue.TryDequeue(out controllerEvent))
                {
                    // The result is tied to the incoming event through its Id and is marked failed
                    // only in the catch block.
                    var eventResult = new HephaistosControllerEventProcessed() { CorrelationId = controllerEvent.Id };

                    // Makes the receiver relative to this controller. Example: ControllerId
                    // "Door/Left" with receiver "Door/Left/Motor" gives "Motor", and a receiver
                    // equal to the id becomes empty; any other receiver is left unchanged.
                    if (controllerEvent.Receiver.StartsWith(ControllerId))
                    {
                        controllerEvent.Receiver = controllerEvent.Receiver.Substring(ControllerId.Length).TrimStart('/');
                    }
                    try
                    {
                        await ProcessEvent(controllerEvent);
                    }
                    catch (Exception e)
                    {
                        eventResult.Succeeded = false;
                        eventResult.Exception = e.ToString();
                        // A failed component setup also raises a ComponentSetupFailed event from
                        // this controller, in addition to the error below.
                        if (e is HephaistosSetupComponentFailedException)
                        {
                            ControllerEventFired?.Invoke(
                                this,
                                new HephaistosEvent() { Sender = ControllerId, EventType = "ComponentSetupFailed", }
                            );
                        }
                        var innerMessage = (e.InnerException != null) ? " (" + e.InnerException.Message + ")" : string.Empty;

                        ControllerErrorFired?.Invoke(
                            this,
                            new HephaistosError()
                            {
                                CorrelationId = controllerEvent.Id,
                                Sender = ControllerId,
                                HephaistosEventType = controllerEvent.EventType,
                                ErrorMessage = e.Message + innerMessage,
                                Exception = "Exception in " + ControllerId + "::ProcessEvent for Event: " + JsonConvert.SerializeObject(controllerEvent, Formatting.Indented)
                            }
                        );
                        // Events with an empty Id get no processed notification in the finally
                        // block, so their failures are also reported to the application-wide error
                        // handler.
                        if (controllerEvent.Id == Guid.Empty)
                        {
                            BravorioErrorHandler.GetInstance().FireApplicationError(
                                new BravorioApplicationError()
                                {
                                    BravorioErrorCode = BravorioErrorCodes.GenericExerciseFailure,
                                    CustomDescription = e.Message
                                }
                            );
                        }
                        Log.Error(e, "Exception in Process Event of Controller {ControllerId} with Event: {Event}", ControllerId, JsonConvert.SerializeObject(controllerEvent, Formatting.Indented));
                    }
                    finally
                    {
                        // Runs on success and on failure; only events with a non-empty Id produce
                        // a processed notification, which carries their Id as the correlation Id.
                        if (controllerEvent.Id != Guid.Empty)
                        {
                            ControllerEventProcessed?.Invoke(this, eventResult);
                        }
                    }
                }
                else
                {
                    // An empty queue is polled every 100 ms instead of blocking, so a newly queued
                    // event can wait up to that long.
                    await Task.Delay(100);
                }
            }
        }

        protected void RegisterChildController(string controllerName, IHephaistosController controller)
        {
            // Logs an error when the alias is a plain prefix of the child's id. Example: alias
            // "Motor" is logged for id "MotorX/1" but accepted for "MotorController/1".
            if (controller.ControllerId.StartsWith(controllerName) && !controller.ControllerId.StartsWith(controllerName + "Controller"))
            {
                Log.Error("You are registering a Child Controller with an alias that conflicts with the controllerId alias: {alias} controllerId: {ControllerId}", controllerName, controller.ControllerId);
            }

            // Registering an alias again first detaches the old controller's handlers, so the old
            // controller stops feeding this one.
            if (_childControllers.ContainsKey(controllerName))
            {
                Log.Information("there is allready a controller registered as {ControllerName} that will be replaced.", controllerName);
                var oldController = _childControllers[controllerName];
                oldController.ControllerEventFired -= ChildEventFired;
                oldController.ControllerDataChanged -= ChildControllerDataChangeReceived;
                oldController.ControllerEventProcessed -= ChildControllerEventProcessed;
                oldController.ControllerErrorFired -= ChildControllerErrorFired;
            }
            _childControllers[controllerName] = controller;
            // The handlers below look the child's alias up through this entry.
            _childControllersIdToNameMap[controller.ControllerId] = controllerName;
            controller.ControllerEventFired += ChildEventFired;
            controller.ControllerDataChanged += ChildControllerDataChangeReceived;
            controller.ControllerEventProcessed += ChildControllerEventProcessed;
            controller.ControllerErrorFired += ChildControllerErrorFired;
        }

        private void ChildControllerErrorFired(object? sender, HephaistosError e)
        {
            // Changes the same error object, adding this controller's id as a prefix. Example:
            // parent "Door" and child sender "Motor" give "Door:Motor".
            e.Sender = ControllerId + ":" + e.Sender;
            ControllerErrorFired?.Invoke(this, e);
        }

        private void ChildEventFired(object? sender, HephaistosEvent e)
        {
            // Child events are not raised directly; they are queued here and so pass through this
            // controller's ProcessEvent like any other event.
            EnqueueEvent(CloneAndMapSender(sender as IHephaistosController, e));
        }

        private void ChildControllerDataChangeReceived(object? sender, string e)
        {
            var controller = sender as IHephaistosController;
            // Turns a child's data change into a ControllerDataChanged event sent under the
            // child's alias; the lookup needs the sender to be a registered child.
            EnqueueEvent(new HephaistosEvent() { Sender = _childControllersIdToNameMap[controller.ControllerId], EventType = "ControllerDataChanged", Payload = e });
        }

        private void ChildControllerEventProcessed(object? sender, HephaistosControllerEventProcessed e)
        {
            ControllerEventProcessed?.Invoke(this, e);
        }

        private HephaistosEvent CloneAndMapSender(IHephaistosController? sender, HephaistosEvent controllerEvent)
        {
            // Only the type, sender, receiver and payload are copied; the Id is not, so the copy
            // starts with whatever Id a new HephaistosEvent has.
            HephaistosEvent hephaistosEvent = new HephaistosEvent()
            {
                EventType = controllerEvent.EventType,
                Sender = controllerEvent.Sender,
                Receiver = controllerEvent.Receiver,
                Payload = controllerEvent.Payload
            };
            // An empty sender becomes the child's alias, and a sender that starts with the child's
            // id has that id replaced by the alias. Example: id "MotorController/1", alias
            // "Motor", sender "MotorController/1/Encoder" gives "Motor/Encoder".
            if (string.IsNullOrEmpty(controllerEvent.Sender))
            {
                hephaistosEvent.Sender = _childControllersIdToNameMap[sender.ControllerId];
            }
            else if (controllerEvent.Sender.StartsWith(sender.ControllerId))
            {
                hephaistosEvent.Sender = _childControllersIdToNameMap[sender.ControllerId] + controllerEvent.Sender.Substring(sender.ControllerId.Length);
            }
            return hephaistosEvent;
        }

        protected bool CheckAndTrySendEventToChildController(HephaistosEvent controllerEvent)
        {
            // Returning false tells the caller to handle the event itself; this happens for an
            // empty receiver and for a receiver that matches no alias.
            if (string.IsNullOrEmpty(controllerEvent.Receiver))
            {
                return false;
            }

            // The longest alias that prefixes the receiver wins. Example: with aliases "Motor" and
            // "MotorBrake", the receiver "MotorBrake/Release" picks "MotorBrake".
            var namedChildController = _childControllers.Keys.OrderByDescending(x => x.Length).FirstOrDefault(x => controllerEvent.Receiver.StartsWith(x));
            if (string.IsNullOrEmpty(namedChildController))
            {
                return false;
            }
            var childController = _childControllers[namedChildController];
            // Changes the passed-in event: its sender gets this controller's id as a prefix.
            controllerEvent.Sender = ControllerId + "/" + controllerEvent.Sender;
            // Swaps the alias for the child's id so that the child's spooler can strip it.
            // Example: alias "MotorBrake", id "Brake/Main", receiver "MotorBrake/Release" becomes
            // "Brake/Main/Release", which the child sees as "Release".
            controllerEvent.Receiver = childController.ControllerId + controllerEvent.Receiver.Substring(_childControllersIdToNameMap[childController.ControllerId].Length);
            childController.EnqueueEvent(controllerEvent);
            return true;
        }

        protected void FireControllerEvent(HephaistosEvent e)
        {
            ControllerEventFired?.Invoke(this, e);
        }

        protected void FireControllerError(HephaistosError e)
        {
            ControllerErrorFired?.Invoke(this, e);
        }

        protected void FireControllerEventProcessed(HephaistosControllerEventProcessed e)
        {
            ControllerEventProcessed?.Invoke(this, e);
        }

        protected void FireControllerDataChangedEvent(string componentData)
        {
            // The value is stored before the event is raised, so handlers that read
            // CurrentControllerData see the new value.
            CurrentControllerData = componentData;
            ControllerDataChanged?.Invoke(this, componentData);
        }
        protected void FireControllerViewDataChangedEvent(string viewData)
        {
            CurrentControllerViewData = viewData;
            ControllerViewDataChanged?.Invoke(this, viewData);
        }

        /// <summary>
        /// Called only by the spooler, one event at a time, with the receiver already relative to
        /// this controller; the spooler catches and reports any exception thrown here.
        /// </summary>
        protected abstract Task ProcessEvent(HephaistosEvent controllerEvent);
    }
}
