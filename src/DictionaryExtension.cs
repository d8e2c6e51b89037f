using System.Collections.Generic;

namespace X3000_ControlCenterCommon
{
    public static class DictionaryExtension
    {
        /// <summary>
        /// Gets the value associated with the specified key or a default if key does not exist.
        /// </summary>
        /// <param name="defaultValue">The default value to return if the specified key does not exist.</param>   
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary,
                                        TKey key, TValue defaultValue)
        {
            TValue value;
            // One lookup through TryGetValue. A missing key returns defaultValue; a null key
            // throws for a standard Dictionary.
            return dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
}
