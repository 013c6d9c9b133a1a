/*
 * Stores user settings in one JSON file under the machine-wide application data folder, addressed
 * by colon-separated paths such as "Parent:Child". Every Get and Set reads the file fresh, and Set
 * writes the whole document back, so no state is kept between calls. Get reads at most two levels
 * deep, while Set walks any depth and creates missing parent objects along the way.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace FsaDataRecorderStyx.Helpers
{
    public static class UserSettings
    {
        public static void Set<T>(string path, T value)
        {
            dynamic jsonObj = JsonConvert.DeserializeObject(GetUserSettingsFileContent());
            SetValueRecursively(path, jsonObj, value);
            // The value is serialized as part of the whole document, and the file is rewritten in
            // indented form.
            string output = JsonConvert.SerializeObject(jsonObj, Formatting.Indented);
            WriteUserSettingsFileContent(output);
        }

        public static T? Get<T>(string path)
        {
            dynamic jsonObj = JsonConvert.DeserializeObject(GetUserSettingsFileContent());
            // One segment reads a top-level key and two read one nested key; three or more fall
            // through to the NotSupportedException below, which sits outside the try and so is not
            // turned into a default.
            string[] pathSections = path.Split(":");

            try
            {
                if (pathSections.Length == 1)
                {
                    return (T)jsonObj[pathSections[0]];
                }
                if (pathSections.Length == 2)
                {
                    return (T)jsonObj[pathSections[0]][pathSections[1]];
                }
            }
            catch (Exception)
            {
                // Any lookup or cast failure, such as indexing into a missing parent section or
                // casting to an incompatible type, ends here and returns default(T).
                return default(T);
            }
            throw new NotSupportedException();
        }
        private static void SetValueRecursively<T>(string sectionPathKey, dynamic jsonObj, T value)
        {
            // split the current `sectionPathKey` at the ":" delimiter 
            // and store the value until the first occurence of ":" in the `currentPathKey` variable. 
            // {
            //    "Parent":{
            //       "FirstChild":{
            //          "Property1":"Hello Human",
            //          "Property2":42
            //       }, ...
            //    }, ...
            // }
            // Example: 
            // "Parent:FirstChild:Property1:SomethingElse" will be split into { "Parent", "FirstChild:Property1:SomethingElse"}
            var pathSegments = sectionPathKey.Split(":", 2);
            var currentPathKey = pathSegments[0];
            if (pathSegments.Length > 1)
            {
                var remainingSection = pathSegments[1];
                // Missing intermediate sections are created as empty objects, so "A:B:C" applied
                // to {} yields {"A":{"B":{"C":value}}}.
                if (jsonObj[currentPathKey] == null)
                {
                    jsonObj[currentPathKey] = new Newtonsoft.Json.Linq.JObject();
                }
                SetValueRecursively(remainingSection, jsonObj[currentPathKey], value);
                return;
            }

            // Inside this block there are no other ":" anymore found in the `sectionPathKey` variable 
            jsonObj[currentPathKey] = value;
        }
        private static string GetUserSettingsPath()
        {
            var userSettingsFile = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "IndoorSwissShooting",
                "TargetOperatorBackoffice");
            if (!Directory.Exists(userSettingsFile))
            {
                Directory.CreateDirectory(userSettingsFile);
            }
            var fullPath = Path.Combine(userSettingsFile, "usersettings.json");
            // Creating the folder and an empty "{}" file on first use, which is checked on every
            // read and write, means deserializing always starts from a JSON object.
            if (!File.Exists(fullPath))
            {
                File.WriteAllText(fullPath, "{}");
            }
            return fullPath;
        }
        private static string GetUserSettingsFileContent()
        {
            return File.ReadAllText(GetUserSettingsPath());
        }

        private static void WriteUserSettingsFileContent(string content)
        {
            File.WriteAllText(GetUserSettingsPath(), content);
        }
    }
}
