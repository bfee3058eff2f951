namespace DORVERIX.ToolBox.Reflection
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;

    /// <summary>
    /// Provides helper methods for <see cref="PropertyInfo"/>.
    /// </summary>
    public static class PropertyInfoHelper
    {
        /// <summary>
        /// The values.
        /// </summary>
        private static IDictionary<Type, IEnumerable<PropertyInfo>> values = new Dictionary<Type, IEnumerable<PropertyInfo>>();

        /// <summary>
        /// Gets the properties infos from the type <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">The <see cref="Type"/> to get properties from.</typeparam>
        /// <returns>The properties infos from the type <typeparamref name="T"/></returns>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public static IEnumerable<PropertyInfo> GetProperties<T>()
        {
            Type type = typeof(T);
            lock (values)
            {
                if (!values.ContainsKey(type))
                {
                    // Type.GetProperties returns only public instance and static properties, including
                    // inherited ones.
                    values.Add(type, type.GetProperties());
                }
                return values[type];
            }
        }
    }
}
