/*
 * Parses JSON text into Json.NET tokens and reads typed values out of them, turning parse or
 * lookup failures into fallback values such as null, Guid.Empty or an empty list instead of
 * exceptions. The nested helper, reached through the static Hephaistos property, reads fields
 * named by HephaistosConstants and reuses ExtractJArray for filter lists.
 */
using System;
using System.Collections.Generic;
using Hephaistos.Common.Definitions;
using Newtonsoft.Json.Linq;
using Serilog;

namespace ResourceServer.Common.Helper
{
    public static class JsonHelper
    {
        static JsonHelper()
        {
            Hephaistos = new HephaistosJsonHelper();
        }

        /// <summary>
        /// Created once by the static constructor; because it is settable, callers can replace the
        /// shared instance.
        /// </summary>
        public static HephaistosJsonHelper Hephaistos { get; set; }

        public static bool IsArray(string json)
        {
            bool isValid = true;
            try
            {
                var jArray = JArray.Parse(json);
                // A well-formed but empty array such as "[]" still counts as false.
                if (jArray.Count == 0)
                    isValid = false;
            }
            catch
            {
                isValid = false;
            }

            return isValid;
        }

        public static JArray ExtractJArray(string json)
        {
            try
            {
                return JArray.Parse(json);
            }
            catch
            {
                return null;
            }
        }

        public static JObject ExtractJObject(string json)
        {
            try
            {
                return JObject.Parse(json);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Copies only keys absent from toObj, then changes and returns toObj itself. Existing
        /// values win, so merging {a:1,b:2} into {a:5} yields {a:5,b:2}.
        /// </summary>
        public static JObject MergeJsons(JObject fromObj, JObject toObj)
        {
            foreach (var kv in fromObj)
            {
                if (toObj[kv.Key] == null)
                {
                    toObj[kv.Key] = kv.Value;
                }
            }
            return toObj;
        }

        public static Guid GetId(JObject jObject, string idField)
        {
            try
            {
                // A missing field makes ToString throw and a malformed id makes Parse throw; both
                // end as Guid.Empty.
                return Guid.Parse(jObject[idField].ToString());
            }
            catch (Exception e)
            {
                return Guid.Empty;
            }
        }

        public static List<JObject> JArrayToListObjects(JArray array)
        {
            var result = new List<JObject>();

            foreach (var item in array)
            {
                // Elements that are not objects, such as numbers or nested arrays, are added as
                // null entries, so the result keeps the array's length.
                result.Add(item as JObject);
            }

            return result;
        }

        public class HephaistosJsonHelper
        {
            public HephaistosComponentType GetComponentType(JObject jObject)
            {
                try
                {
                    var componentTypeStr = jObject[HephaistosConstants.ComponentType].ToString();

                    // Enum.Parse matches member names case-sensitively and also accepts numeric
                    // strings; a missing field or an unknown name falls back to the enum's default
                    // value.
                    return (HephaistosComponentType)Enum.Parse(typeof(HephaistosComponentType), componentTypeStr);
                }
                catch (Exception e)
                {
                    return default(HephaistosComponentType);
                }
            }

            public Guid? GetTemplateId(JObject jObject)
            {
                try
                {
                    // An absent field, an empty value and an unparsable id all give null.
                    var templateIdStr = jObject[HephaistosConstants.TemplateId] == null ? null : jObject[HephaistosConstants.TemplateId].ToString();
                    if (!string.IsNullOrEmpty(templateIdStr))
                        return Guid.Parse(templateIdStr);
                    return null;
                }
                catch (Exception e)
                {
                    return null;
                }
            }

            public Guid GetDefinitionId(JObject jObject)
            {
                try
                {
                    return Guid.Parse(jObject[HephaistosConstants.DefinitionId].ToString());
                }
                catch (Exception e)
                {
                    return Guid.Empty;
                }
            }

            public string GetDefinitionName(JObject jObject)
            {
                try
                {
                    // A missing name field throws on ToString and becomes an empty string, whereas
                    // GetStringValue returns null in that case.
                    return jObject[HephaistosConstants.Name].ToString();
                }
                catch (Exception e)
                {
                    return string.Empty;
                }
            }

            public string GetStringValue(JObject jObject, string field)
            {
                try
                {
                    return jObject[field] == null ? null : jObject[field].ToString();
                }
                catch (Exception e)
                {
                    return null;
                }
            }

            public List<string> GetComponentFilters(JObject jObject)
            {
                var result = new List<string>();

                var filters = jObject["ComponentTypeSupportedFilters"];

                if (filters != null)
                {
                    // Re-parsing the token's text accepts both a real JSON array and a string
                    // whose content is an array, since a string token's ToString yields its raw
                    // content; anything else gives an empty list.
                    var jArray = ExtractJArray(filters.ToString());

                    foreach (var item in jArray ?? new JArray())
                    {
                        result.Add(item.ToString());
                    }
                }

                return result;
            }

        }
    }
}
