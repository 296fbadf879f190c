using System.Collections.Generic;

namespace RegistryCleaner.BehaviorPatterns
{
    /// <summary>
    /// A dictionary holding a list of values per key, in the order they were added.
    /// </summary>
    public class MultiDictionary<TKey, TValue> : Dictionary<TKey, List<TValue>>
    {
        public void AddValue(TKey key, TValue value)
        {
            List<TValue> values;
            if (!TryGetValue(key, out values))
            {
                values = new List<TValue>();
                Add(key, values);
            }
            values.Add(value);
        }
    }
}
