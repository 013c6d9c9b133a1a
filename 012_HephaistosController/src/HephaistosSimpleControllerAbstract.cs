/*
 * Keeps one main component per controller and routes events to it: ProcessEvent treats events
 * addressed to "Controller" as lifecycle commands (setup, stop, suspend, finalize, correlation id)
 * and forwards every other event to the current component when one exists. Setup first tears down
 * any existing component. It then builds a new one through the component factory from backup data,
 * the default definition or the given definition. It passes it AdditionalConfigurationData, wires
 * its four events and starts it. Result data, view data, errors and events from the component flow
 * back through the private handlers into the base controller's Fire methods, and lifecycle changes
 * are announced as "ComponentStatusChanged" events carrying CurrentControllerData.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Hephaistos.Common.Exceptions;
using Hephaistos.Common.Interfaces;
using Hephaistos.Common.Models;
using Hephaistos.Common.Models.EventPayloads;
using Serilog;
using Hephaistos.Common.ResultData;

namespace Hephaistos.Controller
{
    /// <summary>
    /// Subclasses supply the two abstract event hooks and may set DefaultComponentDefinition and
    /// AdditionalConfigurationData before a setup event arrives.
    /// </summary>
    public abstract class HephaistosSimpleControllerAbstract : HephaistosControllerAbstract
    {
        /// <summary>
        /// Null when no component is set up; set back to null after suspend, finalize or a failed
        /// setup, so every other use in ProcessEvent checks for null first.
        /// </summary>
        protected IHephaistosComponent MainComponent;
        private readonly IHephaistosComponentFactory _componentFactory;

        private new const string MainComponentDefinitionIdString = "MainComponentDefinitionId";

        /// <summary>
        /// Set after a successful setup so that only the first result data from the new component
        /// fires the Initialized status change; the result data handler clears it again.
        /// </summary>
        private bool _newComponentInitialized;

        /// <summary>
        /// Receives events the component itself addresses to "Controller".
        /// </summary>
        protected abstract void ProcessInternalControllerEvent(HephaistosEvent controllerEvent);
        /// <summary>
        /// Receives events addressed to "Controller" whose type matches none of the lifecycle
        /// commands handled in ProcessEvent.
        /// </summary>
        protected abstract void ProcessExternalControllerEvent(HephaistosEvent controllerEvent);

        /// <summary>
        /// Definition id used when a setup event asks for the default component; if it is left
        /// empty, such a setup throws.
        /// </summary>
        protected string DefaultComponentDefinition = string.Empty;

        /// <summary>
        /// Handed to each new component at setup; the setup path overwrites the correlation id and
        /// suspendable keys every time, so values a subclass puts under those keys are replaced.
        /// </summary>
        protected Dictionary<string, string> AdditionalConfigurationData = new Dictionary<string, string>();
        
        protected HephaistosSimpleControllerAbstract(IHephaistosComponentFactory componentFactory)
        {
            _componentFactory = componentFactory;
        }

        protected override async Task ProcessEvent(HephaistosEvent controllerEvent)
        {
            Log.Verbose("Controller:" + ControllerId +" Processing Event " + JsonConvert.SerializeObject(controllerEvent, Formatting.Indented));

            // Only the exact receiver "Controller" is treated as a command; any other receiver
            // goes to the component.
            if ("Controller".Equals(controllerEvent.Receiver))
            {
                if ("SetupComponent".Equals(controllerEvent.EventType))
                {
                    // Subclasses can refuse a setup by overriding IsReadyForNewComponent; the
                    // default returns true.
                    if (!await IsReadyForNewComponent())
                    { 
                        throw new HephaistosException(GetType().Name+ ": " + ControllerId + ": Not ready to setup new component!");
                    }
                    var setupEvent = JsonConvert.DeserializeObject<SetupComponentPayload>(controllerEvent.Payload);
                    
                    // A setup needs at least one source: the default flag, a definition or backup
                    // data. When several are given, backup data wins over the default flag, which
                    // wins over the plain definition, as the branch order below shows.
                    if (!setupEvent.SetupDefaultComponent && string.IsNullOrEmpty(setupEvent.SetupDefinition) && string.IsNullOrEmpty(setupEvent.BackupData))
                    {
                        throw new HephaistosException("No definition or invalid setup comnpnent event without any valid setup information.");
                    }


                    if (MainComponent != null)
                    {
                        // The old component must agree to abort before it is replaced; if it
                        // refuses, the exception leaves the old component in place and still
                        // wired.
                        var abortSuccessInformation = await MainComponent.AbortComponentIfPossible();
                        if (!abortSuccessInformation.Success)
                        {
                            throw new HephaistosCurrentComponentNotAbortableException(MainComponent.Name, abortSuccessInformation.FailureReason);
                        }
                        
                        // Stop and finalize run before unsubscribing, so anything raised during
                        // shutdown still reaches the handlers and the Finalized status carries the
                        // latest CurrentControllerData.
                        MainComponent.Stop();
                        MainComponent.FinalizeComponent();
                        MainComponent.ComponentDataChanged -= MainComponentResultDataChanged;
                        MainComponent.ComponentEventFired -= MainComponentEventFired;
                        MainComponent.ComponentErrorFired -= MainComponentErrorFired;
                        MainComponent.ComponentViewDataChanged -= MainComponentViewDataChanged;
                        FireComponentStatusChanged(ComponentStatusChangeType.Finalized);
                    }

                    try
                    {
                        // Stored as strings because the dictionary maps string to string; a
                        // Suspendable of true becomes "True".
                        AdditionalConfigurationData["Hephaistos.Configuration.CorrelationId"] = setupEvent.CorrelationId.ToString();
                        AdditionalConfigurationData["Hephaistos.Configuration.Suspendable"] = setupEvent.Suspendable.ToString();
                        
                        if (!string.IsNullOrEmpty(setupEvent.BackupData))
                        {
                            // The backup JSON is parsed only to learn which definition id to
                            // create; the full string is then handed to the new component to
                            // restore its state.
                            var backupDataObject = JsonConvert.DeserializeObject<HephaistosComponentResultData>(
                                setupEvent.BackupData);
                            MainComponent = await _componentFactory.CreateComponent(backupDataObject.ComponentDefinitionId);
                            // In every branch configuration is applied right after creation and
                            // before the backup restore or sub component setup.
                            await MainComponent.ConfigureWithAdditionalData(AdditionalConfigurationData);
                            await MainComponent.InitializeDataFromBackup(setupEvent.BackupData);
                        }
                        else if (setupEvent.SetupDefaultComponent)
                        {
                            if (string.IsNullOrEmpty(DefaultComponentDefinition))
                            {
                                throw new HephaistosException("SimpleController: an Event to setup a Default Component received but no definition is set");
                            }
                            MainComponent = await _componentFactory.CreateComponent(DefaultComponentDefinition);
                            await MainComponent.ConfigureWithAdditionalData(AdditionalConfigurationData);
                            // If the check fails, the exception thrown below is caught by the
                            // handler after this block, which also clears MainComponent.
                            if (MainComponent is not IDefaultHephaistosComponent defaultComponent)
                            {
                                throw new HephaistosException($"SimpleController: Default component {MainComponent.GetType()} does not implement IDefaultHephaistosComponent");
                            }
                            // In this branch SetupDefinition describes the sub components, not the
                            // main component, and may be empty.
                            defaultComponent.SetupSubComponents(setupEvent.SetupDefinition);
                        }
                        else
                        {
                            MainComponent = await _componentFactory.CreateComponent(setupEvent.SetupDefinition);
                            await MainComponent.ConfigureWithAdditionalData(AdditionalConfigurationData);
                        }
                    }
                    catch (HephaistosException e)
                    {
                        // Any failure leaves the controller with no component; controller
                        // exceptions are rethrown as they are, others are wrapped with the
                        // controller id.
                        MainComponent = null;
                        throw e;
                    }
                    catch (Exception e)
                    {
                        MainComponent = null;
                        throw new HephaistosException(this.GetType().Name+": "+ControllerId + ": Could not create MainComponent!",e);
                    }

                    // Handlers are wired only after creation succeeded, and before Start so that
                    // events the component raises on start are not lost.
                    MainComponent.ComponentDataChanged += MainComponentResultDataChanged;
                    MainComponent.ComponentEventFired += MainComponentEventFired;
                    MainComponent.ComponentErrorFired += MainComponentErrorFired;
                    MainComponent.ComponentViewDataChanged += MainComponentViewDataChanged;
                    _newComponentInitialized = true;
                    // Clears the old component's data so none of it is reported for the new
                    // component before its first result arrives.
                    CurrentControllerData = string.Empty;

                    MainComponent.Start();
                }
                else if ("StopComponent".Equals(controllerEvent.EventType))
                {
                    if (MainComponent != null)
                    {
                        // Stop only halts the component; it stays wired and kept, so a later setup
                        // still aborts and finalizes it.
                        MainComponent.Stop();
                    }
                }
                else if ("SuspendComponent".Equals(controllerEvent.EventType))
                {
                    if (MainComponent != null)
                    {
                        // Unlike finalize, suspend unsubscribes before stopping, so anything the
                        // component raises while stopping is not forwarded and the Suspended
                        // status carries the data saved before the stop.
                        MainComponent.ComponentDataChanged -= MainComponentResultDataChanged;
                        MainComponent.ComponentEventFired -= MainComponentEventFired;
                        MainComponent.ComponentErrorFired -= MainComponentErrorFired;
                        MainComponent.ComponentViewDataChanged -= MainComponentViewDataChanged;

                        MainComponent.Stop();
                        MainComponent.FinalizeComponent();
                        FireComponentStatusChanged(ComponentStatusChangeType.Suspended);

                        MainComponent = null;
                        CurrentControllerData = string.Empty;
                        CurrentControllerViewData = string.Empty;
                    }
                }
                else if ("FinalizeComponent".Equals(controllerEvent.EventType))
                {
                    if (MainComponent != null)
                    {
                        MainComponent.Stop();
                        MainComponent.FinalizeComponent();
                        MainComponent.ComponentDataChanged -= MainComponentResultDataChanged;
                        MainComponent.ComponentEventFired -= MainComponentEventFired;
                        MainComponent.ComponentErrorFired -= MainComponentErrorFired;
                        MainComponent.ComponentViewDataChanged -= MainComponentViewDataChanged;
                        FireComponentStatusChanged(ComponentStatusChangeType.Finalized);

                        MainComponent = null;
                        CurrentControllerData = string.Empty;
                        CurrentControllerViewData = string.Empty;
                    }
                }
                else if ("SetCorrelationId".Equals(controllerEvent.EventType))
                {
                    if (MainComponent != null)
                    {
                        // The component handles the correlation id event itself, and the status
                        // change is announced only when a component exists.
                        await MainComponent.ProcessEvent(controllerEvent);
                        FireComponentStatusChanged(ComponentStatusChangeType.CorrelationIdSet);
                    }
                }
                else
                {
                    ProcessExternalControllerEvent(controllerEvent);
                }
            }
            else
            {
                // Events for any other receiver are dropped when no component is set up.
                if(MainComponent != null)
                    await MainComponent.ProcessEvent(controllerEvent);
            }
        }

        private void MainComponentResultDataChanged(object sender, string resultData)
        {
            // Stores the latest result first so the Initialized status, sent once per setup,
            // carries this same data; the data changed event follows.
            CurrentControllerData = resultData;
            if (_newComponentInitialized)
            {
                _newComponentInitialized = false;
                FireComponentStatusChanged(ComponentStatusChangeType.Initialized);
            }
            FireControllerDataChangedEvent(resultData);
        }

        private void MainComponentViewDataChanged(object sender, string viewData)
        {
            FireControllerViewDataChangedEvent(viewData);
        }

        private void MainComponentEventFired(object sender, HephaistosEvent e)
        {
            // Routing by receiver: "Controller" goes to the subclass hook, "Self" back into this
            // controller's own queue, anything else to a child controller if one takes it,
            // otherwise up as a controller event.
            if ("Controller".Equals(e.Receiver))
            {
                ProcessInternalControllerEvent(e);
            }
            else if ("Self".Equals(e.Receiver))
            {
                EnqueueEvent(e);
            }
            else
            {
                if (!CheckAndTrySendEventToChildController(e))
                {
                    FireControllerEvent(e);
                }
            }
        }

        private void MainComponentErrorFired(object sender, HephaistosError e)
        {
            // Prefixes the sender with the controller id, so sender "Timer" on controller "C1"
            // becomes "C1/Timer"; the error object itself is changed before it is passed on.
            e.Sender = ControllerId + "/" + e.Sender;
            FireControllerError(e);
        }

        protected void FireComponentStatusChanged(ComponentStatusChangeType newStatus)
        {
            // The status and CurrentControllerData are serialized to JSON and sent as the event's
            // Payload string.
            FireControllerEvent(new HephaistosEvent()
            {
                Sender = ControllerId,
                EventType = "ComponentStatusChanged",
                Payload = JsonConvert.SerializeObject(new ComponentStatusChangedPayload()
                {
                    StatusChange = newStatus,
                    ComponentData = CurrentControllerData
                })
            });
        }
        
        /// <summary>
        /// Override to delay or refuse setups; returning false makes ProcessEvent throw before the
        /// current component is touched.
        /// </summary>
        protected virtual async Task<bool> IsReadyForNewComponent()
        {
            return true;
        }
    }
}
