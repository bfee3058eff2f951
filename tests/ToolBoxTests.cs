namespace DORVERIX.ToolBox.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using DORVERIX.ToolBox.Helpers;
    using DORVERIX.ToolBox.IO;
    using DORVERIX.ToolBox.Linq;
    using Xunit;

    /// <summary>
    /// Tests of the ToolBox calls.
    /// </summary>
    public class ToolBoxTests
    {
        /// <summary>
        /// BuildRelative climbs out of the segments the paths do not share, then goes down.
        /// </summary>
        [Fact]
        public void BuildRelativeClimbsThenGoesDown()
        {
            Assert.Equal(Path.Combine("..", "..", "d"), PathHelper.BuildRelative(@"C:\a\b\c", @"C:\a\d"));
            Assert.Equal(string.Empty, PathHelper.BuildRelative(@"C:\a\", @"C:\a"));
        }

        /// <summary>
        /// PathHelper refuses missing or blank arguments, and paths on different roots.
        /// </summary>
        [Fact]
        public void PathHelperRefusesBadArguments()
        {
            Assert.Throws<ArgumentNullException>(() => PathHelper.BuildRelative(null, "a"));
            Assert.Throws<ArgumentException>(() => PathHelper.BuildRelative(" ", "a"));
            Assert.Throws<ArgumentNullException>(() => PathHelper.BuildRelative("a", string.Empty));
            Assert.Throws<ArgumentException>(() => PathHelper.BuildRelative("a", " "));
            Assert.Throws<InvalidOperationException>(() => PathHelper.BuildRelative("/a", "b"));
            Assert.Throws<ArgumentNullException>(() => PathHelper.BuildFullPathToResource(null));
            Assert.Throws<ArgumentException>(() => PathHelper.BuildFullPathToResource(" "));
        }

        /// <summary>
        /// CopyTo copies the properties that can be read and written.
        /// </summary>
        [Fact]
        public void CopyToCopiesWritableProperties()
        {
            var target = new Model();
            new Model { Name = "DORVERIX", Count = 3 }.CopyTo(target);

            Assert.Equal("DORVERIX", target.Name);
            Assert.Equal(3, target.Count);
            Assert.Throws<ArgumentNullException>(() => ((Model)null).CopyTo(target));
        }

        /// <summary>
        /// ForEach runs the action on each element in order.
        /// </summary>
        [Fact]
        public void ForEachRunsTheActionOnEachElement()
        {
            var seen = new List<int>();
            new[] { 1, 2, 3 }.ForEach(seen.Add);

            Assert.Equal(new[] { 1, 2, 3 }, seen);
            Assert.Throws<ArgumentNullException>(() => new[] { 1 }.ForEach(null));
        }

        /// <summary>
        /// A model to copy.
        /// </summary>
        public class Model
        {
            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the count.
            /// </summary>
            public int Count { get; set; }
        }
    }
}
