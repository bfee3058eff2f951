namespace DORVERIX.ToolBox.IO
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Provides helper methods for path.
    /// </summary>
    public static class PathHelper
    {
        private const string ResourcesFolderName = "Resources";

        /// <summary>
        /// Calcultes the relative path from the <paramref name="from"/> to the <paramref name="to"/> path.
        /// </summary>
        /// <param name="from">The path calculate from</param>
        /// <param name="to">The path calculate to</param>
        /// <returns>The relative path.</returns>
        public static string BuildRelative(string from, string to)
        {
            if (string.IsNullOrEmpty(from))
            {
                throw new ArgumentNullException("from");
            }
            if (string.IsNullOrEmpty(from.Trim()))
            {
                throw new ArgumentException("The argument 'from' contains only white spaces.", "from");
            }
            if (string.IsNullOrEmpty(to))
            {
                throw new ArgumentNullException("to");
            }
            if (string.IsNullOrEmpty(to.Trim()))
            {
                throw new ArgumentException("The argument 'to' contains only white spaces.", "to");
            }

            // Roots are compared case-sensitively, so "C:\" and "c:\" count as different roots.
            // Two relative paths both have an empty root and pass this check.
            if (!string.Equals(Path.GetPathRoot(from), Path.GetPathRoot(to)))
            {
                throw new InvalidOperationException("Paths are not located on the same root directory.");
            }
            else
            {
                // Splitting only on '\\' and dropping empty entries makes "C:\a\" and "C:\a" give
                // the same segments; paths written with '/' stay as one segment.
                string[] fromPathSegments = from.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                string[] toPathSegments = to.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                return BuildRelative(fromPathSegments, toPathSegments, 0);
            }
        }

        /// <summary>
        /// Calcultes the relative path from the <paramref name="from"/> to the <paramref name="to"/> path.
        /// </summary>
        /// <param name="from">The path calculate from.</param>
        /// <param name="to">The path calculate to.</param>
        /// <param name="index">The index to start.</param>
        /// <returns>The relative path.</returns>
        private static string BuildRelative(string[] from, string[] to, int index)
        {
            // Segments are compared with case-sensitive ordinal equality, so "Docs" and "docs"
            // count as different folders.
            if (index < from.Count() && index < to.Count() && string.Equals(from[index], to[index]))
            {
                // Recursion depth equals the length of the shared prefix, one call per common
                // segment.
                return BuildRelative(from, to, index + 1);
            }
            else
            {
                // For from "C:\a\b\c" and to "C:\a\d": the common prefix is two segments, one ".."
                // is added for each of "b" and "c", and "d" is appended, giving "..\..\d".
                string relativePath = string.Empty;

                // Each remaining segment of from adds one "..". Combining with an empty string on
                // the first pass yields just "..".
                for (int i = index; i < from.Count(); i++)
                {
                    relativePath = Path.Combine("..", relativePath);
                }

                for (int i = index; i < to.Count(); i++)
                {
                    relativePath = Path.Combine(relativePath, to[i]);
                }

                // Equal paths return an empty string, not ".".
                return relativePath;
            }
        }

        /// <summary>
        /// Builds the full path to resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>The Full path to a resource.</returns>
        public static string BuildFullPathToResource(string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
            {
                throw new ArgumentNullException("resourceName");
            }
            if (string.IsNullOrEmpty(resourceName.Trim()))
            {
                throw new ArgumentException("The argument 'resourceName' contains only white spaces.", "resourceName");
            }

            // The base folder is the directory of this library's assembly, not of the calling
            // program. The file's existence is not checked.
            return Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName, Path.Combine(ResourcesFolderName, resourceName));
        }
    }
}
