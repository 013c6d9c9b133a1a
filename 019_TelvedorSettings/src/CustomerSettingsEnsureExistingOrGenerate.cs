/*
 * Makes sure a readable customer settings JSON file exists for one settings type, and builds it
 * from other sources when it does not. The constructor builds all paths from the settings root,
 * the customer root and the type name. For example, type "Net", settings root "cfg", customer root
 * "data" and appendix "_usage.json" give "cfg/Net_factory.json", "data/Net_customer.json" and
 * "cfg/Net_usage.json". TryEnsureExistingOrGenerate first creates the customer directory. It then
 * accepts an existing file that parses as a JSON object. An unparseable file is moved aside to a
 * backup. After that, it generates the file from the usage file, and failing that, copies the
 * factory file. Each step reports failure through a false return and a log entry instead of
 * throwing.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Telvedor.Settings.Models;
using Serilog;

namespace Telvedor.Settings
{
    public class CustomerSettingsEnsureExistingOrGenerate
    {
        /// <summary>
        /// Used both to build the file names and to ask SettingsChecker for the generated customer
        /// JSON.
        /// </summary>
        private readonly string _settingsTypeName;
        private readonly string _factorySettingsFile;
        private readonly string _customerSettingsRoot;
        private readonly string _customerSettingsFile;
        private readonly string _usageSettingsFile;

        public CustomerSettingsEnsureExistingOrGenerate(string settingsRoot, string settingsTypeName,
            string customerSettingsRoot, string usageFileAppendix)
        {
            _settingsTypeName = settingsTypeName;
            _factorySettingsFile = Path.Combine(settingsRoot, _settingsTypeName + "_factory.json");
            _customerSettingsRoot = customerSettingsRoot;
            _customerSettingsFile = Path.Combine(customerSettingsRoot, _settingsTypeName + "_customer.json");
            // The appendix is joined straight onto the type name with no separator, so it has to
            // carry its own leading characters and extension.
            _usageSettingsFile = Path.Combine(settingsRoot, _settingsTypeName + usageFileAppendix);
            WarnForMissingUsageSettingsFile();
        }

        /// <summary>
        /// Returns true as soon as one source produces the customer file. Returns false if the
        /// directory cannot be made or neither the usage nor the factory route succeeds.
        /// </summary>
        public bool TryEnsureExistingOrGenerate()
        {
            if (!TryEnsureCustomerSettingsRootExists())
            {
                return false;
            }

            if (File.Exists(_customerSettingsFile))
            {
                try
                {
                    // The parse only checks validity: the result is discarded, and a root that is
                    // not a JSON object also counts as unparseable.
                    JObject.Parse(File.ReadAllText(_customerSettingsFile));
                    return true;
                }
                catch
                {
                    Log.Error("{customerSettingsFile} could not be parsed. Try to rename it and generate a new one.", _customerSettingsFile);
                    // Whether or not the backup works, control falls through to the generation
                    // steps below. If the backup failed, the old file is still in place for them.
                    TryRenameCustomerSettingsFileToBackup();
                }
            }

            Log.Information("Customer settings file was not found under {CustomerSettingsPath}", _customerSettingsFile);
            // The usage file takes priority; the factory copy is tried only when the usage file is
            // missing or generation from it fails.
            if (File.Exists(_usageSettingsFile) && TryCreateCustomerSettingsFromUsageFile())
            {
                return true;
            }

            if (File.Exists(_factorySettingsFile) && TryCreateCustomerSettingsFromFactorySettingsFile())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Directory.CreateDirectory also creates missing parent folders. Any IO or permission
        /// error becomes a false return.
        /// </summary>
        private bool TryEnsureCustomerSettingsRootExists()
        {
            try
            {
                if (!Directory.Exists(_customerSettingsRoot))
                {
                    Directory.CreateDirectory(_customerSettingsRoot);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to ensure that customer settings root {CustomerSettingsRoot} exists", _customerSettingsRoot);
                return false;
            }
        }

        private bool TryCreateCustomerSettingsFromFactorySettingsFile()
        {
            try
            {
                // Copy is called without overwrite, so it throws when the customer file already
                // exists, for example after a failed backup rename. That is caught and reported as
                // false.
                File.Copy(_factorySettingsFile, _customerSettingsFile);
                Log.Information("Generated customer settings file {CustomerSettingsFilePath} from factory settings file", _customerSettingsFile);
                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex,
                    "Failed to copy factory settings file {FactorySettingsFile} to customer settings file {CustomerSettingsFile} (could be missing access rights)",
                    _factorySettingsFile, _customerSettingsFile);
                return false;
            }
        }

        /// <summary>
        /// Renames the customer file to the same name with extension "org", e.g.
        /// "Net_customer.json" becomes "Net_customer.org". Any older backup is deleted first so the
        /// move does not collide.
        /// </summary>
        private bool TryRenameCustomerSettingsFileToBackup()
        {
            if (!File.Exists(_customerSettingsFile))
            {
                return false;
            }

            try
            {
                var backupFilename = Path.ChangeExtension(_customerSettingsFile, "org");
                if (string.IsNullOrEmpty(_customerSettingsFile))
                {
                    return false;
                }

                if (string.IsNullOrEmpty(backupFilename))
                {
                    return false;
                }

                if (File.Exists(backupFilename))
                {
                    File.Delete(backupFilename);
                }

                File.Move(_customerSettingsFile, backupFilename);
                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Creating the backup file didn't work. Issues with writing to the disk.");
                return false;
            }
        }

        /// <summary>
        /// Deserializes the usage file into a SettingUsageBehaviourContainer and lets
        /// SettingsChecker turn it into customer JSON. A null or empty result is treated as
        /// failure.
        /// </summary>
        private bool TryCreateCustomerSettingsFromUsageFile()
        {
            try
            {
                var settingUsageBehaviours =
                    Newtonsoft.Json.JsonConvert.DeserializeObject<SettingUsageBehaviourContainer>(File.ReadAllText(_usageSettingsFile));
                var customerSettingsJson = SettingsChecker.GenerateCustomerSettingsJsonFromUsageSettingsFile(settingUsageBehaviours, _settingsTypeName);
                if (string.IsNullOrEmpty(customerSettingsJson))
                {
                    Log.Warning("Failed to generate customer settings file (could be missing access rights to {CustomerSettingsPath})", _customerSettingsFile);
                    return false;
                }

                // WriteAllText overwrites any file already at the path.
                File.WriteAllText(_customerSettingsFile, customerSettingsJson);
                Log.Information("Generated customer settings file {CustomerSettingsFilePath} from usage file", _customerSettingsFile);
                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to create customer settings file");
                return false;
            }
        }

        /// <summary>
        /// Runs only once, from the constructor, so a usage file added later is not reported again.
        /// </summary>
        private void WarnForMissingUsageSettingsFile()
        {
            if (!File.Exists(_usageSettingsFile))
            {
                Log.Warning("Usage settings file was not found under {UsageSettingsPath}", _usageSettingsFile);
            }
        }
    }
}
