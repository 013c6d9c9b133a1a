/*
 * Keeps customer settings JSON in line with a schema and with the shipped defaults.
 * EvaluateSettingsAndRemoveIfEvalFails checks a settings string against a schema file, reports
 * each violation through the error handler, and repairs it by putting in the schema default or
 * removing the offending part. GenerateCustomerSettingsJsonFromUsageSettingsFile builds a new
 * customer document from the factory defaults of usage policies and stamps it with the assembly's
 * product version. MigrateSettings first applies per-key migration policies to the customer's
 * values, then copies in settings that exist only in the defaults, and finally replaces the
 * customer's Version with the default's, so the policies still see the old version.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Telvedor.ErrorHandling;
using Telvedor.Settings.Models;
using Telvedor.Settings.JsonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using NuGet.Versioning;
using Serilog;

namespace Telvedor.Settings;

/// <summary>
/// Class SettingsChecker.
/// </summary>
public class SettingsChecker
{
    /// <summary>
    /// Evaluates the settings and removes if evaluation fails.
    /// </summary>
    /// <param name="settingsJson">The settings json.</param>
    /// <param name="schemaFile">The schema file.</param>
    /// <returns>System.String.</returns>
    public static string EvaluateSettingsAndRemoveIfEvalFails(string settingsJson, string schemaFile)
    {
        var schema = JsonHelpers.JSchemaHelper.LoadSchemaFromFile(schemaFile);
        var clientSettings = JToken.Parse(settingsJson);
        // IsValid fills validationErrors with every violation it finds. Its boolean result is
        // ignored, so only the loop below decides whether anything changes.
        clientSettings.IsValid(schema, out IList<ValidationError> validationErrors);
        // Errors are handled in order against the same token tree. If an earlier fix already
        // removed the part an error points at, SelectToken finds nothing and that error is only
        // reported.
        foreach (var validationError in validationErrors)
        {
            // error occured, log it for now
            Telvedor.ErrorHandling.BravorioErrorHandler errorHandler = ErrorHandling.BravorioErrorHandler.GetInstance();
            var error = new BravorioRaisedError
            {
                BravorioErrorCode = BravorioErrorCodes.ErrorSettingFormatFailure,
                CustomDescription = $"{validationError.Message} ({validationError.LineNumber},{validationError.LinePosition}: {validationError.Path})"
            };
            errorHandler.RaiseError(error, true);


            var invalidPart = clientSettings.SelectToken(validationError.Path);
            if (invalidPart != null)
            {
                // A schema default takes priority over removal: the invalid token is swapped for
                // the default in place, which keeps the property and its position.
                if (validationError.Schema.Default != null)
                {
                    Log.Warning("Setting {0} to default value {1}", validationError.Path, validationError.Schema.Default.ToString());
                    invalidPart.Replace(validationError.Schema.Default);
                }
                else
                {
                    Log.Warning("Removing {0} from settingdata", validationError.Path);
                    // Removing the parent deletes the whole property; an array element is removed
                    // on its own. When the invalid token is the root, Parent is null and nothing is removed.
                    (invalidPart.Parent is JArray ? invalidPart : invalidPart.Parent)?.Remove();
                }
            }
        }

        // When the root has no first child, or that child has no value, the input string is
        // returned unchanged, without any of the repairs made above.
        if (clientSettings.First?.First is null)
        {
            return settingsJson;
        }

        // The result is the value of the root's first property, the content inside the outer
        // container: for {"Settings":{...}} the inner object is returned, and any other root
        // properties are dropped.
        return clientSettings
            .First
            .First.ToString();
    }

    /// <summary>
    /// Generate and serialize a customer settings string from usage settings file <see cref="SettingUsageBehaviourContainer"/>.
    /// </summary>
    /// <param name="settingsUsageContainer"> container containing the defined factory-defaults </param>
    /// <param name="containerName"> the name of the used container </param>
    /// <returns> customer settings string or enmpty in case of error </returns>
    internal static string GenerateCustomerSettingsJsonFromUsageSettingsFile(SettingUsageBehaviourContainer settingsUsageContainer, string containerName)
    {
        // The container name is placed directly between quotes in JSON text, so it must be a name
        // that still parses there.
        var customerSettingsToCreate = JObject.Parse("{\"" + containerName + "\":{}}");
        var rootContainer = (JObject)customerSettingsToCreate.Property(containerName).Value;

        // A null directory ends the method with DirectoryNotFoundException before anything is
        // built.
        var assemblyDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                          ?? throw new DirectoryNotFoundException();

        // The Version stamp is the product version of Telvedor.Settings.dll, read from the folder
        // of the executing assembly.
        var versionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(assemblyDir, "Telvedor.Settings.dll"));
        // The product version string is stored as is; version-based migration policies later read
        // a customer Version with NuGetVersion.Parse, which throws on strings it cannot read.
        var siusassemblyAllVersion = versionInfo.ProductVersion;
        rootContainer[@"Version"] = siusassemblyAllVersion;

        // Policies without a FactoryDefault add nothing, so their keys are absent from the result.
        // Each key is split on dots and walked from the root container; Key "Network.Port" with
        // default 8080 yields {"<container>":{"Version":...,"Network":{"Port":8080}}}.
        foreach (var factoryDefaultSetting in settingsUsageContainer.SettingPolicies)
        {
            if (factoryDefaultSetting.FactoryDefault != null)
            {

                var currentContainer = rootContainer;
                var keys = factoryDefaultSetting.Key.Split('.');
                for (int i = 0; i < keys.Length - 1; i++)
                {
                    var key = keys[i];
                    // The cast throws InvalidCastException if an earlier policy already put a
                    // non-object value at this name, such as "Network" = 5 followed by
                    // "Network.Port".
                    var subContainer = (JObject)currentContainer[key];
                    if (subContainer == null)
                    {
                        currentContainer.Add(key, JObject.Parse("{}"));
                        subContainer = (JObject)currentContainer[key];
                    }

                    currentContainer = subContainer;
                }

                // JObject.Add throws ArgumentException on a duplicate name, so two policies with
                // the same key, or a key named Version, stop generation.
                currentContainer.Add(new JProperty(keys[keys.Length - 1], factoryDefaultSetting.FactoryDefault));
            }
        }

        rootContainer[@"Version"] = siusassemblyAllVersion;

        return customerSettingsToCreate.ToString(Formatting.Indented);
    }

    /// <summary>
    /// Migrates the settings.
    /// </summary>
    /// <param name="customerSettingsToMigrateJson">The customer settings to migrate json.</param>
    /// <param name="customerSettingsDefaultString">The customer settings default string.</param>
    /// <param name="settingsMigrationBehaviourContainer">The settings migration behaviour container.</param>
    /// <param name="customerSettingsChanges">The customer settings changes.</param>
    /// <param name="settingsType">Type of the settings.</param>
    /// <returns>System.String.</returns>
    internal static string MigrateSettings(JObject customerSettingsToMigrateJson, string customerSettingsDefaultString, SettingMigrationBehaviourContainer settingsMigrationBehaviourContainer, List<JsonChanges> customerSettingsChanges, string settingsType)
    {
        // Both documents must hold an object under settingsType; a missing or non-object entry
        // throws here or on the casts below, and nothing in this method catches it.
        var customerSettingsDefaultJOject = JObject.Parse(customerSettingsDefaultString);

        // Version presence is recorded before any change, because the add step may later insert
        // the default Version and the last step overwrites it.
        var noVersionInOldSettings = customerSettingsToMigrateJson[settingsType][@"Version"] == null;

        var customerSettingsToMigrate = (JObject)customerSettingsToMigrateJson[settingsType];
        var customerSettingsDefault = (JObject)customerSettingsDefaultJOject[settingsType];

        // Policies run first, on the inner containers, so version checks compare against the
        // customer's original Version and only values the customer already had are overwritten or
        // deleted.
        ApplySpecialMigrationPolicies(settingsMigrationBehaviourContainer, customerSettingsToMigrate, customerSettingsDefault, customerSettingsChanges, noVersionInOldSettings);

        // Runs on the whole documents rather than the containers, so root properties present only
        // in the defaults are added too.
        AddNewSettingsToCustomerSettingsRecursive(customerSettingsToMigrateJson, customerSettingsDefaultJOject);

        // use the default version always
        ((JObject)customerSettingsToMigrateJson[settingsType]).Property(@"Version").Value = customerSettingsDefaultJOject[settingsType][@"Version"];

        return customerSettingsToMigrateJson.ToString(Formatting.Indented);
    }

    /// <summary>
    /// Applies the special migration policies.
    /// </summary>
    /// <param name="settingsMigrationBehaviourContainer">The settings migration behaviour container.</param>
    /// <param name="settingsRootToMigrate">The settings root to migrate.</param>
    /// <param name="settingsRootDefault">The settings root default.</param>
    /// <param name="customerSettingsChanges">The customer settings changes.</param>
    /// <param name="hasNoVersion">if set to <c>true</c> [has no version].</param>
    private static void ApplySpecialMigrationPolicies(SettingMigrationBehaviourContainer settingsMigrationBehaviourContainer, JObject settingsRootToMigrate, JObject settingsRootDefault, List<JsonChanges> customerSettingsChanges, bool hasNoVersion)
    {
        // Each policy has its own try block: a failure on one key, such as an unparsable version,
        // a path through a non-object, or a key missing from the defaults when a value is copied,
        // is logged at Debug level and the loop continues.
        foreach (var behaviourPolicy in settingsMigrationBehaviourContainer.MigrateBehaviourPolicies)
        {
            try
            {
                JProperty customerPropertyToMigrate = null;
                // Null when the key is not in the defaults; it is dereferenced only when a
                // customer property was picked for overwrite.
                var settingDefaultOfCurrentPolicy = JObjectHelper.GetPropertyByKey(settingsRootDefault, behaviourPolicy.Key);

                // The switch only chooses which customer property, if any, gets the default value;
                // the copy happens after it. The custom-action case instead ends the iteration
                // with continue.
                switch (behaviourPolicy.OverwritePolicy)
                {
                    case OverwritePolicyEnum.OwPolicyOverwriteAlways:
                        customerPropertyToMigrate = JObjectHelper.GetPropertyByKey(settingsRootToMigrate, behaviourPolicy.Key);
                        break;
                    case OverwritePolicyEnum.OwPolicyOverwriteIfVersionOlderThan:
                        // if old version is older than the version of the policy, overwrite the setting with the current (default) version
                        if (!string.IsNullOrEmpty(behaviourPolicy.ApplyIfVersionOlderThan))
                        {
                            var isOldVersion = false;

                            // A customer file without Version always counts as older than the
                            // policy version.
                            if (hasNoVersion)
                            {
                                isOldVersion = true;
                            }
                            else
                            {
                                // NuGetVersion.Parse throws for an invalid Version string, which
                                // aborts this policy through the outer catch.
                                var currentVersion = NuGetVersion.Parse(settingsRootToMigrate[@"Version"].ToString());
                                // Policy 2.0.0 against customer 1.5.0 gives 2.0.0.CompareTo(1.5.0)
                                // > 0, so the value is overwritten; a customer at 2.0.0 or later
                                // keeps its own value.
                                isOldVersion = NuGetVersion.Parse(behaviourPolicy.ApplyIfVersionOlderThan).CompareTo(currentVersion) > 0;
                            }

                            if (isOldVersion)
                            {
                                customerPropertyToMigrate = JObjectHelper.GetPropertyByKey(settingsRootToMigrate, behaviourPolicy.Key);
                            }
                        }
                        else
                        {
                            Log.Warning("SettingMigration: Overwrite Policy is ApplyIfVersionOlderThan, but no version is defined. Setting will not be overwritten!");
                        }

                        break;
                    // The match is an ordinal, case-sensitive comparison of the full dotted key
                    // with each change's Setting.
                    case OverwritePolicyEnum.OwPolicyOverwriteIfDefault:
                        // if a setting wasn't changed by the user, we overwrite the value with the new default value from the BRAVORIOAssembly
                        // Enthält die Liste der geänderten Settings den Key?
                        if (customerSettingsChanges.Any(x => x.Setting.Equals(behaviourPolicy.Key)))
                        {
                            break;
                        }

                        customerPropertyToMigrate = JObjectHelper.GetPropertyByKey(settingsRootToMigrate, behaviourPolicy.Key);
                        break;
                    case OverwritePolicyEnum.OwPolicyCustomAction:
                        try
                        {
                            // SelectToken reads the key as a JSON path, so "A.B" reaches the
                            // nested token; a missing key gives null, which is passed to the
                            // action as is.
                            var customerSettingValue = settingsRootToMigrate.SelectToken(behaviourPolicy.Key);
                            var customerSettingMigrationVersion = settingsRootToMigrate.SelectToken(@"Version");
                            var customerMigrationActionType = GetCustomAction(behaviourPolicy.CustomAction);

                            if (customerMigrationActionType == null)
                            {
                                Log.Error("CustomMigrationAction not found: {customMigrationAction}", behaviourPolicy.CustomAction);
                                continue;
                            }

                            // Activator.CreateInstance needs a public parameterless constructor;
                            // without one it throws, and the surrounding catch logs a failed
                            // custom migration.
                            if (Activator.CreateInstance(customerMigrationActionType) is not ICustomMigrationAction customerMigrationAction)
                            {
                                Log.Error("CustomMigrationAction can not be created: {customMigrationAction}", behaviourPolicy.CustomAction);
                                continue;
                            }

                            // The action receives the actual tokens of the customer document, so
                            // changes it makes to them end up in the migrated result.
                            customerMigrationAction.Migrate(customerSettingValue, customerSettingMigrationVersion);
                            Log.Information("Custom Action successfully executed: {customMigrationAction}", behaviourPolicy.CustomAction);
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex, "Custom Migration failed");
                        }

                        // continue skips both the default copy and DeleteFromCustomerSetting for
                        // custom-action policies, whether the action succeeded or failed.
                        continue;
                    case OverwritePolicyEnum.OwPolicyNoOverwrite:
                    default:
                        break;
                }

                // Only a value the customer already has is replaced; missing keys are left to
                // AddNewSettingsToCustomerSettingsRecursive, which adds them with defaults.
                if (customerPropertyToMigrate != null)
                {
                    customerPropertyToMigrate.Value = settingDefaultOfCurrentPolicy.Value;
                    Log.Information("SettingMigration: Setting {settingKey} set to default Value {settingValue}, is configured to always be set at migration.", behaviourPolicy.Key, settingDefaultOfCurrentPolicy.Value.ToString());
                }

                // Deletion does not depend on OverwritePolicy and runs after any overwrite.
                // Because MigrateSettings adds missing default keys afterwards, a deleted key that
                // still exists in the defaults comes back with its default value.
                if (behaviourPolicy.DeleteFromCustomerSetting)
                {
                    try
                    {
                        // Custom Versionhandling
                        if (!string.IsNullOrEmpty(behaviourPolicy.ApplyIfVersionOlderThan))
                        {
                            // Same version rule as the overwrite case: with no Version in the
                            // customer file the key is removed.
                            var resultVersionCheck = hasNoVersion;
                            if (!resultVersionCheck)
                            {
                                var currentVersion = NuGetVersion.Parse(settingsRootToMigrate[@"Version"].ToString());
                                var versionUpToDelete = NuGetVersion.Parse(behaviourPolicy.ApplyIfVersionOlderThan);

                                resultVersionCheck = versionUpToDelete.CompareTo(currentVersion) > 0;

                                if (resultVersionCheck)
                                {
                                    Log.Information("SettingMigration: Setting {settingKey} will be removed from CustomerSettings because old version was older than {VersionUpToDelete} was {CurrentVersion}", behaviourPolicy.Key, versionUpToDelete, currentVersion);
                                }
                            }

                            if (resultVersionCheck)
                            {
                                customerPropertyToMigrate = JObjectHelper.GetPropertyByKey(settingsRootToMigrate, behaviourPolicy.Key);
                                // A missing key gives null and nothing is removed, yet the removal
                                // is still logged.
                                customerPropertyToMigrate?.Remove();
                                Log.Information("SettingMigration: Setting {settingKey} removed from CustomerSettings", behaviourPolicy.Key);
                            }
                        }
                        else
                        {
                            customerPropertyToMigrate = JObjectHelper.GetPropertyByKey(settingsRootToMigrate, behaviourPolicy.Key);
                            customerPropertyToMigrate?.Remove();
                            Log.Information("SettingMigration: Setting {settingKey} removed from CustomerSettings as it is no more used.", behaviourPolicy.Key);
                        }
                    }
                    catch (Exception)
                    {
                        // Exceptions from the lookup or the version parsing stop here and are
                        // logged only at Verbose level, so the outer catch is not reached.
                        Log.Verbose("SettingMigration: Couldn't delete setting {settingKey}, because it is already not existing.", behaviourPolicy.Key);
                    }
                }
            }
            catch (Exception)
            {
                Log.Debug("SettingMigration: Setting Migration of Setting {settingKey} failed. Was probably not existing in old customer file.", behaviourPolicy.Key);
            }
        }
    }

    /// <summary>
    /// Adds the new settings to customer settings recursive.
    /// </summary>
    /// <param name="customerSettingsToMigrateJson">The customer settings to migrate json.</param>
    /// <param name="customerSettingsDefaultJson">The customer settings default json.</param>
    private static void AddNewSettingsToCustomerSettingsRecursive(JObject customerSettingsToMigrateJson, JObject customerSettingsDefaultJson)
    {
        // Tracks the customer property that matches, or was inserted for, the latest default
        // property, so each missing setting lands right after its predecessor from the defaults.
        // With defaults A,B,C and customer C,A: A exists, B goes after A, C exists, giving C,A,B.
        JProperty lastCheckedProperty = null;
        foreach (var setting in customerSettingsDefaultJson.Properties())
        {
            if (customerSettingsToMigrateJson[setting.Name] == null)
            {
                // With no anchor yet, the missing setting comes before every matched one in the
                // defaults and is put first.
                if (lastCheckedProperty == null)
                {
                    customerSettingsToMigrateJson.AddFirst(setting);
                }
                else
                {
                    lastCheckedProperty.AddAfterSelf(setting);
                }

                // The anchor is read back from the customer object by name, so the next insert is
                // placed relative to the property now in the customer tree.
                lastCheckedProperty = customerSettingsToMigrateJson.Property(setting.Name);
                Log.Information("SettingMigration: Added new Setting {settingName} with Value {settingValue} to customer settings.", setting.Name, setting.Value.ToString());
            }
            else
            {
                lastCheckedProperty = customerSettingsToMigrateJson.Property(setting.Name);
                // Only object values are merged further; existing scalars and arrays keep the
                // customer's value even when the default differs, and customer properties absent
                // from the defaults are never removed.
                if (setting.Value is JObject)
                {
                    // The cast throws InvalidCastException when the customer holds a non-object
                    // where the default has an object; neither this method nor MigrateSettings
                    // catches it.
                    AddNewSettingsToCustomerSettingsRecursive((JObject)customerSettingsToMigrateJson[setting.Name], (JObject)setting.Value);
                }
            }
        }
    }

    /// <summary>
    /// Gets the custom action.
    /// </summary>
    /// <param name="fullQualifiedCustomMigrationAction">The full qualified custom migration action.</param>
    /// <returns>System.Type.</returns>
    private static Type GetCustomAction(string fullQualifiedCustomMigrationAction)
    {
        Log.Debug("Custom Migration Action called: {customMigrationAction}", fullQualifiedCustomMigrationAction);
        // GetEntryAssembly can return null, in which case the lookup logs an error and returns
        // null.
        var entryAssembly = Assembly.GetEntryAssembly();
        if (entryAssembly == null)
        {
            Log.Error("No entry assembly found.");
            return null;
        }

        // Only the entry assembly is searched, and the name must equal Type.FullName exactly,
        // namespace included. GetTypes can throw ReflectionTypeLoadException, which reaches the
        // caller's catch.
        return entryAssembly.GetTypes()
            .Where(p => p.GetInterfaces().Contains(typeof(ICustomMigrationAction)) && !p.IsAbstract)
            .FirstOrDefault(x => x.FullName == fullQualifiedCustomMigrationAction);
    }
}
