using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Collections
{
    /// <summary>
    /// Provide a series of extension methods on IEnumerable.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Appends one or more elements to the end of an immutable sequence.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of <paramref name="p_Source"/>.
        /// </typeparam>
        /// <param name="p_Source">
        /// A 'IEnumerable`1' value that appears at the beginning of the concatenated sequence.
        /// </param>
        /// <param name="p_Elements">
        /// One or more elements to be appended to the source sequence.
        /// </param>
        /// <returns>
        /// A sequence that consists of the source elements
        /// that are followed by the p_Elements elements.
        /// </returns>
        public static IEnumerable<TSource> Append<TSource>(this IEnumerable<TSource> p_Source, params TSource[] p_Elements) 
        {
            // Lazy concatenation: the source is not modified, and the elements come after it only
            // when enumerated. A null source throws from Concat.
            return p_Source.Concat(p_Elements);
        }

        /// <summary>
        /// Removes null or default(T) items from the given sequence.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of the source collection.
        /// </typeparam>
        /// <param name="p_Source">
        /// The source sequence to check.
        /// </param>
        /// <returns>
        /// All but the null or default(T) elements of the source sequence
        /// </returns>
        public static IEnumerable<TSource> SelectOrDefault<TSource>(this IEnumerable<TSource> p_Source)
        {
            // Identity selector, so this only filters. For example, ints {0, 1, 2} give {1, 2},
            // and strings {"a", null, ""} give {"a"}.
            return p_Source.SelectOrDefault(item => item);
        }

        /// <summary>
        /// Selects the specified elements or skips the null elements of the <see cref="IEnumerable{T}"/>.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of source.
        /// </typeparam>
        /// <typeparam name="TResult">
        /// The type of the Value returned by selector.
        /// </typeparam>
        /// <param name="p_Source">
        /// A sequence of values to invoke a transform function on.
        /// </param>
        /// <param name="p_Selector">
        /// A transform function to apply to each element.
        /// </param>
        /// <returns>
        /// An <see cref="IEnumerable{T}"/> whose elements are the result
        /// of invoking the transform function on each element of source.
        /// </returns>
        /// <remarks>
        /// <see cref="string.Empty"/> will be treated the same way as <c>null</c> will.
        /// </remarks>
        public static IEnumerable<TResult> SelectOrDefault<TSource, TResult>(this IEnumerable<TSource> p_Source, Func<TSource, TResult> p_Selector)
        {
            // This is an iterator method, so the whole body, including this check, runs only when
            // enumeration starts, not at the call.
            Precondition.NotNull(p_Selector, () => p_Selector);

            // default(TSource) is null for reference types and zero for value types. A valid 0 or
            // false item is therefore dropped too.
            Func<TSource, bool> shouldIncludeItem = item => !Equals(item, default(TSource));

            if (typeof(TSource) == typeof(string))
            {
                // Strings also drop empty values, not just null.
                shouldIncludeItem = item => !string.IsNullOrEmpty(item as string);
            }

            // A null source yields an empty sequence instead of throwing.
            if (p_Source != null)
            {
                foreach (var item in p_Source)
                {
                    // Filtering is applied before the selector, so a selector that returns null or
                    // default still has its result yielded.
                    if (shouldIncludeItem(item))
                    {
                        yield return p_Selector(item);
                    }
                }
            }
        }

        /// <summary>
        /// Converts current IEnumerable(KeyValuePair(TKey, TValue)) to a IDictionary(TKey, TValue).
        /// </summary>
        /// <typeparam name="TKey">
        /// The type of the key.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// The type of the value.
        /// </typeparam>
        /// <param name="p_List">
        /// List of KeyValuePair(TKey, TValue) given.
        /// </param>
        /// <returns>
        /// An IDictionary(TKey, TValue).
        /// </returns>
        public static IDictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> p_List)
        {
            Precondition.NotNull(p_List, () => p_List);

            // Calls the LINQ two-selector overload, not this method. Duplicate keys throw
            // ArgumentException there.
            return p_List.ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        /// <summary>
        /// Convert all enumerable element to required type. If required type is an interface, it
        /// will be converted as an Array. If not possible, it cast may fail.
        /// </summary>
        /// <typeparam name="T">
        /// Target type.
        /// </typeparam>
        /// <param name="p_List">
        /// List to convert.
        /// </param>
        /// <returns>
        /// Converted list.
        /// </returns>
        public static T ConvertElements<T>(this IEnumerable<object> p_List)
        {
            Precondition.NotNull(p_List, () => p_List);

            // T must be generic, and its first type argument is taken as the element type. For
            // example, IEnumerable<Foo> gives Foo.
            Type[] arg = typeof(T).GetGenericArguments();
            Type elementType = arg.Length != 0 ? arg[0] : null;

            if (elementType == null)
            {
                throw new ArgumentException(string.Format("Type {0} is not an Enumerable.", typeof(T)));
            }

            if (elementType.IsInterface)
            {
                throw new ArgumentException("The element type cannot be an interface.");
            }

            // The result is a lazy IEnumerable of the element type, so T must be a type that
            // iterator can be cast to. Conversion errors surface only while enumerating.
            return (T)ConvertElements(elementType, p_List);
        }

        /// <summary>
        /// Apply action to each element inside the list.
        /// </summary>
        /// <typeparam name="T">
        /// Element type.
        /// </typeparam>
        /// <param name="p_Enumerable">
        /// List to iterate.
        /// </param>
        /// <param name="p_Action">
        /// Action to perform on every element.
        /// </param>
        public static void ForEach<T>(this IEnumerable<T> p_Enumerable, Action<T> p_Action)
        {
            // A null sequence throws here; ForEachIfNotNullOrEmpty skips it instead.
            foreach (var item in p_Enumerable)
            {
                p_Action(item);
            }
        }

        /// <summary>
        /// Apply <paramref name="p_Action"/> to each element in <paramref name="p_Enumerable"/> if
        /// <paramref name="p_Enumerable"/> is not <c>null</c> or empty.
        /// </summary>
        /// <typeparam name="T">
        /// Element type.
        /// </typeparam>
        /// <param name="p_Enumerable">
        /// Sequence to iterate.
        /// </param>
        /// <param name="p_Action">
        /// Action to perform on every element.
        /// </param>
        public static void ForEachIfNotNullOrEmpty<T>(this IEnumerable<T> p_Enumerable, Action<T> p_Action)
        {
            // For a sequence that is not a collection, this check enumerates one element, and
            // ForEach then enumerates again from the start.
            if (p_Enumerable.IsNotNullOrEmpty())
            {
                p_Enumerable.ForEach(p_Action);
            }
        }

        /// <summary>
        /// Indicates whether an <see cref="IEnumerable{T}"/> is not <c>null</c> or empty (contains any elements); <c>false</c> otherwise.
        /// </summary>
        /// <typeparam name="T">
        /// Element type.
        /// </typeparam>
        /// <param name="p_Enumerable">
        /// Sequence to verify.
        /// </param>
        /// <returns>
        /// Indicates whether <paramref name="p_Enumerable"/> (only enumerated up to the
        /// first element in <paramref name="p_Enumerable"/> if it doesn't implement
        /// <see cref="ICollection{T}"/>) is not <c>null</c> or empty (contains any elements); <c>false</c> otherwise.
        /// </returns>
        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> p_Enumerable)
        {
            if (p_Enumerable == null)
            {
                return false;
            }

            // Collections report Count without enumerating. Other sequences are enumerated only up
            // to the first element by Any.
            ICollection<T> collection = p_Enumerable as ICollection<T>;

            if (collection != null)
            {
                return collection.Count > 0;
            }

            return p_Enumerable.Any();
        }

        /// <summary>
        /// Indicates whether an <see cref="ICollection{T}"/> is not <c>null</c> or empty (contains any elements); <c>false</c> otherwise.
        /// </summary>
        /// <typeparam name="T">
        /// Element type.
        /// </typeparam>
        /// <param name="p_Collection">
        /// Collection to verify.
        /// </param>
        /// <returns>
        /// Indicates whether <paramref name="p_Collection"/> is not <c>null</c>
        /// or empty (contains any element); <c>false</c> otherwise.
        /// </returns>
        public static bool IsNotNullOrEmpty<T>(this ICollection<T> p_Collection)
        {
            if (p_Collection == null)
            {
                return false;
            }

            return p_Collection.Count > 0;
        }

        /// <summary>
        /// Indicates whether an <see cref="ArrayList"/> is not <c>null</c> or empty (contains any elements); <c>false</c> otherwise.
        /// </summary>
        /// <param name="p_ArrayList">
        /// <see cref="ArrayList"/> to verify.
        /// </param>
        /// <returns>
        /// Indicates whether <paramref name="p_ArrayList"/> is not <c>null</c>
        /// or empty (contains any element); <c>false</c> otherwise.
        /// </returns>
        public static bool IsNotNullOrEmpty(this ArrayList p_ArrayList)
        {
            if (p_ArrayList == null)
            {
                return false;
            }

            return p_ArrayList.Count > 0;
        }

        /// <summary>
        /// Used internally by <see cref="ConvertElements{T}"/> to convert elements to required type.
        /// </summary>
        /// <param name="p_Type">
        /// Target generic type.
        /// </param>
        /// <param name="p_Args">
        /// Argument sent to target constructor.
        /// </param>
        /// <returns>
        /// List of converted types.
        /// </returns>
        private static object ConvertElements(Type p_Type, params object[] p_Args)
        {
            // Found by name through reflection, so renaming CreateConvertedEnumeration breaks this
            // lookup without a compile error.
            return typeof(EnumerableExtensions)
               .GetMethod("CreateConvertedEnumeration", BindingFlags.Static | BindingFlags.NonPublic)
               .MakeGenericMethod(p_Type)
               .Invoke(null, p_Args);
        }

        /// <summary>
        /// Convert each given element using specified generic type.
        /// </summary>
        /// <typeparam name="T">
        /// Target generic type.
        /// </typeparam>
        /// <param name="p_List">
        /// List to convert.
        /// </param>
        /// <returns>
        /// List of converted element.
        /// </returns>
        private static IEnumerable<T> CreateConvertedEnumeration<T>(IEnumerable<object> p_List)
        {
            foreach (object obj in p_List)
            {
                // Elements already of type T are cast. Any other element is passed to a
                // constructor of T that takes that single object, which must exist or Activator
                // throws.
                yield return obj is T ? (T)obj : (T)Activator.CreateInstance(typeof(T), obj);
            }
        }
    }
}
