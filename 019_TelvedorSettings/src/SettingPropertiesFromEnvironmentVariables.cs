using Newtonsoft.Json;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Telvedor.Settings;

/// <summary>
    /// Overrides Property values from environment variables
    /// <para>Environment variables need to have a name, most parent property name, and then the full name of the property to override</para>
    /// <para><para>E.g. if you want to change the property "AutomationSettings.DeviceAgentSettings.Port" you have to set an environment variable with the name "Telvedor_AutomationSettings_DeviceAgentSettings_Port"</para></para>
    /// </summary>
    public static class SettingPropertiesFromEnvironmentVariables
    {
        /// <summary>
        /// Overrides Property values from environment variables
        /// </summary>
        public static string Apply(object settings, Type currentProperty, ref IList<string> processedProperties, string currentPropertyFullName = null)
        {
            

            // Callers may pass a null list; it is replaced here, and through the ref parameter the
            // caller receives the new list.
            if (processedProperties == null)
            {
                processedProperties = new List<string>();
            }

            if (currentPropertyFullName == null)
            {
                // The top-level name is the type name, so a settings type named AutomationSettings
                // yields paths such as AutomationSettings.DeviceAgentSettings.Port.
                currentPropertyFullName = currentProperty.Name;
            }

            foreach (var property in currentProperty.GetProperties())
            {
                // The name is appended before the branch, so every path below must strip exactly
                // one segment afterwards to restore the parent prefix.
                currentPropertyFullName = currentPropertyFullName + "." + property.Name;

                // String and Uri are classes but are treated as leaf values; any other class type
                // is descended into by type, not by the instance value.
                if (property.PropertyType.IsClass && property.PropertyType != typeof(string) && property.PropertyType != typeof(Uri))
                {
                    // The recursive call strips its own trailing segment before returning, which
                    // gives back this level's prefix.
                    currentPropertyFullName = Apply(settings, property.PropertyType, ref processedProperties, currentPropertyFullName);
                }
                else
                {
                    processedProperties.Add(currentPropertyFullName);
                    // Dots become underscores, so the path
                    // AutomationSettings.DeviceAgentSettings.Port reads the variable
                    // AutomationSettings_DeviceAgentSettings_Port.
                    var variable = System.Environment.GetEnvironmentVariable(currentPropertyFullName.Replace('.', '_'));
                    if (!string.IsNullOrEmpty(variable))
                    {
                        try
                        {
                            // A plain text such as hello is not valid JSON, so it is wrapped as
                            // the JSON string "hello" before deserializing. Text such as 8080 or
                            // true already parses and is left unchanged.
                            if (!IsJson(variable))
                            {
                                variable = JsonConvert.SerializeObject(variable);
                            }

                            var settingValue = JsonConvert.DeserializeObject(variable, property.PropertyType);
                            // SetProperty walks the path from the settings instance, so the first
                            // segment, the type name, must match a property on that instance or be
                            // skipped there.
                            SetProperty(currentPropertyFullName, settings, settingValue);
                            Log.Information("Setting " + currentPropertyFullName + " overridden from Environment variable to: " + variable);
                        }
                        catch (Exception exc)
                        {
                            // A value that does not convert is logged and skipped, so the
                            // remaining properties are still processed.
                            Log.Error(exc, "Failed to deserialize {SettingsProperty} from environment variable string {EnvVariable}", currentPropertyFullName, variable);
                        }
                    }


                    // Remove the last part of the property name e.g. X.Y.Z --> X.Y
                    var lastDot = currentPropertyFullName.LastIndexOf(".", StringComparison.Ordinal);
                    if (lastDot >= 0)
                    {
                        currentPropertyFullName = currentPropertyFullName.Substring(0, lastDot);
                    }
                }
            }

            // Remove the last part of the property name e.g. X.Y.Z --> X.Y
            var lastDotOuter = currentPropertyFullName.LastIndexOf(".", StringComparison.Ordinal);
            // This drops the segment this call's caller appended for this class-typed property, so
            // the parent loop continues from its own prefix.
            if (lastDotOuter >= 0)
            {
                currentPropertyFullName = currentPropertyFullName.Substring(0, lastDotOuter);
            }

            return currentPropertyFullName;
        }

        /// <summary>
        /// Set the value of a compound property.
        /// </summary>
        /// <param name="compoundProperty">The properties to follow to reach the property, in the format "{subProperty1}.{subProperty2}.{subPropertyN}".</param>
        /// <param name="target">The object containing the compound property.</param>
        /// <param name="value">The value to set.</param>
        public static void SetProperty(string compoundProperty, object target, object value)
        {
            // Example: for "A.B.C", the parts A and B are followed as objects and C is the
            // property that gets set.
            string[] parts = compoundProperty.Split('.');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                var info = target.GetType().GetProperty(parts[i]);
                // A segment with no matching property is skipped and the walk continues from the
                // current object rather than failing.
                if (info != null)
                {
                    // A null intermediate value makes the next GetType call throw.
                    target = info.GetValue(target, null);
                }
            }

            var propertyInfo = target.GetType().GetProperty(parts.Last());
            // When the last name is not found on the reached object, nothing is set and no error
            // is raised.
            propertyInfo?.SetValue(target, value, null);
        }

        private static bool IsJson(string value)
        {
            try
            {
                // Only a successful parse counts as JSON; any parse exception makes the text be
                // treated as a plain string.
                JsonNode.Parse(value);
                return true;
            }
            catch
            {
                // ignored
            }

            return false;
        }
    }
