/*
 * Extension methods that forward directly to LINQ's Where, Select, FirstOrDefault and Any with the
 * same predicate or selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SharedLib
{
    public static class QueryExtension
    {
        /// <summary>
        /// Deferred like Where: the predicate runs only when the result is enumerated.
        /// </summary>
        public static IEnumerable<T> WhereExt<T>(this IEnumerable<T> query, Func<T, bool> expression)
        {
            return query.Where(expression);
        }

        public static IEnumerable<T1> SelectExt<T, T1>(this IEnumerable<T> query, Func<T, T1> expression)
        {
            return query.Select(expression);
        }

        public static T FirstOrDefaultExt<T>(this IEnumerable<T> query, Func<T, bool> expression)
        {
            // Returns default(T), which is null for reference types, when nothing matches.
            return query.FirstOrDefault(expression);
        }

        public static bool ContainExt<T>(this IEnumerable<T> query, Func<T, bool> expression)
        {
            // True as soon as one element matches; false for an empty sequence.
            return query.Any(expression);
        }
    }
}
