/*
 * Builds and holds the athlete monitor's menu data: main menu items and service buttons read from
 * JSON files, numbered submenus, and program control buttons, each announced through its own
 * changed event. The constructor starts an asynchronous initialization that loads the static
 * files, subscribes to the athlete monitor client, the range operations client and the login and
 * NFC controllers, and then runs a first LoadMenu. LoadMenu asks range operations for the active
 * exercise collection of the current lane, member, organization and session, and turns each group
 * into a submenu entry whose buttons carry serialized setup or resume commands. Submenus share one
 * concurrent dictionary keyed by number: 0 holds the exercise groups, the static submenu file
 * lands at 1 during startup, and 2 holds the cloud entries. Several handlers end by rebuilding one
 * of these slots or calling LoadMenu again.
 */
using Artemis.ComponentLibrary.Common.Commands;
using Artemis.ComponentLibrary.Common.Models;
using Artemis.ComponentLibrary.Common.Models.ExerciseCommandButtons;
using Artemis.GuiComponents.Common;
using Artemis.GuiComponents.Common.Command;
using Artemis.GuiComponents.Common.DataModels;
using Artemis.GuiComponents.Common.Interfaces;
using Artemis.GuiComponents.Common.TypeDefinitions;
using Artemis.ServiceInteractionLibraries.AthleteMonitorSetupConfigurationLibrary;
using Framework.Json.SystemText;
using Telvedor.GuiComponents.Common.Interfaces;
using Telvedor.Services.LanguagesAndTranslation;
using RangeOperations.Client;
using RangeOperations.Common.Models;
using RangeOperations.Common.Models.Contracts;
using RangeOperations.Common.ServiceInteraction;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Artemis.RemoteControl.Client.AthleteMonitor
{
    public class MenuButtonHandlerSam : IMenuButtonController
    {
        private readonly ITranslationService _translationService;
        private readonly IAthleteMonitorClient _athleteMonitorClient;
        private readonly IResourceService _resourceService;
        private readonly ILoginGuiController _loginGuiController;
        private readonly INfcGuiController _nfcGuiController;
        /// <summary>
        /// The file names below are relative, so File.ReadAllText resolves them against the
        /// process's current working directory.
        /// </summary>
        private const string StaticServiceActionButtonsFile = "StaticServiceActionButtons.json";
        private const string StaticMenuButtonsFile = "StaticMainMenuButtons.json";
        private const string StaticSubMenuButtonsFile = "StaticServiceSubMenuButtons.json";

        #region implement... ...Controller

        private readonly IRangeOperationsClient _rangeOperationsClient;

        /// <summary>
        /// Type of the collection fetched by the most recent successful LoadMenu; ExerciseFinished
        /// and RangeOperationsChangedEventReceived read it to decide whether to reload.
        /// </summary>
        private ExerciseCollectionType _activeExerciseMenuType;

        public event EventHandler MenuItemsChanged;
        public event EventHandler ProgramControlButtonsChanged;
        public event EventHandler ServiceButtonsChanged;
        public event EventHandler ExerciseItemsChanged;
        public event EventHandler SubMenuItemsChanged;
        public Task Initialization { get; private set; }
        public List<MenuItem> MenuItems { get; set; }
        public JsonArray ProgramControlButtons { get; set; } = new JsonArray();
        public JsonArray ServiceButtons { get; set; } = new JsonArray();
        public JsonArray ExerciseItems { get; set; } = new JsonArray();
        /// <summary>
        /// Slot numbers are assigned by convention rather than by the files: 0 for exercise groups,
        /// 1 for the service submenu, 2 for the cloud submenu.
        /// </summary>
        public ConcurrentDictionary<int, List<SubMenuItem>> SubMenuItems { get; set; } = new ConcurrentDictionary<int, List<SubMenuItem>>();
        /// <summary>
        /// Starts as an empty definition set so caption lookups in CreateApplicationCommandButton
        /// have something to search before any setup configuration arrives.
        /// </summary>
        private FlexibleExercisesShotCountDefinitions _flexibleExercisesShotCountDefinitions = new FlexibleExercisesShotCountDefinitions();

        public MenuButtonHandlerSam(ITranslationService translationService
                                     , IAthleteMonitorClient athleteMonitorClient
                                     , IResourceService resourceService
                                     , IRangeOperationsClient rangeOperationsClient
                                     , ILoginGuiController loginGuiController
                                     , INfcGuiController nfcGuiController)
        {
            _translationService = translationService;
            _athleteMonitorClient = athleteMonitorClient;
            _resourceService = resourceService;
            _loginGuiController = loginGuiController;
            _nfcGuiController = nfcGuiController;
            _rangeOperationsClient = rangeOperationsClient;
            // Because AsyncInitialization is async, the synchronous file loading before its first
            // await runs inside this constructor, but any exception it throws is captured in the
            // Initialization task instead of escaping the constructor.
            Initialization = AsyncInitialization();
        }

        private void LoginGuiControllerOnCloudPromoteStateChanged(object sender, EventArgs e)
        {
            // The NFC entry is shown only while the cloud promote state is PromoteWithCloudId and hidden
            // in every other state.
            SetMenuItem(MenuButtonIdentifier.NetbowNfc, _loginGuiController.CloudPromote == CloudPromoteState.PromoteWithCloudId);
        }

        private void LoginGuiControllerOnCloudConnectionStateChanged(object sender, EventArgs e)
        {
            // Rebuilds the whole cloud submenu on every connection state change, so the entries
            // always match the current state.
            SetSubMenuShootingSportsCloud(true);
        }

        private void SetSubMenuShootingSportsCloud(bool smartTagManagerActive = false)
        {
            // Produces submenu slot 2: two entries while connected and one otherwise. Every entry
            // uses ChangeStack 1.
            var subMenuItemDefs = new List<SubMenuItemDefs>();
            if (_loginGuiController.CloudConnection == CloudConnectionState.Connected)
            {
                // Only this entry carries a message type and an empty payload; the other entries
                // are identified by ActionId alone (12, 11 and 10).
                var item = new SubMenuItemDefs
                {
                    CaptionKey = "i18n.Generic.OnlineCompetition",
                    ActionId = 12,
                    ChangeStack = 1,
                    MessageType = "ShootingSportsCloud.OnlineCompetition.GetCompetitionList",
                    Payload = ""
                };
                subMenuItemDefs.Add(item);

                item = new SubMenuItemDefs
                {
                    CaptionKey = "i18n.Generic.DisconnectCloud",
                    ActionId = 11,
                    ChangeStack = 1
                };
                subMenuItemDefs.Add(item);
            }
            else
            {
                var item = new SubMenuItemDefs
                {
                    CaptionKey = "i18n.Login.Login",
                    ActionId = 10,
                    ChangeStack = 1
                };
                subMenuItemDefs.Add(item);
            }

            SetSubMenu(2, subMenuItemDefs);
        }

        private void SetMenuItem(MenuButtonIdentifier menuButtonIdentifier, bool visible = false)
        {
            // The break stops after the first matching item, so only one item is changed even if
            // several share the identifier.
            foreach (var menuItem in MenuItems.Where(menuItem => menuItem.MenuButtonIdentifier == (int)menuButtonIdentifier))
            {
                menuItem.IsVisible = visible;
                break;
            }

            // The event is raised even when no item matched and nothing changed.
            MenuItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds SubMenuItem objects from definitions and replaces whatever the slot held, then
        /// raises SubMenuItemsChanged. An empty key gives an empty caption instead of a translation
        /// call. MessageType and Payload are copied here but not MenuButtonIdentifier.
        /// </summary>
        public void SetSubMenu(int subMenuId, List<SubMenuItemDefs> subMenuItemDefs)
        {
            var subMenuItems = subMenuItemDefs.Select(item => 
            {
                var menuItem = new SubMenuItem
                {
                    IsActive = item.IsActive,
                    IsVisible = item.IsVisible,
                    Caption = string.IsNullOrEmpty(item.CaptionKey) ? string.Empty : _translationService.Translate(item.CaptionKey),
                    AlternateCaption = string.IsNullOrEmpty(item.AlternateCaptionKey) ? string.Empty : _translationService.Translate(item.AlternateCaptionKey),
                    IconName = item.IconName,
                    ActionId = item.ActionId,
                    ChangeStack = item.ChangeStack,
                    MessageType = item.MessageType,
                    Payload = item.Payload
                };
                return menuItem;
            }).ToList();

            // The indexer adds the slot or overwrites it, so calling this twice with the same id
            // keeps only the later list.
            SubMenuItems[subMenuId] = subMenuItems;

            SubMenuItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Static menus are loaded before the client events are wired. The client's current
        /// settings then seed the shot count definitions before the first LoadMenu runs.
        /// </summary>
        private async Task AsyncInitialization()
        {
            _athleteMonitorClient.CurrentSetupConfigurationSettingsChanged += SetupConfigurationSettingsChanged;
            // Must run before LoadStaticSubMenuItem only by order of use; the submenu file is
            // added while the dictionary is still empty, so it receives key 1.
            LoadStaticMenuButtonConfiguration();
            LoadStaticSubMenuItem(StaticSubMenuButtonsFile);
            LoadStaticServiceButtons();
            _athleteMonitorClient.ExerciseCommandItemsChanged += (sender, e) =>
            {
                UpdateProgramControlButtons();
            };
            _athleteMonitorClient.UserSessionInformationChanged += UserSessionInformationChanged;
            _athleteMonitorClient.ExerciseFinished += ExerciseFinished;

            // Falls back to an empty definition set when no settings or no shot count section
            // exist yet.
            _flexibleExercisesShotCountDefinitions = _athleteMonitorClient.CurrentSetupConfigurationSettings?.FlexibleExercisesShotCount ?? new FlexibleExercisesShotCountDefinitions();

            _rangeOperationsClient.ChangedEvent += RangeOperationsChangedEventReceived;
            _rangeOperationsClient.ServerReadyChanged += RangeOperationsServerReadyChanged;
            _loginGuiController.LoggedInStatusChanged += LoggedInStatusChanged;

            _loginGuiController.CloudPromoteStateChanged += LoginGuiControllerOnCloudPromoteStateChanged;
            _loginGuiController.CloudConnectionStateChanged += LoginGuiControllerOnCloudConnectionStateChanged;

            _nfcGuiController.NfcEnabledChanged += NfcGuiControllerOnNfcEnabledChanged;

            await LoadMenu();
        }

        /// <summary>
        /// Keeps the previous definitions when the new settings carry no shot count section or an
        /// empty list, so existing menu appendices are not wiped.
        /// </summary>
        private async void SetupConfigurationSettingsChanged(object sender, AthleteMonitorSetupConfigurationSettingsContract e)
        {
            if (_athleteMonitorClient.CurrentSetupConfigurationSettings.FlexibleExercisesShotCount == null)
            {
                return;
            }

            if (_athleteMonitorClient.CurrentSetupConfigurationSettings.FlexibleExercisesShotCount.ExerciseShotCounts.Count == 0)
            {
                return;
            }

            // Only after storing the new definitions does LoadMenu rebuild captions, so buttons
            // pick up the new appendices.
            _flexibleExercisesShotCountDefinitions = _athleteMonitorClient.CurrentSetupConfigurationSettings.FlexibleExercisesShotCount;

            await LoadMenu();
        }

        /// <summary>
        /// Looks for the item with identifier 3 in the service submenu (slot 1) and sets its
        /// visibility from the NFC enabled flag. It returns quietly when the slot or the item is
        /// absent, and raises no changed event.
        /// </summary>
        private void NfcGuiControllerOnNfcEnabledChanged(object sender, EventArgs e)
        {
            if (!SubMenuItems.TryGetValue(1, out var menuItems))
            {
                return;
            }

            Log.Debug("SubMenuItems for Service Menu: {SubMenuItems}", menuItems.Count);
            var nfcEnabledItem = menuItems.Where(x => x.MenuButtonIdentifier == 3).FirstOrDefault();
            if (nfcEnabledItem == null)
            {
                return;
            }

            Log.Debug("NfcManager Menu Item found, setting visibility to {NfcEnabled}", _nfcGuiController.NfcEnabled);
            nfcEnabledItem.IsVisible = _nfcGuiController.NfcEnabled;
        }

        private void LoggedInStatusChanged(object sender, EventArgs e)
        {
            if (!_loginGuiController.CurrentlyLoggedIn)
            {
                // On logout the exercise groups in slot 0 are replaced with an empty list; login
                // itself does nothing here, since a new user session triggers LoadMenu through
                // UserSessionInformationChanged.
                SubMenuItems[0] = [];
                SubMenuItemsChanged?.Invoke(this, EventArgs.Empty);

                return;
            }
        }

        private async void ExerciseFinished(object sender, EventArgs e)
        {
            // Reloads only when the current collection is an assignment list, whose Finished
            // counts in captions may have changed.
            if (_activeExerciseMenuType == ExerciseCollectionType.RangeOperationsAssignmentList)
            {
                await LoadMenu();
            }
        }

        private async void UserSessionInformationChanged(object sender, UserSessionInformation e)
        {
            await LoadMenu();
        }

        private async void RangeOperationsServerReadyChanged(object sender, bool ready)
        {
            // A server going offline leaves the existing menu in place; only the transition to
            // ready refetches.
            if (!ready)
            {
                return;
            }

            await LoadMenu();
        }

        /// <summary>
        /// Every range operations event causes a reload except one: an active-exercise-set event
        /// while the local collection type is shown. Example: EventType
        /// "ResourceServerActiveExcerciseSet" with type Local gives adHocActive true and skips
        /// LoadMenu, while the same event with type RangeOperationsAssignmentList reloads.
        /// </summary>
        private async void RangeOperationsChangedEventReceived(object sender, ChangedEventContract e)
        {
            var adHocActive = false;
            try
            {
                switch (e.EventType)
                {
                    case "ResourceServerActiveExcerciseSet":
                        adHocActive = _activeExerciseMenuType == ExerciseCollectionType.Local;
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure while reading the event is logged and adHocActive stays false, so the
                // menu is still reloaded.
                Log.Warning("RangeOperationsChangedEventReceived: could not process event! Reason: {Message}", ex.Message);
            }

            if (adHocActive)
            {
                return;
            }

            await LoadMenu();
        }

        private async Task LoadMenu()
        {
            // Without a user session there is no member or session id to send, so nothing is
            // fetched and slot 0 keeps its previous content.
            if (_athleteMonitorClient.CurrentUserSessionInformation == null)
            {
                return;
            }

            ActiveExerciseCollection exerciseCollection = null;
            List<SubMenuItem> subMenuItems;

            try
            {
                var collectionCommand = new GetActiveExerciseCollectionRequest
                {
                    Lane = _athleteMonitorClient.Lane,
                    MemberId = _athleteMonitorClient.CurrentUserSessionInformation.UserData.MemberId,
                    OrganizationId = _athleteMonitorClient.CurrentUserSessionInformation.UserData.OrganizationId,
                    SessionId = _athleteMonitorClient.CurrentUserSessionInformation.SessionId,
                };

                exerciseCollection = await _rangeOperationsClient.GetActiveExerciseCollection(collectionCommand);
            }
            catch (Exception ex)
            {
                // On a failed request the previous slot 0 and active type are left unchanged.
                Log.Warning("Exception while trying to read ExerciseCollection from RangeOperations Message:{Errormessage}", ex.Message);
                return;
            }

            if (exerciseCollection == null)
            {
                Log.Warning("No server-side active exercise collection found!");
                return;
            }

            _activeExerciseMenuType = exerciseCollection.Type;

            // Each group becomes exactly one submenu entry, in the order the collection returns
            // them.
            subMenuItems = exerciseCollection.Groups.Select(group =>
            {
                return CreateSubmenuItem(group);
            }).ToList();

            // Removing and then adding replaces slot 0; the removed list is not used.
            SubMenuItems.TryRemove(0, out var subMenuItem);
            SubMenuItems.TryAdd(0, subMenuItems);

            SubMenuItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        private SubMenuItem CreateSubmenuItem(ExerciseDefinitionsGroup group)
        {
            var buttons = group.Exercises.Select(x => CreateApplicationCommandButton(x)).ToArray();

            // Groups whose Type is "Default" get no prefix. Example: Type "Training" and Name
            // "Rapid" give the translated "Training", then ": ", then the translated "Rapid".
            var caption = group.Type != "Default" ? _translationService.Translate(group.Type) + ": " : string.Empty;

            // The buttons are stored as a JSON array node serialized with the shared options, not
            // as typed objects.
            var buttonsJson = JsonSerializer.SerializeToNode(buttons, SystemTextOptions.Options) as JsonArray;

            return new SubMenuItem 
            { 
                Caption = caption + _translationService.Translate(group.Name, true),
                ActionButtonsJson = buttonsJson
            };            
        }

        /// <summary>
        /// Definitions with an id become "SetupProgram" buttons; definitions with an empty id
        /// become "ResumeSuspendedProgram" buttons that point at the stored result. The inner
        /// payload is serialized separately into a string inside the ApplicationCommand.
        /// </summary>
        private ApplicationCommandButton CreateApplicationCommandButton(ExerciseDefinition exerciseMenuDefinition)
        {
            var menuItem = new ApplicationCommandButton
            {
                Caption = _translationService.Translate(exerciseMenuDefinition.Name, true),
                MessageType = "CommandButtonsView.ProcessCommandMessage"
            };

            if (exerciseMenuDefinition.Id != Guid.Empty)
            {
                // A flexible shot count appendix takes priority over the progress counter; the two
                // are never both appended.
                var flexibleDefinition = _flexibleExercisesShotCountDefinitions.ExerciseShotCounts.FirstOrDefault(x => x.ExerciseId == exerciseMenuDefinition.Id);
                if (flexibleDefinition != null && !string.IsNullOrEmpty(flexibleDefinition.MenuAppendix))
                {
                    menuItem.Caption = $"{menuItem.Caption} {flexibleDefinition.MenuAppendix}";
                }
                else if (exerciseMenuDefinition.Suspendable)
                {
                    // Example: a suspendable exercise "Rapid" with Finished 2 and Count 5 becomes
                    // "Rapid (2/5)".
                    menuItem.Caption = string.Format("{0}", menuItem.Caption) + $" ({exerciseMenuDefinition.Finished}/{exerciseMenuDefinition.Count})";
                }

                menuItem.Payload = new ApplicationCommand
                {
                    CommandType = "SetupProgram",
                    Payload = JsonSerializer.Serialize(
                        new SetupProgramCommandPayload
                        {
                            DefinitionId = exerciseMenuDefinition.Id,
                            ExerciseAssignmentId = exerciseMenuDefinition.ExerciseAssignmentId,
                            Suspendable = exerciseMenuDefinition.Suspendable
                        },
                        JsonSerializerOptions.Default)
                };
            }
            else
            {
                menuItem.Payload = new ApplicationCommand
                {
                    CommandType = "ResumeSuspendedProgram",
                    Payload = JsonSerializer.Serialize(
                        new ResumeSuspendedProgramCommandPayload
                        {
                            ResultId = exerciseMenuDefinition.ExerciseResultId
                        },
                        JsonSerializerOptions.Default)
                };
            }

            return menuItem;
        }

        /// <summary>
        /// Rebuilds the program control buttons from the client's current exercise commands each
        /// time those commands change.
        /// </summary>
        private void UpdateProgramControlButtons()
        {
            List<ExerciseCommandButtonAbstract> buttons = _athleteMonitorClient.CurrentExerciseCommands;

            var programControlButtonsUpdate = new JsonArray();
            foreach (var button in buttons)
            {
                // Captions are changed in place on the client's button objects; an empty
                // translation keeps the original text. Example: Caption "Start" and SubCaption
                // "Slow" become "<translated Start> | <translated Slow>".
                var caption = _translationService.Translate(button.Caption);
                button.Caption = string.IsNullOrEmpty(caption) ? button.Caption : caption;
                if (!string.IsNullOrEmpty(button.SubCaption))
                {
                    var subCaption = _translationService.Translate(button.SubCaption);
                    subCaption = string.IsNullOrEmpty(subCaption) ? button.SubCaption : subCaption;
                    button.Caption = $"{button.Caption} | {subCaption}";
                }

                // Soft-control buttons are dropped from the output, although their captions were
                // already rewritten above.
                if (button.ControlLevelType == ControlLevelType.SoftControl)
                {
                    continue;
                }

                ExecuteExerciseCommandButton buttonModel = new ExecuteExerciseCommandButton(button);

                if (button.FunctionalityType == FunctionalityTypeEnum.Abort)
                {
                    buttonModel.BackgroundColor = "red";
                }

                programControlButtonsUpdate.Add(JsonSerializer.SerializeToNode(buttonModel, SystemTextOptions.Options));
            }

            // No event is raised when the list was empty and stays empty; any other case replaces
            // the array and notifies, even if the content is identical.
            if (ProgramControlButtons.Count == 0 && programControlButtonsUpdate.Count == 0)
            {
                return;
            }

            ProgramControlButtons = programControlButtonsUpdate;

            ProgramControlButtonsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// With the default id of -1 the list is added under the key equal to the current slot
        /// count plus one. Example: an empty dictionary gives key 1. With an explicit id the slot
        /// is overwritten only when the count is at least that id; otherwise the loaded items are
        /// discarded.
        /// </summary>
        private void LoadStaticSubMenuItem(string file, int overwriteSubMenuId = -1)
        {
            if (string.IsNullOrEmpty(file))
            {
                return;
            }

            var text = File.ReadAllText(file);
            var definition = JsonSerializer.Deserialize<List<SubMenuItemDefs>>(text, JsonSerializerOptions.Default);

            // Unlike SetSubMenu, this keeps MenuButtonIdentifier, which
            // NfcGuiControllerOnNfcEnabledChanged relies on to find its item.
            var subMenuItems = definition.Select(item => 
            {
                var menuItem = new SubMenuItem
                {
                    MenuButtonIdentifier = item.MenuButtonIdentifier,
                    IsActive = item.IsActive,
                    IsVisible = item.IsVisible,
                    Caption = string.IsNullOrEmpty(item.CaptionKey) ? string.Empty : _translationService.Translate(item.CaptionKey),
                    AlternateCaption = string.IsNullOrEmpty(item.AlternateCaptionKey) ? string.Empty : _translationService.Translate(item.AlternateCaptionKey),
                    IconName = item.IconName,
                    ActionId = item.ActionId,
                    ChangeStack = item.ChangeStack
                };
                return menuItem;
            }).ToList();

            /* add id */
            if (overwriteSubMenuId == -1)
            {
                var subMenuCount = SubMenuItems.Count;
                SubMenuItems.TryAdd(subMenuCount + 1, subMenuItems);

                return;
            }

            if (SubMenuItems.Count >= overwriteSubMenuId)
            {
                SubMenuItems[overwriteSubMenuId] = subMenuItems;
            }
        }

        /// <summary>
        /// Replaces MenuItems entirely and raises MenuItemsChanged. A null list means no submenu is
        /// disabled.
        /// </summary>
        private void LoadStaticMenuButtonConfiguration(List<int> disableSubMenus = null)
        {
            var text = File.ReadAllText(StaticMenuButtonsFile);
            var definition = JsonSerializer.Deserialize<List<MenuItemDef>>(text, JsonSerializerOptions.Default);

            if (disableSubMenus == null)
            {
                disableSubMenus = [];
            }

            MenuItems = definition.Select(item =>
            {
                var menuItem = new MenuItem
                {
                    MenuButtonIdentifier = item.MenuButtonIdentifier,
                    IsActive = item.IsActive,
                    IsVisible = !disableSubMenus.Contains(item.HasSubMenuId) && item.IsVisible,
                    Caption = string.IsNullOrEmpty(item.CaptionKey) ? string.Empty : _translationService.Translate(item.CaptionKey),
                    IconBase64 = _resourceService.GetIconBase64(item.IconName),
                    HasSubMenuId = item.HasSubMenuId
                };
                return menuItem;
            }).ToList();

            MenuItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Service buttons stay as raw JSON nodes so fields other than Caption pass through
        /// unchanged.
        /// </summary>
        private void LoadStaticServiceButtons()
        {
            var text = File.ReadAllText(StaticServiceActionButtonsFile);
            var serviceButtons = JsonSerializer.Deserialize<JsonArray>(text, JsonSerializerOptions.Default);

            foreach (var button in serviceButtons)
            {
                // Buttons without a Caption are left as they are.
                if (button["Caption"] == null)
                {
                    continue;
                }

                // Only captions with the "i18n." prefix are treated as translation keys; any other
                // caption is kept as literal text.
                if (button["Caption"].ToString().StartsWith("i18n."))
                {
                    button["Caption"] = _translationService.Translate(button["Caption"].ToString());
                }
            }

            ServiceButtons = serviceButtons;

            ServiceButtonsChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
