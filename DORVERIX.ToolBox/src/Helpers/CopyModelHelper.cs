namespace DORVERIX.ToolBox.Helpers
{
    using DORVERIX.ToolBox.Reflection;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Provides helper methods for copying model objects (POCO).
    /// </summary>
    public static class CopyModelHelper
    {
        /// <summary>
        /// Copies the all the properties values from the specified <paramref name="source"/> to the specified <paramref name="target"/>.
        /// </summary>
        /// <typeparam name="T">The <see cref="Type"/> of the objects to copy the value.</typeparam>
        /// <param name="source">The source object.</param>
        /// <param name="target">The target object.</param>
        public static void CopyTo<T>(this T source, T target)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            // Properties come from the static type T, not the runtime type, so properties declared
            // only on a derived class of the passed objects are not copied.
            IEnumerable<PropertyInfo> properties = PropertyInfoHelper.GetProperties<T>();
            foreach (PropertyInfo property in properties)
            {
                // Read-only and write-only properties are skipped; a property with a non-public
                // setter has CanWrite true and is still set.
                if (property.CanRead && property.CanWrite)
                {
                    // Reference-type values are assigned as they are, so source and target end up
                    // sharing the same nested objects.
                    object value = property.GetValue(source);
                    property.SetValue(target, value);
                }
            }
        }
    }
}
