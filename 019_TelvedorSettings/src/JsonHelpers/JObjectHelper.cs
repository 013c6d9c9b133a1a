using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Telvedor.Settings.JsonHelpers;

/// <summary>
/// Static class, which offers some methods to handle <see cref="JObject"/>.
/// </summary>
public static class JObjectHelper
{
    /// <summary>
    /// Gets the <see cref="JProperty"/> in the specified <see cref="JObject"/> via Json-Path through iterating recursively.
    /// <code>
    /// E.g
    /// {
    ///  "Foo":
    ///    {
    ///     "bar": "test",
    ///     "test": 123,
    ///   },
    ///  "test": "kk",
    /// }
    /// </code>
    /// To get "bar": "test" use jsonObject = [your parent JObject], key = "Foo.bar"
    /// To get "Foo": {} use jsonObject = [your parent JObject], key = "Foo"
    /// </summary>
    /// <param name="jsonObject">The json object.</param>
    /// <param name="key">The key in Json-Path style.</param>
    /// <returns> Returns the corresponding <see cref="JProperty"/> Object or null if not found.</returns>
    public static JProperty GetPropertyByKey(this JObject jsonObject, string key)
    {
        var splitted = key.Split('.');
        
        for (int i = 0; i < splitted.Length - 1; i++)
        {
            // A non-object value on the path makes this cast throw; only a missing segment returns
            // null.
            jsonObject = (JObject)jsonObject[splitted[i]];
            if (jsonObject == null)
            {
                return null;
            }
        }

        // Property lookup here is exact and does not fall back to a case-insensitive match.
        return jsonObject.Property(splitted[splitted.Length - 1]);
    }

    /// <summary>
    /// Sets the property values of the specified <see cref="JObject"/>.
    /// </summary>
    /// <param name="jsonObject">The json object.</param>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    /// <example>
    /// for json like this:
    /// {
    ///   "Object1": {
    ///     "Object2": {
    ///       "IsPropertyTrue": false
    ///     }
    ///   },
    ///  "root" : "yes"
    /// }
    ///
    /// use SetPropertyValueWithKey(jobj, "Object1.Object2.IsPropertyTrue", true) to change Value of IsPropertyTrue to true
    /// to change root value to "no" use SetPropertyValueWithKey(jobj, "root", "no");
    /// </example>
    public static void SetPropertyValueWithKey(this JObject jsonObject, string key, object value)
    {
        var splitted = key.Split('.');
        for (int i = 0; i < splitted.Length - 1; i++)
        {
            // Missing intermediate objects are created, so setting "A.B.C" on {} builds
            // {"A":{"B":{"C":value}}}.
            if (jsonObject[splitted[i]] == null)
            {
                jsonObject.Add(splitted[i], JObject.Parse("{}"));
            }

            jsonObject = (JObject)jsonObject[splitted[i]];
        }

        JProperty newProperty;
        // Enums are stored by name, not by number. A null value throws here.
        if (value.GetType().IsEnum)
        {
            newProperty = new JProperty(splitted[splitted.Length - 1], value.ToString());
        }
        else
        {
            newProperty = new JProperty(splitted[splitted.Length - 1], value);
        }

        if (jsonObject[splitted[splitted.Length - 1]] != null)
        {
            // Existing keys are overwritten in place so their position in the object stays the
            // same; Add would throw on a duplicate key.
            jsonObject[splitted[splitted.Length - 1]] = newProperty.Value;
        }
        else
        {
            jsonObject.Add(newProperty);
        }
    }

    /// <summary>
    /// Converts an <see cref="IEnumerable{T}"/> to a <see cref="JArray"/>.
    /// </summary>
    /// <typeparam name="T">the <see cref="IEnumerable{T}"/> objets</typeparam>
    /// <param name="items">The to be converted <see cref="IEnumerable{T}"/>.</param>
    /// <returns>The converted <see cref="JArray"/>.</returns>
    /// <remarks>items must be a reference type i.e. the object does not have a primitive type</remarks>
    public static JArray ConvertToJArray<T>(IEnumerable<T> items) where T : class
    {
        var jArray = new JArray();

        foreach (var item in items)
        {
            jArray.Add(JToken.FromObject(item));
        }

        return jArray;
    }
}
