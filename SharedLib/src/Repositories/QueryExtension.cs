/*
 * Extension wrappers that pass a predicate straight to LINQ's Where, FirstOrDefault and Any over
 * an IEnumerable, keeping their results and behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SharedLib.Repositories
{
    public static class QueryExtension
    {
        public static IEnumerable<T> WhereExt<T>(this IEnumerable<T> query, Func<T, bool> expression)
        {
            // Deferred, so the predicate runs only when the result is enumerated.
            return query.Where(expression);
        }
        public static T FirstOrDefaultExt<T>(this IEnumerable<T> query, Func<T, bool> expression)
        {
            return query.FirstOrDefault(expression);
        }
        public static bool ContainExt<T>(this IEnumerable<T> query, Func<T, bool> expression)
        {
            return query.Any(expression);
        }
    }
}
