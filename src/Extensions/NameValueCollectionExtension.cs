/*
 * Converts NameValueCollection and FormCollection contents to dictionaries or JSON strings, and
 * sanitizes single form values. ToJson first builds a dictionary with ToDictionary and then
 * serializes it with JavaScriptSerializer. ToJSON builds a string-valued dictionary directly from
 * a FormCollection. For both, a null collection gives an empty object. GetSanitizedValue returns
 * an empty string for missing input and otherwise passes the value to StringExtension's HTML
 * sanitizer.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace Shared.Extensions
{
    public static class NameValueCollectionExtension
    {
        public static IDictionary<string, object> ToDictionary(this NameValueCollection @this)
        {
            var dictionary = new Dictionary<string, object>();
            if (@this != null)
            {
                foreach (var key in @this.AllKeys)
                {
                    // A null key and an empty key both map to the empty-string key, so whichever
                    // comes later in AllKeys overwrites the other. A key with several values gives
                    // them joined by commas, for example "a,b".
                    dictionary[key ?? string.Empty] = @this[key];
                }
            }

            return dictionary;
        }

        public static string ToJson(this NameValueCollection collection)
        {
            JavaScriptSerializer jSearializer = new JavaScriptSerializer();
            var objcol = NameValueCollectionExtension.ToDictionary(collection);
            return jSearializer.Serialize(objcol);
        }

        public static string ToJSON(this FormCollection collection)
        {
            Dictionary<string, string> objColumn = new Dictionary<string, string>();
            if (collection != null)
            {
                foreach (string key in collection.Keys)
                {
                    objColumn[key ?? string.Empty] = collection[key];
                }
            }

            JavaScriptSerializer jSearializer = new JavaScriptSerializer();
            return jSearializer.Serialize(objColumn);
        }

        public static string GetSanitizedValue(this FormCollection collection, string key)
        {
            // A null collection, an empty key or an absent value all give an empty string, never
            // null.
            if (collection == null || string.IsNullOrEmpty(key) || collection[key] == null)
            {
                return string.Empty;
            }

            return StringExtension.GetSanitizedValue(collection[key]);
        }
    }
}
