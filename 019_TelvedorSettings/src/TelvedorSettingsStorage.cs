/*
 * Keeps an in-memory settings object and its customer JSON file in step, and raises events when
 * they change. The file holds the object under a root key equal to its type name, so dotted keys
 * like "NetSettings.Port" reach into it. Writes start in UpdateSettingValue. It sets one dotted
 * key in a JObject and, through reflection, in the object. ChangeSettings then persists the whole
 * document and raises SettingsChanged. It decides from SettingPolicies whether a restart is needed
 * and raises RestartRequired three seconds later on a pool thread. Reads come either from the
 * in-memory object or from the file. Reset deletes customer files and raises its own event.
 */
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telvedor.Settings.Exceptions;
using Telvedor.Settings.JsonHelpers;
using Telvedor.Settings.Models;
using Telvedor.Settings.TypeHelpers;
using Serilog;

namespace Telvedor.Settings 
{
    /// <summary>
    /// Updates are not synchronized, so concurrent callers can interleave reads and writes of the
    /// customer file.
    /// </summary>
    public class TelvedorSettingsStorage : ITelvedorSettingsStorage
    {
        private readonly string _className;
        private readonly string _customerSettingsFile;
        private readonly string _customerChangesFile;
        private readonly object _currentSettingObject;
        /// <summary>
        /// Policies are matched by Key against setting names without the type-name prefix;
        /// RequiresRestartOnChange marks settings that can change live.
        /// </summary>
        private readonly List<SettingUsageBehaviourPolicy> _settingPolicies;

        #region TelvedorSettingsStorage Members
        /// <inheritdoc />
        public event EventHandler<SettingsChangedEventArgs> SettingsChanged;

        /// <inheritdoc />
        public event EventHandler<EventArgs> WasResetToFactoryDefaults;

        /// <inheritdoc />
        public event EventHandler RestartRequired;

        /// <inheritdoc />
        public string CurrentCustomerSettingsJson => File.ReadAllText(_customerSettingsFile);

        /// <inheritdoc />
        public object CurrentSettingsObject
        {
            get
            {
                // Round-tripping through JSON gives callers a separate instance, so edits to it
                // never reach the live object. Only members that JSON serialization captures carry
                // over.
                var settingsCopy = JsonConvert.DeserializeObject(JsonConvert.SerializeObject(_currentSettingObject), _currentSettingObject.GetType());
                return settingsCopy;
            }
        }

        /// <inheritdoc />
        public string CurrentSettingsJson => "{" + Environment.NewLine + "\"" +
                                             _currentSettingObject.GetType().Name + "\" : " +
                                             JsonConvert.SerializeObject(_currentSettingObject, Formatting.Indented) + Environment.NewLine + "}";

        /// <inheritdoc />
        public Newtonsoft.Json.Schema.JSchema SettingsSchema { get; }

        /// <inheritdoc />
        public ILogBehaviour LogBehaviour { get; }

        /// <inheritdoc />
        public IEnumerable<SettingUsageBehaviourPolicy> SettingPolicies =>
            new List<SettingUsageBehaviourPolicy>(_settingPolicies);

        /// <summary>
        /// The file name uses the object's runtime type name and the same "_customer.json" pattern
        /// as CustomerSettingsEnsureExistingOrGenerate. Both therefore meet when that class is
        /// given this type name.
        /// </summary>
        public TelvedorSettingsStorage(string customerSettingsRoot, object settingObject, Newtonsoft.Json.Schema.JSchema settingsSchema,
            List<SettingUsageBehaviourPolicy> settingPolicies, ILogBehaviour logBehaviour)
        {

            _className          = GetType().Name;
            _customerSettingsFile = Path.Combine(customerSettingsRoot, settingObject.GetType().Name + "_customer.json");
            _customerChangesFile = Path.Combine(customerSettingsRoot, settingObject.GetType().Name + "_customerChanges.json");
            _currentSettingObject = settingObject;
            SettingsSchema      = settingsSchema;
            _settingPolicies    = settingPolicies;
            LogBehaviour        = logBehaviour;
        }

        /// <summary>
        /// Both documents are parsed and printed again before comparison, so differences in
        /// formatting alone cause no write, no event and no restart.
        /// </summary>
        public void ChangeSettings(object sender, string newSettings, Dictionary<string, object> changedSettings)
        {
            try
            {
                var currentSettingsObject = JObject.Parse(CurrentCustomerSettingsJson);
                var newSettingsObject = JObject.Parse(newSettings);
                if (!currentSettingsObject.ToString().Equals(newSettingsObject.ToString()))
                {
                    // A null changedSettings means a whole-document change. Restart is then
                    // decided by diffing the documents. Otherwise restart is decided per changed
                    // key below.
                    var restartRequired = changedSettings is null;
                    if (changedSettings is null)
                    {
                        //Compare to find out if a restart is required
                        var currentSettingsObjectClone = JObject.Parse(CurrentCustomerSettingsJson);
                        var newSettingsObjectClone = JObject.Parse(newSettings);
                        // Every key whose policy allows a live change is stripped from both
                        // clones. Any difference left over needs a restart. Example: a policy
                        // "Port" with RequiresRestartOnChange false, where only Port differs,
                        // leaves equal clones and no restart.
                        foreach (var settingPolicy in SettingPolicies)
                        {
                            if (!settingPolicy.RequiresRestartOnChange)
                            {
                                var settingPolicyKey = _currentSettingObject.GetType().Name + "." + settingPolicy.Key;
                                var settingKnownInCurrentSetting = currentSettingsObjectClone.GetPropertyByKey(settingPolicyKey);
                                // A key is stripped from the new document only if the current one
                                // has it, so a newly added live-changeable key still counts as a
                                // difference.
                                if(settingKnownInCurrentSetting != null)
                                {
                                    settingKnownInCurrentSetting.Remove();
                                    settingKnownInCurrentSetting = newSettingsObjectClone.GetPropertyByKey(settingPolicyKey);
                                    if(settingKnownInCurrentSetting != null)
                                        settingKnownInCurrentSetting.Remove();
                                }
                            }
                        }

                        var currentSettingsString = currentSettingsObjectClone.ToString();
                        var newSettingsString = newSettingsObjectClone.ToString();
                        restartRequired = !currentSettingsString.Equals(newSettingsString);

                        if (!restartRequired)
                        {
                            Log.Information("There are setting changes, but none of them require a system restart (because of applied SettingPolicies)!");
                        }
                    }
                    
                    // Indexing by the type-name root throws when that key is absent. The outer
                    // catch then logs it, and neither the object nor the file is touched.
                    JsonConvert.PopulateObject(newSettingsObject[_currentSettingObject.GetType().Name].ToString(), _currentSettingObject);

                    File.WriteAllText(_customerSettingsFile, newSettingsObject.ToString(Formatting.Indented));

                    // Handlers get a detached copy of the object, and an empty dictionary in place
                    // of null.
                    SettingsChanged?.Invoke(sender,
                        new SettingsChangedEventArgs(changedSettings ?? new Dictionary<string, object>(), CurrentSettingsObject));

                    // restartRequired starts false here. Any changed key without a matching
                    // policy, or with a restart-requiring policy, sets it, and the loop stops
                    // there. For example, Port with a live policy keeps it false, while an unknown
                    // key "Host" makes it true.
                    if (changedSettings is not null)
                    {
                        //Iterate thought all changed settings and compare restartRequired attribute from SettingUsageBehaviourModel
                        foreach (var settingId in changedSettings.Keys)
                        {
                            if (restartRequired)
                                break; //break when a restartRequired is True
                            var settingElement = SettingPolicies.FirstOrDefault(x => x.Key.Equals(settingId));
                            restartRequired = settingElement is null || settingElement.RequiresRestartOnChange;
                        }
                    }
                    
                    // The event is deferred by three seconds on a thread-pool thread, after
                    // ChangeSettings has returned and the file is written.
                    _ = Task.Run
                    (async () =>
                     {
                         await Task.Delay(TimeSpan.FromSeconds(3));
                         if (restartRequired)
                             RestartRequired?.Invoke(this, EventArgs.Empty);
                     });
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "{Class} Failed to change settings", _className);
            }
        }

        /// <summary>
        /// Unlike ChangeSettings, this skips restart evaluation. It writes newSettings verbatim and
        /// always raises SettingsChanged, after a three-second delay, with an empty dictionary.
        /// </summary>
        private void ChangeRangeBoardNameSettings(object sender, string newSettings)
        {
            var currentSettings    = JObject.Parse(CurrentCustomerSettingsJson);
            var newBoardNameSettings = JObject.Parse(newSettings);
            if (!currentSettings.ToString().Equals(newBoardNameSettings.ToString()))
            {
                JsonConvert.PopulateObject(newSettings, _currentSettingObject);

                File.WriteAllText(_customerSettingsFile, newSettings);


                _ = Task.Run(async () =>
                             {
                                 await Task.Delay(3000);
                                 SettingsChanged?.Invoke(sender,
                                                         new SettingsChangedEventArgs(new Dictionary<string, object>(), CurrentSettingsObject));
                             });
            }
        }

        /// <inheritdoc />
        public Task UpdateSpecificCustomerSetting(object sender, string name, object newValue)
        {
            // This already writes the value into the in-memory object. Errors from it, such as an
            // unparseable customer file, throw synchronously rather than through the returned
            // Task.
            var currentCustomerSetting = UpdateSettingValue(name, newValue);

            // Passing a one-entry dictionary makes ChangeSettings judge restart by this setting's
            // policy alone.
            ChangeSettings(sender, currentCustomerSetting.ToString(Formatting.Indented),
                           new Dictionary<string, object> { { name, newValue } });
            return Task.CompletedTask;
        }

        public bool SettingExist(string setting)
        {
            try
            {
                // The object is serialized without the type-name root, so keys here must not carry
                // the prefix that the other methods add.
                var allCurrentSettings = JObject.Parse(JsonConvert.SerializeObject(_currentSettingObject));
                var foundSetting = allCurrentSettings.GetPropertyByKey(setting);
                if(foundSetting != null)
                    return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex, $"Error during checking existing {setting}");
                return false;
            }

            return false;
        }

        /// <summary>
        /// Passing jObjectCustomer lets batch callers gather several edits in one document parsed
        /// once. A null value makes it read the file.
        /// </summary>
        private JObject UpdateSettingValue(string name, object newValue, JObject jObjectCustomer = null)
        {
            var key = _currentSettingObject.GetType().Name + "." + name;
            if (jObjectCustomer is null)
            {
                try
                {
                    jObjectCustomer = JObject.Parse(CurrentCustomerSettingsJson);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "{Class} UpdateSetting: Failed to parse CurrentCustomerSettingsJson: {CurrentCustomerSettingsJson}", _className, CurrentCustomerSettingsJson);
                    throw new SettingsInvalidException(message: "UpdateSetting: Failed to parse CurrentCustomerSettingsJson", ex);
                }
            }

            // A missing key is only logged; the value is still written with the same key.
            if (jObjectCustomer.GetPropertyByKey(key) == null)
            {
                Log.Warning("{Class} UpdateSetting: Setting {Key} not found in CustomerSettings creating new entry", _className, key);
            }

            jObjectCustomer.SetPropertyValueWithKey(key, newValue);

            // The in-memory object changes here, before the caller persists the document or raises
            // any event.
            UpdateSpecificSettingInSettingObject(name, newValue);
            return jObjectCustomer;
        }

        /// <inheritdoc />
        public Task UpdateSpecificCustomerSettings(object sender, Dictionary<string, object> settings)
        {
            JObject currentCustomerSetting = null;
            // Each call returns the same JObject, so all edits end up in one document and one
            // ChangeSettings call. An empty dictionary leaves it null.
            foreach (var name in settings.Keys) currentCustomerSetting = UpdateSettingValue(name, settings[name], currentCustomerSetting);

            if (currentCustomerSetting is null)
                return Task.CompletedTask;

            ChangeSettings(sender, currentCustomerSetting.ToString(Formatting.Indented), settings);
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task ChangeRangeBoardName(object sender, Dictionary<string, object> settings)
        {
            JObject? currentCustomerSetting = null;
            // Same batching as UpdateSpecificCustomerSettings, but it ends in the path without
            // restart evaluation.
            foreach (var name in settings.Keys) currentCustomerSetting = UpdateSettingValue(name, settings[name], currentCustomerSetting);

            if (currentCustomerSetting is null)
                return Task.CompletedTask;

            ChangeRangeBoardNameSettings(sender, currentCustomerSetting.ToString(Formatting.Indented));
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public object GetSpecificSettingValue(string name)
        {
            var key = _currentSettingObject.GetType().Name + "." + name;
            JObject settingsObject;

            try
            {
                // Reads the in-memory object wrapped under its type name, so it sees updates even
                // before they reach the file.
                settingsObject = JObject.Parse(CurrentSettingsJson);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "{Class} Failed to parse CurrentSettingsJson: {CurrentSettingsJson}", _className, CurrentSettingsJson);
                throw new SettingsInvalidException(message: "Failed to parse CurrentSettingsJson", ex);
            }

            var property = settingsObject.GetPropertyByKey(key);

            if (property == null)
            {
                Log.Error("{Class} Setting {Key} not found in Settings", _className, key);
                throw new SettingNotFoundException(key);
            }

            return property.Value;
        }

        /// <inheritdoc />
        public object GetSpecificCustomerSettingValue(string name)
        {
            var key = _currentSettingObject.GetType().Name + "." + name;
            JObject settingsObject;

            try
            {
                // Reads the file on disk, which can differ from the in-memory object, e.g. after a
                // value that could not be written back by reflection.
                settingsObject = JObject.Parse(CurrentCustomerSettingsJson);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "{Class} Failed to parse CurrentSettingsJson: {CurrentSettingsJson}", _className, CurrentSettingsJson);
                throw new SettingsInvalidException(message: "Failed to parse CurrentSettingsJson", ex);
            }

            var property = settingsObject.GetPropertyByKey(key);

            if (property == null)
            {
                Log.Error("{Class} Setting {Key} not found in Settings", _className, key);
                throw new SettingNotFoundException(key);
            }

            return property.Value;
        }


        /// <summary>
        /// Walks the dotted name through properties by reflection. "Network.Port" reads the Network
        /// value, then sets Port on it. An unknown segment stops the walk and leaves the object
        /// unchanged.
        /// </summary>
        private void UpdateSpecificSettingInSettingObject(string name, object newValue)
        {
            var settingNameParts = name.Split('.');
            var settingObject = _currentSettingObject;
            for (var i = 0; i < settingNameParts.Length; i++)
            {
                var propertyInfo =
                    settingObject.GetType().GetTypeInfo().GetProperties()
                                 .FirstOrDefault(pr => pr.Name == settingNameParts[i]);

                if (propertyInfo is null)
                {
                    break;
                }

                if (i < settingNameParts.Length - 1)
                {
                    settingObject = propertyInfo.GetValue(settingObject);
                }
                else
                {
                    // Values for primitive-like properties are assigned as they are, so newValue
                    // must already have a type assignable to the property, or SetValue throws.
                    if (propertyInfo.PropertyType.IsPrimitiveOrCollectionOfPrimitives())
                    {
                        propertyInfo.SetValue(settingObject, newValue);
                    }
                    else //deserialize other objects
                    {
                        try
                        {
                            // Uri gets its own branch: it is built from the value's string form
                            // rather than parsed as JSON.
                            if (propertyInfo.PropertyType.ToString().Equals("System.Uri"))
                            {
                                propertyInfo.SetValue(settingObject, new Uri(newValue.ToString()));
                                break;
                            }
                            // Other types are parsed from newValue.ToString() as JSON. A failure
                            // is only logged, so the object keeps its old value while the caller
                            // still writes the new one to the file.
                            var obj = JsonConvert.DeserializeObject(newValue.ToString(), propertyInfo.PropertyType);
                            propertyInfo.SetValue(settingObject, obj);
                        }
                        catch(Exception ex)
                        {
                            Log.Warning(ex, "{Class} Could not write back Value in Setting Object, because JsonParser does not suport deserialization: {NewLine} PropertyType:{PropertyType} PropertyValue:{NewValue})", 
                                _className, Environment.NewLine, propertyInfo.PropertyType, newValue);
                        }
                    }
                }
            }
        }
        #endregion TelvedorSettingsStorage Members

        public void ResetSettingsToFactoryDefaults(object sender)
        {
            var anyFilesDeleted = false;

            // Deletes every "*_customer.json" in the customer folder, so customer files of other
            // settings types are reset too. The in-memory object is left as it is.
            var fileInfo = new FileInfo(_customerSettingsFile);
            if (fileInfo.Directory is not null)
                foreach (var file in fileInfo.Directory.GetFiles("*_customer.json"))
                {
                    file.Delete();
                    Log.Information("Customer settings file was deleted: {customersettings}", file.FullName);
                    anyFilesDeleted = true;
                }

            // Raised only when at least one file was actually deleted.
            if (anyFilesDeleted) WasResetToFactoryDefaults?.Invoke(sender, EventArgs.Empty);
        }
    }
}
