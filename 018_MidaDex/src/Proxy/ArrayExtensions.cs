/*
 * Array helpers for comparing arrays. NotNullAndEqual compares order and content exactly, and
 * DistinctAndSortEqual compares after removing duplicates and sorting. Both comparisons return
 * false when either array is null.
 */
using System;
using System.Linq;

namespace MidaDex.Proxy
{
    public static class ArrayExtensions
    {
        public static void DistinctAndSort<T> (this T[] array)
        {
            array = array.Distinct().ToArray();
            Array.Sort(array);
        }

        //type must implement Equals()
        public static bool NotNullAndEqual<T>(this T[] first, T[] second)
        {
            if (first == null || second == null)
                return false;
            return first.SequenceEqual(second);
        }

        /// <summary>
        /// Example: {3,1,3} and {1,3} both become {1,3}, so the result is true. Array.Sort throws
        /// when T is not comparable and an array has two or more distinct elements.
        /// </summary>
        public static bool DistinctAndSortEqual<T>(this T[] first, T[] second)
        {
            if (first == null || second == null)
                return false;

            T[] firstDistinctAndSort = first.Distinct().ToArray();
            Array.Sort(firstDistinctAndSort);

            T[] secondDistinctAndSort = second.Distinct().ToArray();
            Array.Sort(secondDistinctAndSort);

            return firstDistinctAndSort.SequenceEqual(secondDistinctAndSort);
        }
    }
}
