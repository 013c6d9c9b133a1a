/*
 * Owns one sub-controller per filter, all created from one type through dependency injection, and
 * routes each incoming event by its receiver. A receiver of "Container" goes to the derived
 * ProcessContainerEvent. An empty receiver or "Controller" is sent to every sub-controller. Any
 * other receiver is alias-mapped if a map is set, then sent to the sub-controller with the longest
 * matching filter prefix. Events, errors, data changes and processed results from sub-controllers
 * are raised from this container, with senders mapped back to aliases. SetupSubControllers clears
 * the alias map, so SetSubControllerMap has to be called after it.
 */
using Hephaistos.Common.Exceptions;
using Hephaistos.Common.Interfaces;
using Hephaistos.Common.Models;
using Microsoft.Extensions.DependencyInjection;
using Telvedor.ErrorHandling;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Hephaistos.Controller
{
    public abstract class HephaistosControllerContainerAbstract : HephaistosControllerAbstract, IHephaistosControllerContainer
    {
        /// <summary>
        /// Used only for remote sub-controllers, which connect with the id SubControllerId + "/" +
        /// filter.
        /// </summary>
        protected string SubControllerId = string.Empty;
        /// <summary>
        /// A null map means no mapping in either direction; entries are searched in list order.
        /// </summary>
        private List<AliasToFilterModel>? _subControllerAliasToFilterMap;
        private readonly Type _subControllerType;
        /// <summary>
        /// Sub-controllers keyed by their filter, the prefix that receivers are matched against.
        /// </summary>
        protected readonly Dictionary<string, IHephaistosController> _subControllerDictionary = new Dictionary<string, IHephaistosController>();

        /// <summary>
        /// When true, an unmatched receiver throws, and the base spooler reports that as an error;
        /// when false, the event is dropped.
        /// </summary>
        protected bool _throwExceptionsOnNotExistingSubController = true;
        private readonly IServiceProvider _serviceProvider;

        public HephaistosControllerContainerAbstract(Type subControllerType, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _subControllerType = subControllerType;
        }

        protected abstract Task ProcessContainerEvent(HephaistosEvent containerEvent);

        protected override async Task ProcessEvent(HephaistosEvent controllerEvent)
        {
            // The base spooler has already made this receiver relative to the container.
            var eventReceiver = controllerEvent.Receiver;
            bool isBroadcast = true;
            IHephaistosController? choosenSubController = null;

            if (eventReceiver.Equals("Container"))
            {
                await ProcessContainerEvent(controllerEvent);
                return;
            }
            else if (!string.IsNullOrEmpty(eventReceiver) && !eventReceiver.Equals("Controller"))
            {
                var filter = eventReceiver;
                string namedSubController;

                // Alias mapping to find controllerType in sub-controllers
                if (_subControllerAliasToFilterMap != null)
                {
                    var oldFilter = filter;
                    // The first alias that prefixes the receiver is swapped for its filter.
                    // Example: alias "L", filter "Left", receiver "L/Open" becomes "Left/Open";
                    // a receiver that already names the filter ("Left/Open") stays as it is.
                    var map = _subControllerAliasToFilterMap.FirstOrDefault(x => filter.StartsWith(x.Alias) && !filter.StartsWith(x.Filter));
                    if (map != null)
                    {
                        filter = filter.Substring(map.Alias.Length);
                        filter = map.Filter + filter;
                        Log.Verbose("HephaistosControllerContainerAbstract: Mapped filter {oldfilter} to {newfilter}", oldFilter, filter);
                    }
                }

                // The longest matching filter wins. Example: with filters "Left" and "LeftRear",
                // the receiver "LeftRear/Open" picks "LeftRear".
                namedSubController = _subControllerDictionary.Keys.OrderByDescending(x => x.Length).FirstOrDefault(x => filter.StartsWith(x));

                if (namedSubController == null)
                {
                    if (_throwExceptionsOnNotExistingSubController)
                    {
                        throw new HephaistosException(this.GetType().Name + ": no Controller found for Filter: " + filter);
                    }
                    return;
                }

                // The chosen sub-controller gets the mapped receiver, with the filter prefix still
                // in it.
                controllerEvent.Receiver = filter;
                choosenSubController = _subControllerDictionary[namedSubController];
                isBroadcast = false;
            }
            if (isBroadcast)
            {
                foreach (var controller in _subControllerDictionary.Values)
                {
                    // Each sub-controller gets its own Clone() result rather than the one shared
                    // instance.
                    controller.EnqueueEvent(controllerEvent.Clone() as HephaistosEvent);
                }
            }
            else if (choosenSubController != null)
            {
                choosenSubController.EnqueueEvent(controllerEvent);
            }
            else
            {
                Log.Warning("{GetType().Name}: Could not route event {@Event}", controllerEvent);
            }
        }

        /// <summary>
        /// Sets the sub controller map. This is used to map aliases in event receivers to sub controller filters.
        /// </summary>
        /// <param name="subControllerMap">The sub controller map.</param>
        public void SetSubControllerMap(List<AliasToFilterModel> subControllerMap)
        {
            _subControllerAliasToFilterMap = subControllerMap;
        }

        public void SetupSubControllers(List<string> subControllerFilters)
        {
            // Clears the alias map, so a map set before this call no longer applies.
            _subControllerAliasToFilterMap = null;
            if (_subControllerDictionary != null)
            {
                // Filters that already exist are kept and struck from the list to create, and
                // sub-controllers not in the list are unsubscribed and removed.
                // This changes the caller's list.
                var filtersToKeep = _subControllerDictionary.Keys.Where(x => subControllerFilters.Contains(x)).ToList();
                var filtersToRemove = _subControllerDictionary.Keys.Where(x => !subControllerFilters.Contains(x)).ToList();
                // Example: with existing "Left" and "Right" and the list ["Right", "Top"], "Right"
                // is kept, "Left" is removed, and only ["Top"] is left to create.
                filtersToKeep.ForEach(x => subControllerFilters.Remove(x));
                // Each removed sub-controller is detached from all four handlers before it leaves
                // the dictionary, so it raises nothing more through this container.
                foreach (string controllerFilter in filtersToRemove)
                {
                    var hephaistosController = _subControllerDictionary[controllerFilter];
                    hephaistosController.ControllerEventFired -= SubControllerEventFired;
                    hephaistosController.ControllerErrorFired -= SubControllerErrorFired;
                    hephaistosController.ControllerDataChanged -= SubControllerDataChanged;
                    hephaistosController.ControllerEventProcessed -= SubControllerEventProcessed;
                    _subControllerDictionary.Remove(controllerFilter);
                }
            }

            foreach (string controllerFilter in subControllerFilters)
            {
                // ActivatorUtilities fills the constructor's parameters from the service provider;
                // the cast gives null when the type does not implement IHephaistosController.
                var hephaistosController = ActivatorUtilities.CreateInstance(_serviceProvider, _subControllerType) as IHephaistosController;
                if (hephaistosController == null)
                {
                    throw new HephaistosException("HephaistosControllerContainer: SubController Type " + _subControllerType.Name + " does not implement IHephaistosController.");
                }
                // The filter is set before connecting, because a remote client ignores filter
                // changes once it is connected.
                hephaistosController.SetControllerFilter(controllerFilter);
                hephaistosController.ControllerEventFired += SubControllerEventFired;
                hephaistosController.ControllerErrorFired += SubControllerErrorFired;
                hephaistosController.ControllerDataChanged += SubControllerDataChanged;
                hephaistosController.ControllerEventProcessed += SubControllerEventProcessed;
                // Remote sub-controllers connect as SubControllerId/filter, for example
                // "Door/Left", which replaces the id the filter just set. They subscribe to the
                // event, processed, error and result data feeds, but not to view data.
                if (hephaistosController is HephaistosControllerMqttClient hephaistosControllerClient)
                {
                    var controllerId = SubControllerId + "/" + controllerFilter;
                    hephaistosControllerClient.ConnectToControllerWithId(controllerId);
                    hephaistosControllerClient.SubscribeToEventFeed();
                    hephaistosControllerClient.SubscribeToEventProcessedFeed();
                    hephaistosControllerClient.SubscribeToErrorFeed();
                    hephaistosControllerClient.SubscribeToResultData();
                }
                // A filter listed twice makes Dictionary.Add throw on the second one.
                _subControllerDictionary.Add(controllerFilter, hephaistosController);
            }
        }

        private void SubControllerEventProcessed(object? sender, HephaistosControllerEventProcessed e)
        {
            FireControllerEventProcessed(e);
        }

        private void SubControllerDataChanged(object? sender, string e)
        {
            var controller = sender as IHephaistosController;
            // A sub-controller's data change is raised as a ControllerDataChanged event from the
            // container; the container's own data is not changed.
            FireControllerEvent(new HephaistosEvent() { Sender = MapControllerNameToAlias(controller.ControllerId), EventType = "ControllerDataChanged", Payload = e });
        }

        private void SubControllerEventFired(object? sender, HephaistosEvent e)
        {
            var controller = sender as IHephaistosController;
            // The sub-controller's id is used when the event has no sender, and the name is then
            // mapped to its alias on the same event object.
            if (string.IsNullOrEmpty(e.Sender))
            {
                e.Sender = controller.ControllerId;
            }
            e.Sender = MapControllerNameToAlias(e.Sender);
            FireControllerEvent(e);
        }

        private void SubControllerErrorFired(object? sender, HephaistosError e)
        {
            var controller = sender as IHephaistosController;
            if (string.IsNullOrEmpty(e.Sender))
            {
                e.Sender = controller.ControllerId;
            }
            // Example: container "Panel" and sub-controller sender "Door/Left", with alias "L" for
            // filter "Left", give "Panel:Door/L".
            e.Sender = ControllerId + ":" + MapControllerNameToAlias(e.Sender);
            FireControllerError(e);
        }

        private string MapControllerNameToAlias(string controllerName)
        {
            if (_subControllerAliasToFilterMap != null)
            {
                // Takes the first entry whose filter occurs anywhere in the name and replaces
                // every occurrence of that filter; with no map the name is returned unchanged.
                var map = _subControllerAliasToFilterMap.FirstOrDefault(x => controllerName.Contains(x.Filter));
                if (map != null)
                {
                    controllerName = controllerName.Replace(map.Filter, map.Alias);
                }
            }

            return controllerName;
        }

    }
}
