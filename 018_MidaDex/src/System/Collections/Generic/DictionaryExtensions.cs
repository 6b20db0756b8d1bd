/*
 * Adds RemoveAll, which deletes each entry whose value matches the predicate; matching keys are
 * listed first because removing while enumerating Keys would throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Collections.Generic
{
    public static class DictionaryExtensions
    {
        public static void RemoveAll<TKey, TValue>(this Dictionary<TKey, TValue> dic,
                                           Func<TValue, bool> predicate)
        {
            var removeKeys = dic.Keys.Where(k => predicate(dic[k])).ToList();
            foreach (var key in removeKeys)
            {
                dic.Remove(key);
            }
        }
    }
}
