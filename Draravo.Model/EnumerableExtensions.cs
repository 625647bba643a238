/*
 * Small helpers over sequences: a count check for collections, lazy concatenation, running an
 * action on each element, and testing whether any fiscal year contains a date.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Draravo.Model
{
    public static class EnumerableExtensions
    {

        public static bool IsEmpty(this ICollection collection)
        {
            // A null collection throws NullReferenceException.
            return collection.Count == 0;
        }

        /// <summary>
        /// This is lazy: b is not touched until a is exhausted, and every enumeration walks both
        /// again.
        /// </summary>
        public static IEnumerable<T> Append<T>(this IEnumerable<T> a, IEnumerable<T> b)
        {
            foreach(var element in a)
            {
                yield return element;
            }

            foreach(var element in b)
            {
                yield return element;
            }
        }

        /// <summary>
        /// Unlike Append, this runs immediately and completes before returning.
        /// </summary>
        public static void Each<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var element in source)
            {
                action.Invoke(element);
            }
        }

        /// <summary>
        /// The search stops at the first year that contains the date, and an empty sequence gives
        /// false.
        /// </summary>
        public static bool IsWithinYears(this IEnumerable<FiscalYear> fiscalYears, DateTime date)
        {
            foreach (var fiscalYear in fiscalYears)
            {
                if (fiscalYear.IsWithinYear(date))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
