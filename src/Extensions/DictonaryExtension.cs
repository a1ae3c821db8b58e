/*
 * Builds dictionaries either from a sequence or from an object's public properties. The property
 * form walks the TypeDescriptor properties of the object and keeps only those whose current value
 * is of the requested type. The email helper uses this to turn model objects into key/value rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Shared.Extensions
{
    public static class DictonaryExtension
    {
        /// <summary>
        /// Unlike LINQ ToDictionary, a repeated key keeps the first element's value instead of
        /// throwing; for keys a, b, a with values 1, 2, 3 the result is a=1, b=2.
        /// </summary>
        public static Dictionary<TKey, TValue> ToDictionaryEx<TElement, TKey, TValue>(
      this IEnumerable<TElement> source,
      Func<TElement, TKey> keyGetter,
      Func<TElement, TValue> valueGetter)
        {
            var dictionary = new Dictionary<TKey, TValue>();
            foreach (TElement element in source)
            {
                TKey key = keyGetter(element);
                if (!dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, valueGetter(element));
                }
            }
            return dictionary;
        }
        public static IDictionary<string, object> ToDictionary(this object source)
        {
            return source.ToDictionary<object>();
        }

        /// <summary>
        /// A property whose value is null is skipped because null never passes the "is T" test, so
        /// with T = string only non-null string properties end up in the result.
        /// </summary>
        public static IDictionary<string, T> ToDictionary<T>(this object source)
        {
            // A null source throws ArgumentNullException, so the method never returns null.
            if (source == null)
                ThrowExceptionWhenSourceArgumentIsNull();

            var dictionary = new Dictionary<string, T>();
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(source))
                AddPropertyToDictionary(property, source, dictionary);
            return dictionary;
        }

        private static void AddPropertyToDictionary<T>(PropertyDescriptor property, object source, Dictionary<string, T> dictionary)
        {
            object value = property.GetValue(source);
            if (IsOfType<T>(value))
                dictionary.Add(property.Name, (T)value);
        }

        private static bool IsOfType<T>(object value)
        {
            return value is T;
        }

        private static void ThrowExceptionWhenSourceArgumentIsNull()
        {
            throw new ArgumentNullException("source", "Unable to convert object to a dictionary. The source object is null.");
        }
    }
}
