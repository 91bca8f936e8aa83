/*
 * Checks rules of plain helper types: folder navigation in a path, RTF escaping of characters
 * above 127, size formatting and the lock tooltip of an item, and that display scaling gives back
 * the place and size it restored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DmsNetCommon.Conversions;
using DmsNetCommon.DisplayScaling;
using DmsNetCommon.GenericTypes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DmsNetCommon.Tests
{
    public class RuleTests
    {
        [Fact]
        public void PathItemCollection_NavigatesDownUpAndToRoot()
        {
            var path = new PathItemCollection();
            Assert.Null(path.FolderId);
            path.Append(new PathItem("r", "Home"));
            Assert.Null(path.ParentId);
            path.Append(new PathItem("a", "A"));
            path.Append(new PathItem("b", "B"));
            path.Append(new PathItem("c", "C"));
            Assert.Equal("c", path.FolderId);
            Assert.Equal("b", path.ParentId);
            Assert.Equal("Home > A > B > C", path.FullPathString);

            // GoToFolder cuts the path after the item with that id, so Home > A > B > C becomes
            // Home > A, length 2.
            path.GoToFolder("a");
            Assert.Equal(2, path.Length);
            Assert.Equal("a", path.FolderId);

            // An id not in the path leaves the path unchanged.
            path.GoToFolder("unknown");
            Assert.Equal(2, path.Length);

            path.Append(new PathItem("d", "D"));
            // GoToRoot keeps only the first item, even after a later Append.
            path.GoToRoot();
            Assert.Equal(1, path.Length);
            Assert.Equal("r", path.FolderId);
        }

        [Fact]
        public void GetRtfUnicodeEscapedString_EscapesOnlyCharactersAbove127()
        {
            Assert.Equal("{\\b a}\x7f\\u233?\\u8364?\\u-3?",
                StringConversions.GetRtfUnicodeEscapedString("{\\b a}\x7f\u00e9\u20ac\ufffd"));
        }

        [Fact]
        public void DMSItem_FormatsSizesAndSaysWhoHoldsTheLock()
        {
            // Values up to 1023 stay in bytes. 1536 = 1.5 × 1024 is formatted with "0.#" in the
            // current culture, and 3L << 30 = 3 × 2^30 gives "3 GB".
            Assert.Equal("0 B", DMSItem.GetFormattedSize(0));
            Assert.Equal("1023 B", DMSItem.GetFormattedSize(1023));
            Assert.Equal((1.5).ToString("0.#") + " KB", DMSItem.GetFormattedSize(1536));
            Assert.Equal("3 GB", DMSItem.GetFormattedSize(3L << 30));

            // The two users' names are expected joined with ", " after "Locked by".
            var locked = new DMSItem("1", "a.pdf", "", "r", true, false, null, 10, "ann", new[] { new DMSUser("Bob"), new DMSUser("Eve") });
            Assert.True(locked.IsLocked);
            Assert.Equal("Locked by Bob, Eve", locked.ToolTipText);
            // Built with null where the file above has 10 and with no user list, this item is
            // expected to count as an unlocked folder with an empty tooltip.
            var folder = new DMSItem("2", "F", "", "r", false, false, null, null, "ann", null);
            Assert.True(folder.IsFolder);
            Assert.False(folder.IsLocked);
            Assert.Equal("", folder.ToolTipText);
        }

        [Fact]
        public void ScalingManagement_StoresWhatItRestores()
        {
            using (var form = new Form())
            {
                form.Show();
                // Storing what was just restored must give back the same place and size, so the
                // two calls must undo each other at the current display scaling.
                ScalingManagement.RestoreFormSizeAndLocation(form, new Point(40, 30), new Size(500, 350));
                ScalingManagement.GetSizeAndLocationToStore(form, out Point location, out Size size);
                Assert.Equal(new Point(40, 30), location);
                Assert.Equal(new Size(500, 350), size);
            }
        }
    }
}
