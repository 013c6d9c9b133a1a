/*
 * Builds typed settings objects from layered JSON files and registers them with dependency
 * injection. For a settings type named T, it reads T.json, the usage file and Schemas/tschema.json
 * (type name lowercased) from the settings root, and T_customer.json and T_customerChanges.json
 * from the customer root. A migration step runs first and may rewrite or delete the customer file,
 * depending on T_migration.json and on version strings. Generation then layers code defaults,
 * product file, customer file, caller overrides and environment variables. The logging setup and
 * the general entry point both follow this migrate-then-generate order; the general one also
 * registers each property as options plus a settings storage singleton.
 */
namespace Telvedor.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using ErrorHandling;
    using Exceptions;
    using JsonHelpers;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Models;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Telvedor.Common.ProductVersion;
    using NuGet.Versioning;
    using Serilog;
    using Serilog.Exceptions;

    /// <summary>
    /// Only static extension methods; the one piece of shared state they touch is Serilog's global
    /// Log.Logger, which AddTelvedorLogging replaces twice.
    /// </summary>
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Sets up logging in two stages: first a Debug-level async console logger, so that
        /// migration and generation can already log, then a logger built from the LogSettings
        /// files. The files are found under the type name, e.g. LogSettings.json and
        /// LogSettings_customer.json.
        /// </summary>
        public static void AddTelvedorLogging(this IServiceCollection serviceCollection, string logSettingsRoot, string customerLogSettingsRoot)
        {
            var logSettings = new LogSettings.LogSettings();

            // If the generated settings come back null, this bootstrap logger stays the global
            // logger and no ILogBehaviour is registered.
            Log.Logger = new LoggerConfiguration().MinimumLevel.Debug()
                .Enrich.WithExceptionDetails()
                .WriteTo.Async(a => a.Console()).CreateLogger();

            // Migration has to run before generation so that generation reads the already migrated
            // customer file; the migration info is discarded here, unlike in the general entry
            // point.
            CheckIfMigrationIsNeededAndMigrateIfNeeded(logSettingsRoot, customerLogSettingsRoot, logSettings, "_usage.json");
            var logSettingsAppliedFromFile = (LogSettings.LogSettings)GenerateSettingsUsingSchemasAndOptionalCustomerSettings(logSettingsRoot, customerLogSettingsRoot, logSettings, usageFileAppendix: "_usage.json");

            if (logSettingsAppliedFromFile != null)
            {
                // Environment variables in %NAME% form are expanded first, then FileInfo turns a
                // relative path into an absolute one against the current working directory, e.g.
                // logs\app.log becomes <cwd>\logs\app.log.
                logSettingsAppliedFromFile.FileLoggerSettings.Path = Environment.ExpandEnvironmentVariables(logSettingsAppliedFromFile.FileLoggerSettings.Path);
                var logFileInfo = new FileInfo(logSettingsAppliedFromFile.FileLoggerSettings.Path);
                logSettingsAppliedFromFile.FileLoggerSettings.Path = logFileInfo.FullName;
                var logBehaviour = new LogBehaviour(logSettingsAppliedFromFile);
                Log.Logger = logBehaviour.CreateLogger();
                // This registration only reaches the settings storage if this method runs before
                // the general entry point on the same collection.
                serviceCollection.AddSingleton<ILogBehaviour>(logBehaviour);
            }
        }

        /// <summary>
        /// Reads one setting as a string without building the whole object, trying three sources in
        /// order: the customer file, the FactoryDefault in the usage file, then the product file.
        /// For type AppSettings and key "Port", the JSON files are searched at "AppSettings.Port"
        /// while the usage policies are matched on Key "Port". Returns null when no source has it;
        /// the service collection itself is not used.
        /// </summary>
        public static string GetSettingDirect(this IServiceCollection serviceCollection, string key, string settingsRoot, string customerSettingsRoot, object productSettings, string usageFileAppendix = "_usage.json")
        {
            var settingTypeName = productSettings.GetType().Name;
            var customerSettingsFile = Path.Combine(customerSettingsRoot, settingTypeName + "_customer.json");
            var usageSettingsFile = Path.Combine(settingsRoot, settingTypeName + usageFileAppendix);
            var productSettingsFile = Path.Combine(settingsRoot, settingTypeName + ".json");

            if (File.Exists(customerSettingsFile))
            {
                try
                {
                    // A corrupt customer file is only logged at Debug level, and the search falls
                    // through to the usage file.
                    var settingsFound = JObject.Parse(File.ReadAllText(customerSettingsFile));
                    var settingValue = JObjectHelper.GetPropertyByKey(settingsFound, settingTypeName + "." + key);
                    if (settingValue != null)
                    {
                        return settingValue.Value.ToString();
                    }
                }
                catch (Exception e)
                {
                    Log.Debug(e, "{class} Setting {SettingPath} can not be read from customer settings file because it is corrupt.", MethodBase.GetCurrentMethod()?.DeclaringType, productSettingsFile);
                }
            }

            Log.Debug("{class} Setting {SettingKey} not found in customerSettings searching in usages", MethodBase.GetCurrentMethod()?.DeclaringType, key);

            // Reading and parsing the usage file has no try/catch here, so malformed JSON in it
            // throws out of this method instead of falling through to the product file.
            if (File.Exists(usageSettingsFile) &&
                JsonConvert.DeserializeObject<SettingUsageBehaviourContainer>(File.ReadAllText(usageSettingsFile))?.SettingPolicies is { } defaultSettingsUsageBehaviourList)
            {
                // Keys are compared ordinally and case-sensitively; if keys repeat, the first
                // matching policy wins.
                var settingWithDefaultValue = defaultSettingsUsageBehaviourList.FirstOrDefault(x => x.Key.Equals(key));
                if (settingWithDefaultValue != null)
                {
                    return settingWithDefaultValue.FactoryDefault.ToString();
                }
            }

            Log.Debug("{class} Setting {SettingKey} not found in usages searching in ProductSettings.json", MethodBase.GetCurrentMethod()?.DeclaringType, key);

            if (File.Exists(productSettingsFile))
            {
                try
                {
                    var productSettingsJson = File.ReadAllText(productSettingsFile);
                    var productSettingsJsonObject = JObject.Parse(productSettingsJson);
                    var settingValue = JObjectHelper.GetPropertyByKey(productSettingsJsonObject, settingTypeName + "." + key);
                    if (settingValue != null)
                    {
                        return settingValue.Value.ToString();
                    }
                }
                catch (Exception)
                {
                    // Covers both read and parse failures of the product file; the method then
                    // returns null.
                    Log.Warning(
                        "{class} Could not Parse ProductSettings.json File. Installation of product seems to be corrupt, try to reinstall.", MethodBase.GetCurrentMethod()?.DeclaringType);
                }
            }

            Log.Debug("{class} Setting {SettingKey} not found in ProductSettings.json return null caller can use value of default object", MethodBase.GetCurrentMethod()?.DeclaringType, key);
            return null;
        }

        /// <summary>
        /// Main entry point. It runs migration and registers the resulting TelvedorMigrationInfo,
        /// builds the settings object, registers each public property as options and adds a
        /// TelvedorSettingsStorage singleton. The same object instance that goes to the storage is
        /// returned. A missing schema file or any failure while registering options throws
        /// TelvedorSettingsGenerationException.
        /// </summary>
        public static object GenerateSettingsFromTelvedorAndReturnToDefaultsIfEvalFails(this IServiceCollection serviceCollection, string settingsRoot, string customerSettingsRoot, object productSettings, Dictionary<string, object> settingsToOverwrite = null, string usageFileAppendix = "_usage.json")
        {
            // Registers the options infrastructure that the reflective Configure calls below rely
            // on.
            serviceCollection.AddOptions();

            var migrationInfo = CheckIfMigrationIsNeededAndMigrateIfNeeded(settingsRoot, customerSettingsRoot, productSettings, usageFileAppendix);
            serviceCollection.AddSingleton(migrationInfo);

            var productSettingsCreatedFromFileOrDefaults = GenerateSettingsUsingSchemasAndOptionalCustomerSettings(settingsRoot, customerSettingsRoot, productSettings, settingsToOverwrite, usageFileAppendix);

            var usageBehaviourContainerFile = Path.Combine(settingsRoot, productSettings.GetType().Name + usageFileAppendix);
            // Null when the usage file is missing or unreadable; in that case no property is
            // skipped below and the storage receives null policies.
            var defaultSettingUsagePolicyList = FindCorrectUsageBehaviourListOrNull(usageBehaviourContainerFile);

            try
            {
                // The overload Configure<TOptions>(IServiceCollection, IConfiguration) is found by
                // its non-generic parameter types, so it can be closed over each property type,
                // which is only known at runtime.
                var configureMethodInfo = typeof(OptionsConfigurationServiceCollectionExtensions).GetMethod("Configure", new Type[] { typeof(IServiceCollection), typeof(IConfiguration) });
                if (configureMethodInfo == null)
                {
                    Log.Error("{class} Failed to get Configure Method", MethodBase.GetCurrentMethod()?.DeclaringType);
                    // Without the Configure method, nothing is registered as options and no
                    // storage is added; the built settings are still returned.
                    return productSettingsCreatedFromFileOrDefaults;
                }

                // Each public property becomes its own options type, e.g. a Database property of
                // type DbSettings yields IOptions<DbSettings>. Its values come from the property's
                // current value, not from any file.
                var propertyInfos = productSettingsCreatedFromFileOrDefaults.GetType().GetTypeInfo().GetProperties();
                foreach (var propertyInfo in propertyInfos)
                {
                    // A property is skipped only when its usage policy sets
                    // DoNotAppendToServiceCollection; properties without a policy are registered.
                    var usageBehaviour = defaultSettingUsagePolicyList?.FirstOrDefault(x => x.Key.Equals(propertyInfo.Name));
                    if (usageBehaviour is { DoNotAppendToServiceCollection: true })
                    {
                        continue;
                    }

                    // The value is turned into JSON and then into configuration key/value pairs,
                    // so the standard options binder fills the options instance from those pairs.
                    var propertyValueJson = JsonConvert.SerializeObject(propertyInfo.GetValue(productSettingsCreatedFromFileOrDefaults));
                    var funcToInvoke = configureMethodInfo.MakeGenericMethod(propertyInfo.PropertyType);
                    var provider = new TelvedorSettingsJsonConfigurationProvider(propertyValueJson);
                    // For a static method, Invoke ignores its first argument; the array supplies
                    // the actual services and configuration parameters.
                    funcToInvoke.Invoke(
                        serviceCollection,
                        new object[]
                        {
                            serviceCollection,
                            new ConfigurationBuilder()
                                .AddInMemoryCollection(provider.GetData().ToList())
                                .Build(),
                        });
                }
            }
            catch (Exception e)
            {
                // An exception thrown inside Configure arrives wrapped in
                // TargetInvocationException. It is logged here with full details and then replaced
                // by a generation exception that carries only the message.
                Log.Error(e, $"Failed to insert children of settings object as options into servicecollection");
                throw new TelvedorSettingsGenerationException("Failed to insert children of settings object as options into servicecollection");
            }

            // Must match the path built during generation, which throws if this file is absent,
            // e.g. AppSettings maps to Schemas/appsettingsschema.json.
            var schemaFilePath = settingsRoot + "/Schemas/" + productSettings.GetType().Name.ToLower() + "schema.json";

            // An intermediate provider is built only to fetch the ILogBehaviour registered by
            // AddTelvedorLogging. If that was not called, the value is null.
            var logBehaviour = serviceCollection.BuildServiceProvider().GetService<ILogBehaviour>();
            serviceCollection.AddSingleton<ITelvedorSettingsStorage>(new TelvedorSettingsStorage(customerSettingsRoot, productSettingsCreatedFromFileOrDefaults, JSchemaHelper.LoadSchemaFromFile(schemaFilePath), defaultSettingUsagePolicyList, logBehaviour));

            return productSettingsCreatedFromFileOrDefaults;
        }

        /// <summary>
        /// Returns null in three cases: the file is missing (logged as a warning), reading or
        /// deserializing fails (logged as an error), or the JSON is null or has no SettingPolicies.
        /// </summary>
        private static List<SettingUsageBehaviourPolicy> FindCorrectUsageBehaviourListOrNull(string usageSettingsFile)
        {
            List<SettingUsageBehaviourPolicy> defaultSettingUsagePolicyList = null;
            // Declared outside the try so the catch can log whatever was read; if reading itself
            // failed, it is still empty.
            var usageSettingsFileContent = string.Empty;
            try
            {
                if (File.Exists(usageSettingsFile))
                {
                    usageSettingsFileContent = File.ReadAllText(usageSettingsFile);
                    var usageBehaviourContainer = JsonConvert.DeserializeObject<SettingUsageBehaviourContainer>(usageSettingsFileContent);
                    defaultSettingUsagePolicyList = usageBehaviourContainer?.SettingPolicies;
                    Log.Debug("{class} Usage settings file found at {UsageSettingsFile}", MethodBase.GetCurrentMethod()?.DeclaringType, usageSettingsFile);
                }
                else
                {
                    Log.Warning("{class} Usage settings file was not found at {UsageSettingsFile}", MethodBase.GetCurrentMethod()?.DeclaringType, usageSettingsFile);
                }
            }
            catch (Exception e)
            {
                Log.Error(e, "{class} Failed to read and deserialize usage settings file at {UsageSettingsFile} (content: {UsageSettingsFileContent})", MethodBase.GetCurrentMethod()?.DeclaringType, usageSettingsFile, usageSettingsFileContent);
            }

            return defaultSettingUsagePolicyList;
        }

        /// <summary>
        /// Returns true only when the customer file exists and parses, has a Version under the
        /// type-name object, both versions parse as NuGet versions, and the assembly version is the
        /// lower one. A missing file, invalid JSON, a missing Version or an unparsable version each
        /// yield false.
        /// </summary>
        private static bool CustomerSettingsFileWasCreatedWithNewerVersion(string settingsRoot, string customerSettingsRoot, object settings)
        {
            var settingTypeName = settings.GetType().Name;
            var customerSettingsFile = Path.Combine(customerSettingsRoot, $"{settingTypeName}_customer.json");
            if (!File.Exists(customerSettingsFile))
            {
                return false;
            }

            // An unreadable file counts as not newer; it is set aside and generated again below.
            JObject customerSettingsFileJson;
            try
            {
                customerSettingsFileJson = JObject.Parse(File.ReadAllText(customerSettingsFile));
            }
            catch (JsonReaderException)
            {
                return false;
            }
            // The version sits at TypeName.Version, e.g. {"AppSettings": {"Version": "2.1.0"}}.
            var customerFileVersionToken = ((JObject)customerSettingsFileJson[settingTypeName])?["Version"];
            if (customerFileVersionToken == null)
            {
                return false;
            }

            // The version compared is the product version of Telvedor.Settings.dll in the executing
            // assembly's directory. It is not the version of the host application.
            var swAssemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? throw new DirectoryNotFoundException(), "Telvedor.Settings.dll");
            var currentSwVersionInfo = FileVersionInfo.GetVersionInfo(swAssemblyPath);
            if (!NuGetVersion.TryParse(currentSwVersionInfo.ProductVersion, out var versionCurrentSw))
            {
                return false;
            }

            var versionStringCustomerFile = customerFileVersionToken.ToString();
            if (!NuGetVersion.TryParse(versionStringCustomerFile, out var versionCustomerFile))
            {
                return false;
            }

            // Uses NuGet semantic ordering: 2.1.0 is below 2.10.0, and 2.1.0-beta is below 2.1.0.
            // So a prerelease build treats a file stamped by the matching release as newer.
            var customerFileIsNewer = versionCurrentSw < versionCustomerFile;
            if (customerFileIsNewer)
            {
                // The doubled braces in the interpolated string produce literal
                // {CustomerSettingsFileVersion} and {AssemblyVersion} placeholders, which Serilog
                // then fills from the arguments.
                Log.Warning($"Customer Settings file version ({{CustomerSettingsFileVersion}}) is newer than Assembly version ({{AssemblyVersion}})", versionCustomerFile, versionCurrentSw);
            }

            return customerFileIsNewer;
        }

        /// <summary>
        /// Brings an existing customer file up to the running version before generation reads it.
        /// Nothing happens unless both T_migration.json and T_customer.json exist. It also stops
        /// early if the ensure step fails, if the file comes from a newer version, or if it already
        /// carries the current product version. Otherwise it records fired events, may delete the
        /// file for a fresh start, or rewrites it through SettingsChecker.MigrateSettings and
        /// stamps the current version.
        /// </summary>
        private static TelvedorMigrationInfo CheckIfMigrationIsNeededAndMigrateIfNeeded(string settingsRoot, string customerSettingsRoot, object settings, string usageFileAppendix = "_usage.json")
        {
            var productName = settings.GetType().Name;
            var customerSettingsFile = Path.Combine(customerSettingsRoot, productName + "_customer.json");
            var migrationBehaviourFile = Path.Combine(settingsRoot, productName + "_migration.json");

            // This product version is compared below as an exact string, whereas the newer-version
            // check uses NuGet ordering of Telvedor.Settings.dll.
            var fileVersionInfoOfExecAssembly = AssemblyVersionInfoExtensions.GetVersionInfoOfExecutingAssembly();
            Log.Information($"Starting up with Version: {{ProgramVersion}}", fileVersionInfoOfExecAssembly.ProductVersion);

            var migrationInfo = new TelvedorMigrationInfo();
            // A missing customer file is reported through a fired event id, also when the
            // migration file is missing too. A missing migration file alone leaves an existing
            // customer file untouched.
            if (!File.Exists(migrationBehaviourFile) || !File.Exists(customerSettingsFile))
            {
                var settingsMigrationBehaviourFound = File.Exists(migrationBehaviourFile);
                if (!settingsMigrationBehaviourFound)
                {
                    Log.Warning("{class} There is no Migration Behaviour File: The customer settings file will remain unchanged!", MethodBase.GetCurrentMethod()?.DeclaringType);
                }

                var customerSettingsFileExisted = File.Exists(customerSettingsFile);
                if (!customerSettingsFileExisted)
                {
                    migrationInfo.FiredMigrationEventIds.Add(TelvedorMigrationInfo.MigrationEventNoCustomerSettingsFileExisted);
                }

                return migrationInfo;
            }

            var settingTypeName = settings.GetType().Name;
            var customerFileGenerator = new CustomerSettingsEnsureExistingOrGenerate(settingsRoot, settingTypeName, customerSettingsRoot, usageFileAppendix);
            // When the ensure step reports failure, migration is abandoned and the fresh info is
            // returned without any event added here.
            if (!customerFileGenerator.TryEnsureExistingOrGenerate())
            {
                Log.Error("{class} Customer settings file can not be read or parsed. Generating them also failed.", MethodBase.GetCurrentMethod()?.DeclaringType);
                return migrationInfo;
            }

            if (CustomerSettingsFileWasCreatedWithNewerVersion(settingsRoot, customerSettingsRoot, settings))
            {
                Log.Warning("{class} Customer settings file migration ignored because it was created with a newer version of the application.", MethodBase.GetCurrentMethod()?.DeclaringType);
                return migrationInfo;
            }

            var customerSettingsFileJson = JObject.Parse(File.ReadAllText(customerSettingsFile));
            var customerSettingsRootObject = (JObject)customerSettingsFileJson[settingTypeName];
            if (customerSettingsRootObject != null)
            {
                var versionCustomerFile = customerSettingsRootObject["Version"];
                var settingsMigrationBehaviour = File.ReadAllText(migrationBehaviourFile);
                var settingsMigrationBehaviourContainer = JsonConvert.DeserializeObject<SettingMigrationBehaviourContainer>(settingsMigrationBehaviour);

                // Exact string equality: "2.1" and "2.1.0" count as different and lead into
                // migration, although NuGet would treat them as equal.
                if (versionCustomerFile != null && fileVersionInfoOfExecAssembly.ProductVersion.Equals(versionCustomerFile.ToString()))
                {
                    return migrationInfo;
                }

                // Events are evaluated before the fresh-start decision, so they are recorded even
                // when the file is then deleted.
                CheckMigrationEvents(migrationInfo, versionCustomerFile, settingsMigrationBehaviourContainer);

                Log.Information($"SettingMigration: Found customer settings file with version {{OldVersion}} -> migrate to current software version {{NewVersion}}", versionCustomerFile?.ToString() ?? "undefined", fileVersionInfoOfExecAssembly.ProductVersion);

                var usageBehaviourContainerFile = Path.Combine(settingsRoot, productName + usageFileAppendix);
                // The usage file must exist at this point; File.ReadAllText throws if it does not.
                var usageBehaviourContainerString = File.ReadAllText(usageBehaviourContainerFile);
                var usageBehaviourContainer = JsonConvert.DeserializeObject<SettingUsageBehaviourContainer>(usageBehaviourContainerString);
                var customerSettingsFileFallback = SettingsChecker.GenerateCustomerSettingsJsonFromUsageSettingsFile(usageBehaviourContainer, productName);

                var customerSettingsChangesFileFallback = new List<JsonChanges>();
                var customerSettingChangesFile = Path.Combine(customerSettingsRoot, productName + "_customerChanges.json");
                if (File.Exists(customerSettingChangesFile))
                {
                    // This is the diff list that generation wrote on an earlier start; it is
                    // handed to MigrateSettings together with a customer JSON built from usage
                    // defaults.
                    customerSettingsChangesFileFallback = JsonConvert.DeserializeObject<List<JsonChanges>>(File.ReadAllText(customerSettingChangesFile));
                }

                // On a fresh start the customer file has been deleted, and the method returns
                // before the write below, so nothing recreates it here.
                var freshStartGotApplied = FreshStartWasRequestedAndApplied(settingsMigrationBehaviourContainer, customerSettingsFile, customerSettingsRootObject);
                if (freshStartGotApplied)
                {
                    return migrationInfo;
                }

                var migratedCustomerSettingString = SettingsChecker.MigrateSettings(customerSettingsFileJson, customerSettingsFileFallback, settingsMigrationBehaviourContainer, customerSettingsChangesFileFallback, productName);
                // The root object is taken again from the migrated JSON and stamped with the
                // current product version, so the next start finds equal versions and skips
                // migration.
                customerSettingsFileJson = JObject.Parse(migratedCustomerSettingString);
                customerSettingsRootObject = (JObject)customerSettingsFileJson[settingTypeName];
                if (customerSettingsRootObject != null)
                {
                    customerSettingsRootObject["Version"] = fileVersionInfoOfExecAssembly.ProductVersion;
                }
            }

            // Also runs when no object existed under the type name; the file is then written back
            // as the original JSON, re-indented.
            File.WriteAllText(customerSettingsFile, customerSettingsFileJson.ToString(Formatting.Indented));

            return migrationInfo;
        }

        /// <summary>
        /// Marks the info as migrated and collects event ids. FirePolicyIfVersionOlderThan fires
        /// when the customer version is absent or below the threshold, e.g. threshold 3.0.0 fires
        /// for 2.5.0 but not for 3.0.0. FirePolicyAllwaysOnMigration fires every time, and other
        /// policies fire nothing. NuGetVersion.Parse throws on an invalid version, and nothing here
        /// catches it.
        /// </summary>
        private static void CheckMigrationEvents(TelvedorMigrationInfo migrationInfo, JToken versionCustomerFile, SettingMigrationBehaviourContainer settingsMigrationBehaviourContainer)
        {
            migrationInfo.HasMigrated = true;

            NuGetVersion versionCustomerFileSemantic = null;
            if (versionCustomerFile != null)
            {
                migrationInfo.FromVersion = versionCustomerFile.ToString();
                versionCustomerFileSemantic = NuGetVersion.Parse(versionCustomerFile.ToString());
            }

            foreach (var migrationEvent in settingsMigrationBehaviourContainer.MigrationEvents)
            {
                switch (migrationEvent.FirePolicy)
                {
                    case MigrationEventFiringPolicy.FirePolicyIfVersionOlderThan:
                    {
                        var versionInMigrationEventFile = NuGetVersion.Parse(migrationEvent.FireIfVersionOlderThan);
                        if (versionCustomerFileSemantic == null || (versionInMigrationEventFile.CompareTo(versionCustomerFileSemantic) > 0))
                        {
                            Log.Information($"MigrationEvent Fired with ID {{EventId}}", migrationEvent.EventId);
                            migrationInfo.FiredMigrationEventIds.Add(migrationEvent.EventId);
                        }

                        break;
                    }

                    case MigrationEventFiringPolicy.FirePolicyAllwaysOnMigration:
                    {
                        Log.Information($"MigrationEvent Fired with ID {{EventId}}", migrationEvent.EventId);
                        migrationInfo.FiredMigrationEventIds.Add(migrationEvent.EventId);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the customer file and returns true when the policy demands a fresh start;
        /// NoFreshStart returns false. FreshStartIfVersionOlderThan deletes when Version is absent
        /// or below ApplyIfVersionOlderThan, e.g. threshold 2.0.0 deletes a 1.9.3 file but keeps a
        /// 2.0.0 one. A parse or delete failure is logged and counts as no fresh start.
        /// </summary>
        private static bool FreshStartWasRequestedAndApplied(SettingMigrationBehaviourContainer settingsMigrationBehaviourContainer, string customerSettingsFile, JObject settingsRootToMigrate)
        {
            var freshStartPolicy = settingsMigrationBehaviourContainer.FreshStartMigrationBehaviourPolicy.FreshStartPolicy;
            try
            {
                switch (freshStartPolicy)
                {
                    case FreshStartPolicyEnum.NoFreshStart:
                    {
                        break;
                    }

                    case FreshStartPolicyEnum.FreshStartAlways:
                    {
                        Log.Information($"FreshStartAlways settings migration policy triggered");
                        File.Delete(customerSettingsFile);

                        return true;
                    }

                    case FreshStartPolicyEnum.FreshStartIfVersionOlderThan:
                    {
                        var freshStartIfVersionOlderThan = NuGetVersion.Parse(settingsMigrationBehaviourContainer.FreshStartMigrationBehaviourPolicy.ApplyIfVersionOlderThan);
                        var hasVersionInSettings = settingsRootToMigrate["Version"] != null;

                        if (!hasVersionInSettings || (freshStartIfVersionOlderThan > NuGetVersion.Parse(settingsRootToMigrate["Version"].ToString())))
                        {
                            Log.Information($"FreshStartIfVersionOlderThan settings migration policy triggered");
                            File.Delete(customerSettingsFile);

                            return true;
                        }

                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(e, "{class} Failed to parse ApplyIfVersionOlderThan", MethodBase.GetCurrentMethod()?.DeclaringType);
            }

            return false;
        }

        /// <summary>
        /// Builds the settings in layers: code defaults, then the product file (written from the
        /// defaults if absent), then the customer file with caller overrides, then environment
        /// variables. Each file's JSON first goes through
        /// SettingsChecker.EvaluateSettingsAndRemoveIfEvalFails against the schema. A missing
        /// schema throws, while a failure inside a layer is logged and keeps the previous layer's
        /// values. The customer layer's changes are also stored in T_customerChanges.json.
        /// </summary>
        private static object GenerateSettingsUsingSchemasAndOptionalCustomerSettings(string settingsRoot, string customerSettingsRoot, object settings, Dictionary<string, object> settingsToOverwrite = null, string usageFileAppendix = "_usage.json")
        {
            var settingTypeName = settings.GetType().Name;
            Log.Information($"Generate settings using schemas and optional customer settings for type {{SettingsType}}", settingTypeName);

            var productSettingsFile = Path.Combine(settingsRoot, settingTypeName + ".json");
            var settingsSchemaPath = settingsRoot + "/Schemas/" + settingTypeName.ToLower() + "schema.json";

            if (!File.Exists(settingsSchemaPath))
            {
                Log.Error("{class} Settings schema file for {SettingsType} was not found under {SettingsSchemaPath}", MethodBase.GetCurrentMethod()?.DeclaringType, settingTypeName, settingsSchemaPath);
                throw new TelvedorSettingsGenerationException("Settings schema for type " + settingTypeName + " was not found");
            }

            // When writing the product file fails, it is not read at all, and the defaults passed
            // in stay as the product layer.
            var productSettingsGotGenerated = true;
            if (!File.Exists(productSettingsFile))
            {
                Log.Information($"Settings file was not found under {{SettingsPath}} -> generate from application defaults", productSettingsFile);
                if (!TryGenerateSettingsFileFromApplicationDefaults(productSettingsFile, settings))
                {
                    Log.Warning($"Failed to write generated settings file (could be missing access rights to {{SettingsPath}}) -> using application default settings", productSettingsFile);
                    productSettingsGotGenerated = false;
                }
            }

            if (productSettingsGotGenerated)
            {
                try
                {
                    // A snapshot of the defaults, so the changes made by the product file can be
                    // diffed afterwards.
                    var defaultSettingsJson = JsonConvert.SerializeObject(settings);
                    var productSettingsUnparsed = ReadSettingsFile(productSettingsFile);

                    // This object contains only the settings objects from file -> missing ones will remain as value of type
                    var productSettingsEvaluated = SettingsChecker.EvaluateSettingsAndRemoveIfEvalFails(productSettingsUnparsed, settingsSchemaPath);
                    // Deserializing replaces the passed-in object with a new instance; from here
                    // on the method populates and returns that instance, not the caller's object.
                    settings = JsonConvert.DeserializeObject(productSettingsEvaluated, settings.GetType());

                    var settingsJsonWithAppliedProductSettings = JsonConvert.SerializeObject(settings);
                    var settingsChanges = GetJsonDiff(defaultSettingsJson, settingsJsonWithAppliedProductSettings);
                    var differences = JsonConvert.SerializeObject(settingsChanges, Formatting.Indented);
                    Log.Information($"Setting changes from settings file: {{SettingChanges}}", differences);
                }
                catch (Exception e)
                {
                    Log.Warning(e, $"Generation of settings from file failed -> using application default settings");
                }
            }

            // A customer file from a newer version only raises an error through the error handler;
            // its settings are still applied below.
            if (CustomerSettingsFileWasCreatedWithNewerVersion(settingsRoot, customerSettingsRoot, settings))
            {
                var errorHandler = BravorioErrorHandler.GetInstance();
                var raisedError = new BravorioRaisedError
                {
                    BravorioErrorCode = BravorioErrorCodes.CustomerSettingsCreatedWithNewerVersionOfSoftware,
                    CustomDescription = "Settings file: {CustomerSettingsFilename}",
                    DescriptionObjects = new object[]
                    {
                        Path.Combine(customerSettingsRoot, $"{settingTypeName}_customer.json"),
                    },
                };

                errorHandler.RaiseError(raisedError, true);
            }

            var customerFileGenerator = new CustomerSettingsEnsureExistingOrGenerate(settingsRoot, settingTypeName, customerSettingsRoot, usageFileAppendix);
            // The customer layer is applied only when the ensure step succeeds; otherwise the
            // product-layer values are returned.
            if (customerFileGenerator.TryEnsureExistingOrGenerate())
            {
                try
                {
                    var customerSettingsFile = Path.Combine(customerSettingsRoot, $"{settingTypeName}_customer.json");
                    var customerSettingChangesFile = Path.Combine(customerSettingsRoot, $"{settingTypeName}_customerChanges.json");

                    var objectSettingsJsonString = JsonConvert.SerializeObject(settings);
                    // Overrides are written into the customer file before schema evaluation, so
                    // they persist for later starts.
                    var customerSettingsString = GetCustomerSettingsStringWithOverwrittenSettingsAndSaveCustomerFileIfNeeded(customerSettingsFile, settingTypeName, settingsToOverwrite);
                    customerSettingsString = SettingsChecker.EvaluateSettingsAndRemoveIfEvalFails(customerSettingsString, settingsSchemaPath);

                    // settings is null when the product JSON deserialized to null; the customer
                    // and environment layers are then skipped.
                    if (settings != null)
                    {
                        // PopulateObject sets only properties present in the customer JSON, so
                        // absent ones keep their product values. Under
                        // ObjectCreationHandling.Auto, existing nested objects are filled in
                        // place, and Json.NET adds list items to the lists already there.
                        JsonConvert.PopulateObject(customerSettingsString, settings, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Auto });

                        var objectSettingsJsonStringWithAppliedCustomerSettings = JsonConvert.SerializeObject(settings);
                        var settingsChanges = GetJsonDiff(objectSettingsJsonString, objectSettingsJsonStringWithAppliedCustomerSettings);
                        var differences = JsonConvert.SerializeObject(settingsChanges, Formatting.Indented);

                        // The change file is rewritten only when its text differs, so an unchanged
                        // start does not touch the file.
                        var customerSettingsChangesExists = File.Exists(customerSettingChangesFile);
                        var rewriteCustomerSettingChanges = true;
                        if (customerSettingsChangesExists)
                        {
                            var existingCustomerSettingsChanges = File.ReadAllText(customerSettingChangesFile);
                            rewriteCustomerSettingChanges = !existingCustomerSettingsChanges.Equals(differences);
                        }

                        if (rewriteCustomerSettingChanges)
                        {
                            File.WriteAllText(customerSettingChangesFile, differences);
                        }

                        Log.Information($"Setting Changes from CustomerSettings: {{CustomerSettingsChanges}}", differences);

                        IList<string> appliedSettingsFromEnv = null;
                        // Environment variables are applied last and therefore win over every
                        // file. Because this happens after the diff, their effect is not part of
                        // the change file.
                        SettingPropertiesFromEnvironmentVariables.Apply(settings, settings.GetType(), ref appliedSettingsFromEnv);
                    }
                }
                catch (Exception e)
                {
                    // An exception after PopulateObject can leave settings partly filled from the
                    // customer file, because population works in place.
                    Log.Warning(e, "{class} Evaluation of customer settings from file failed -> using settings file defaults", MethodBase.GetCurrentMethod()?.DeclaringType);
                }
            }

            Log.Debug("{class} UsedSettings for type {SettingsType}: {UsedSettings}", MethodBase.GetCurrentMethod()?.DeclaringType, settingTypeName, JsonConvert.SerializeObject(settings));

            return settings;
        }

        /// <summary>
        /// Sets each override at a path prefixed with the type name, e.g. key "Port" on type
        /// AppSettings becomes "AppSettings.Port". Without overrides, the file text is returned
        /// untouched; with overrides, the re-indented JSON is returned even when nothing changed.
        /// </summary>
        private static string GetCustomerSettingsStringWithOverwrittenSettingsAndSaveCustomerFileIfNeeded(string customerSettingsFile, string settingsTypeName, Dictionary<string, object> settingsToOverwrite)
        {
            var customerSettingUnparsed = File.ReadAllText(customerSettingsFile);
            if (settingsToOverwrite != null)
            {
                var customerSettingCustomerParsedJson = JObject.Parse(customerSettingUnparsed);
                foreach (var key in settingsToOverwrite.Keys)
                {
                    JObjectHelper.SetPropertyValueWithKey(customerSettingCustomerParsedJson, settingsTypeName + "." + key, settingsToOverwrite[key]);
                }

                var customerSettingCustomerParsedWithOverwritingJsonString = customerSettingCustomerParsedJson.ToString(Formatting.Indented);

                // A file with equal content but different formatting is still rewritten, in
                // indented form.
                if (!(customerSettingUnparsed.Equals(customerSettingCustomerParsedWithOverwritingJsonString)))
                {
                    File.WriteAllText(customerSettingsFile, customerSettingCustomerParsedWithOverwritingJsonString);
                }

                customerSettingUnparsed = customerSettingCustomerParsedWithOverwritingJsonString;
            }

            return customerSettingUnparsed;
        }

        /// <summary>
        /// Wraps the serialized defaults in an object keyed by the type name, e.g. {"AppSettings" :
        /// {...}}, without a Version entry. Write failures return false instead of throwing.
        /// </summary>
        private static bool TryGenerateSettingsFileFromApplicationDefaults(string settingsFile, object settings)
        {
            var json = JsonConvert.SerializeObject(settings, Formatting.Indented);
            var jsonWithoutVersion = "{" + Environment.NewLine + "\"" + settings.GetType().Name + "\" : " + json + Environment.NewLine + "}";

            try
            {
                File.WriteAllText(settingsFile, jsonWithoutVersion);
            }
            catch (Exception e)
            {
                Log.Warning(e, "{class} Failed to write generated settings file from application defaults (could be missing access rights to {SettingsPath})", MethodBase.GetCurrentMethod()?.DeclaringType, settingsFile);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Logs and rethrows, so the caller's catch keeps the default settings for the product
        /// layer.
        /// </summary>
        private static string ReadSettingsFile(string settingsFile)
        {
            try
            {
                return File.ReadAllText(settingsFile);
            }
            catch (Exception e)
            {
                Log.Warning(e, "{class} Failed to read from product settings file (could be missing access rights to {ProductSettingsPath})", MethodBase.GetCurrentMethod()?.DeclaringType, settingsFile);
                throw;
            }
        }

        /// <summary>
        /// Compares two JSON objects property by property and returns the changed leaves with
        /// dotted paths. Nested objects recurse with the parent path as prefix, so a changed Port
        /// inside Db yields Setting "Db.Port". Only properties of existing are visited, and each of
        /// them must also exist in modified, otherwise First throws.
        /// </summary>
        private static List<JsonChanges> GetJsonDiff(string existing, string modified, string path = "")
        {
            var differences = new List<JsonChanges>();

            var modifiedJObject = JObject.Parse(modified);
            var existingJObject = JObject.Parse(existing);

            var modifiedProperties = modifiedJObject.Properties().ToList();

            foreach (var existingProp in existingJObject.Properties().ToList())
            {
                var modifiedProp = modifiedProperties.First(x => x.Path.Equals(existingProp.Path));

                // Values are compared as text, so 1 and "1" count as equal, and a differing array
                // is reported whole.
                if (!modifiedProp.Value.ToString().Equals(existingProp.Value.ToString()))
                {
                    // Recursion happens only when the new value is an object; any other changed
                    // value becomes a single entry with its old and new token.
                    if (modifiedProp.Value.Type == JTokenType.Object)
                    {
                        differences.AddRange(
                            GetJsonDiff(
                                existingProp.Value.ToString(),
                                modifiedProp.Value.ToString(),
                                path + modifiedProp.Path + "."));
                    }
                    else
                    {
                        differences.Add(
                            new JsonChanges
                            {
                                Setting = path + modifiedProp.Path,
                                OldValue = existingProp.Value,
                                NewValue = modifiedProp.Value,
                            });
                    }
                }
            }

            return differences;
        }
    }
}
