using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DmsNetCommon.Forms;
using DmsNetCommon.GenericTypes;
using DmsNetCommon.IconHelper;
using Xunit;

namespace DmsNetCommon.Tests
{
    /// <summary>
    /// Drives the picker through its named controls against a fixed in-memory tree, in open and in
    /// save mode.
    /// </summary>
    public class ContentPickerFormTests
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 1, 10, 30, 0, DateTimeKind.Local);

        private static DMSItem Folder(string id, string name, string parent, DateTime? modified = null) =>
            new DMSItem(id, name, "", parent, false, false, modified, null, "ann", new DMSUser[0]);

        /// <summary>
        /// A document's modified date is Day plus its size in days, so date order follows size: z
        /// (5) &lt; notes (7) &lt; a (1536).
        /// </summary>
        private static DMSItem Doc(string id, string name, string parent, long size, params DMSUser[] lockedBy) =>
            new DMSItem(id, name, "", parent, true, false, Day.AddDays(size), size, "bob", lockedBy);

        /// <summary>
        /// Root lists folders and files out of order. It includes notes.txt, which the first file
        /// type hides, and a.pdf, locked by Carol. Alpha alone has a modified date, and Beta is
        /// empty.
        /// </summary>
        private static readonly Dictionary<string, DMSItem[]> Tree = new Dictionary<string, DMSItem[]>
        {
            ["root"] = new[] { Doc("z", "z.pdf", "root", 5), Folder("beta", "Beta", "root"), Doc("t", "notes.txt", "root", 7),
                               Doc("a", "a.pdf", "root", 1536, new DMSUser("Carol")), Folder("alpha", "Alpha", "root", Day) },
            ["alpha"] = new[] { Doc("in", "inner.pdf", "alpha", 3) },
            ["beta"] = new DMSItem[0],
        };

        /// <summary>
        /// "c1" is the second entry, so the picker has to choose its connection by id rather than
        /// by position.
        /// </summary>
        private static List<ConnectionItem> Connections() =>
            new List<ConnectionItem> { new ConnectionItem("c0", "Other"), new ConnectionItem("c1", "Main") };

        /// <summary>
        /// The connection is ignored. Asking for a folder not in Tree throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<string, DMSItem> Items(string connection, string folderId) =>
            Tree[folderId].ToDictionary(item => item.Id);

        /// <summary>
        /// Shown modeless so the test can keep driving controls and then read DialogResult. setUp
        /// runs before Show, so options are in place for the first load.
        /// </summary>
        private static ContentPickerForm Show(bool save, string docName, Action<ContentPickerForm> setUp = null)
        {
            var path = new PathItemCollection();
            path.Append(new PathItem("root", "Home"));
            var form = new ContentPickerForm("Test DMS", IconName.DMS, save, "c1", ref path, docName, Connections, Items);
            setUp?.Invoke(form);
            form.Show();
            return form;
        }

        /// <summary>
        /// Looks only among the form's direct children, by control Name.
        /// </summary>
        internal static T Get<T>(Form form, string name) where T : Control => (T)form.Controls[name];

        private static string[] Names(ListView list) => list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();

        /// <summary>
        /// Selects exactly the named items and clears the rest; with no names it clears the
        /// selection.
        /// </summary>
        private static void Select(ListView list, params string[] names)
        {
            foreach (ListViewItem item in list.Items)
                item.Selected = names.Contains(item.Text);
        }

        [Fact]
        public void OpenMode_ListsFiltersGoesIntoAFolderAndBackAndPicksAFile()
        {
            using (var form = Show(false, null))
            {
                var list = Get<ListView>(form, "contentListView");
                var open = Get<Button>(form, "selectButton");
                Assert.Equal("Main", Get<ComboBox>(form, "connectionsCombo").Text);
                // Folders come first, then files by name; the default file type leaves notes.txt
                // out.
                Assert.Equal(new[] { "Alpha", "Beta", "a.pdf", "z.pdf" }, Names(list));
                // Column 1 joins the date and the modifier with ", "; column 2 holds the formatted
                // size.
                Assert.Equal(DMSItem.GetFormattedDate(Day.AddDays(1536)) + ", bob", list.Items[2].SubItems[1].Text);
                Assert.Equal(DMSItem.GetFormattedSize(1536), list.Items[2].SubItems[2].Text);
                Assert.Equal("Locked by Carol", list.Items[2].ToolTipText);
                Assert.Equal("", list.Items[3].ToolTipText);
                Assert.False(open.Enabled);

                Get<ComboBox>(form, "fileTypeCombo").SelectedIndex = 1;
                Assert.Equal(new[] { "Alpha", "Beta", "a.pdf", "notes.txt", "z.pdf" }, Names(list));

                Select(list, "Alpha");
                // Opening with a folder selected goes into it and keeps the form open.
                open.PerformClick();
                Assert.Equal("Home > Alpha", Get<Label>(form, "pathLabel").Text);
                Assert.Equal(new[] { "inner.pdf" }, Names(list));

                Get<Button>(form, "parentBtn").PerformClick();
                Assert.Equal("Home", Get<Label>(form, "pathLabel").Text);
                Assert.False(Get<Button>(form, "parentBtn").Enabled);

                Select(list, "z.pdf");
                // In open mode each selected name is quoted and followed by a space.
                Assert.Equal("\"z.pdf\" ", Get<TextBox>(form, "selectedItemsTextBox").Text);
                open.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(new[] { "z" }, form.SelectedItems.Select(item => item.Id));
            }
        }

        [Fact]
        public void OpenMode_SortsByAColumnClickAndPicksSeveralFilesWhenAllowed()
        {
            using (var form = Show(false, null, picker => picker.AllowMultiSelect = true))
            {
                var list = Get<ListView>(form, "contentListView");
                // OnColumnClick is protected, so reflection raises ColumnClick without a mouse.
                MethodInfo columnClick = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                columnClick.Invoke(list, new object[] { new ColumnClickEventArgs(0) });
                // A first click on the name column sorts descending and reverses the folder-first
                // grouping as well.
                Assert.Equal(new[] { "z.pdf", "a.pdf", "Beta", "Alpha" }, Names(list));
                columnClick.Invoke(list, new object[] { new ColumnClickEventArgs(2) });
                Assert.Equal(new[] { "z.pdf", "a.pdf" }, Names(list).Skip(2));
                // Beta has no modified date, and sorts as the earliest, before Alpha's local date.
                columnClick.Invoke(list, new object[] { new ColumnClickEventArgs(2) });
                // A second click on the same column reverses the order.
                Assert.Equal(new[] { "a.pdf", "z.pdf" }, Names(list).Take(2));
                columnClick.Invoke(list, new object[] { new ColumnClickEventArgs(1) });
                // Ascending by date: Beta (none), Alpha (Day), z.pdf (Day+5), a.pdf (Day+1536).
                Assert.Equal(new[] { "Beta", "Alpha", "z.pdf", "a.pdf" }, Names(list));

                Select(list, "a.pdf", "z.pdf");
                Get<Button>(form, "selectButton").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // The order of SelectedItems is not fixed, so the ids are sorted before comparing.
                Assert.Equal(new[] { "a", "z" }, form.SelectedItems.Select(item => item.Id).OrderBy(id => id));
            }
        }

        [Fact]
        public void SaveMode_ChecksTheNameAddsTheExtensionAndReturnsANewItem()
        {
            using (var form = Show(true, "report.pdf"))
            {
                var name = Get<TextBox>(form, "selectedItemsTextBox");
                var save = Get<Button>(form, "selectButton");
                // The error provider is private and is read by reflection to check the shown
                // message.
                var errors = (ErrorProvider)typeof(ContentPickerForm)
                    .GetField("dmsItemNameErrorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal("report.pdf", name.Text);
                Assert.True(save.Enabled);

                name.Text = "";
                Assert.False(save.Enabled);
                Assert.Equal("The name cannot be empty.", errors.GetError(name));

                name.Text = "a/b";
                Assert.False(save.Enabled);
                Assert.Equal("The name cannot contain the character '/'.", errors.GetError(name));
                // Selecting a folder and then nothing keeps the invalid name from being saved.
                Select(Get<ListView>(form, "contentListView"), "Alpha");
                Assert.True(save.Enabled);
                Select(Get<ListView>(form, "contentListView"));
                Assert.False(save.Enabled);

                name.Text = "minutes";
                Assert.True(save.Enabled);
                Assert.Equal("", errors.GetError(name));
                save.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                DMSItem created = Assert.Single(form.SelectedItems);
                // A new item has an empty id and the current folder as its parent. The extension
                // of the given name is appended, so "minutes" becomes "minutes.pdf".
                Assert.Equal(("", "minutes.pdf", "root"), (created.Id, created.Name, created.ParentId));
            }
        }

        [Fact]
        public void SaveMode_AsksBeforeReplacingAnExistingFile()
        {
            using (var form = Show(true, "report.pdf"))
            {
                // The replace prompt is modal and blocks PerformClick. This timer ticks inside
                // that modal loop and answers Yes.
                var answer = new Timer { Interval = 200 };
                answer.Tick += (sender, e) =>
                {
                    // The prompt is taken to be any modal open form other than the picker.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.Modal && open != form);
                    if (box != null)
                    {
                        answer.Stop();
                        box.DialogResult = DialogResult.Yes;
                    }
                };
                answer.Start();
                Get<TextBox>(form, "selectedItemsTextBox").Text = "a";
                Get<Button>(form, "selectButton").PerformClick();
                // A stopped timer proves the prompt was actually shown.
                Assert.False(answer.Enabled);
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // "a" gets ".pdf" added and matches the existing a.pdf, whose item is returned
                // instead of a new one.
                Assert.Equal("a", Assert.Single(form.SelectedItems).Id);
            }
        }

        [Fact]
        public void SaveMode_ForANewVersionNeedsASelectedFile()
        {
            using (var form = Show(true, "report.pdf", picker => picker.SelectTargetForNewVersion = true))
            {
                var save = Get<Button>(form, "selectButton");
                // For a new version, a name alone is not enough; a file must be selected, and its
                // name then fills the box unquoted.
                Assert.False(save.Enabled);
                Select(Get<ListView>(form, "contentListView"), "z.pdf");
                Assert.Equal("z.pdf", Get<TextBox>(form, "selectedItemsTextBox").Text);
                Assert.True(save.Enabled);
            }
        }
    }
}
