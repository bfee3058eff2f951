namespace DORVERIX.ToolBox.Linq
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides enumerable generic extension methods.
    /// </summary>
    public static class Enumerable
    {
        /// <summary>
        /// Performs each element of a sequence.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
        /// <param name="source">A sequence of values to operate on.</param>
        /// <param name="action">The action delegate to perform on each element of a sequence.</param>
        public static void ForEach<TSource>(this IEnumerable<TSource> source, Action<TSource> action)
        {
            // The null checks run at once, before any element is read, because the method is not
            // an iterator.
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            foreach (TSource element in source)
            {
                // An exception thrown by the action stops the loop, and later elements are not
                // visited. Changing a List while it is being enumerated here throws
                // InvalidOperationException.
                action(element);
            }
        }
    }
}
