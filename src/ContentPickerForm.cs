/*
 * Shows a modal browser over a document management store, where the user either picks existing
 * files to open or chooses a name and folder to save to. The caller supplies two functions: one
 * lists connections, and one returns a folder's items keyed by id. Every navigation (connection
 * change, double-click, parent button, path menu, Backspace) edits CurrentPath and calls
 * RefreshItems, which refetches FolderItems, rebuilds the owner-drawn ListView and restores
 * sorting. Each row's Tag holds its item id, so drawing, sorting and selection all look rows up in
 * FolderItems. The ItemsAreLoading flag mutes control events while lists are rebound or rows are
 * added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DmsNetCommon.DisplayScaling;
using DmsNetCommon.GenericTypes;
using DmsNetCommon.IconHelper;
using DmsNetCommon.Properties;
using Resources = DmsNetCommon.Properties.Resources;

namespace DmsNetCommon.Forms
{
    public partial class ContentPickerForm : Form
    {
        /// <summary>
        /// Set when the caller gave a connection, a non-empty path and a document name. The first
        /// population preselects the row whose name matches CurrentDocName, then the flag is
        /// cleared.
        /// </summary>
        private bool NavigateToOriginalDoc;
        /// <summary>
        /// While set, selecting a connection keeps the given path instead of going to the root.
        /// PopulateListView clears it after the first fill.
        /// </summary>
        private bool NavigateToFolder;
        /// <summary>
        /// Extension of CurrentDocName including the dot, such as ".docx". It drives the file type
        /// filter and is appended to save names.
        /// </summary>
        private string OriginalExtension;
        /// <summary>
        /// FILETYPE_OTHER filters on OriginalExtension, FILETYPE_PDF on ".pdf", and FILETYPE_ALL
        /// shows every file.
        /// </summary>
        private enum Filter { FILETYPE_PDF, FILETYPE_ALL, FILETYPE_OTHER };
        /// <summary>
        /// Entry bound to the file type combo, which shows Text and exposes Type as its
        /// SelectedValue.
        /// </summary>
        private class FilterItem
        {
            public FilterItem(string text, Filter type)
            {
                Text = text;
                Type = type;
            }

            public string Text { get; set; }
            public Filter Type { get; set; }
        }
        private List<FilterItem> Filters;
        private List<ConnectionItem> Connections;

        /// <summary>
        /// Sorts rows by the active column, keeping folders ahead of files when ascending and
        /// behind them when descending. The folder test is delegated to a function that looks up
        /// the row's id.
        /// </summary>
        private class ListViewItemComparer : IComparer
        {
            private Func<String, bool> IsFolderItem_Func;
            /// <summary>
            /// Zero-based column index. -1 means no column has been sorted yet; RefreshItems
            /// replaces it with the name column.
            /// </summary>
            public int Column { get; set; }
            public SortOrder Sorting { get; set; }

            public ListViewItemComparer(Func<String, bool> isFolderItem_Func)
            {
                Column = -1;
                Sorting = SortOrder.None;
                IsFolderItem_Func = isFolderItem_Func;
            }

            public ListViewItemComparer(int column, SortOrder sorting, Func<String, bool> isFolderItem_Func)
            {
                Column = column;
                Sorting = sorting;
                IsFolderItem_Func = isFolderItem_Func;
            }

            /// <summary>
            /// With Sorting None every pair compares equal. The reverse factor flips every result
            /// for descending, including the folder-versus-file order: ascending, a folder against
            /// a file gives 1 * -1 = -1, so the folder comes first; descending gives 1, so the
            /// folder goes last.
            /// </summary>
            public int Compare(object x, object y)
            {
                if (Sorting == SortOrder.None)
                    return 0;

                bool xIsFolder = IsFolderItem_Func(((ListViewItem)x).Tag.ToString());
                bool yIsFolder = IsFolderItem_Func(((ListViewItem)y).Tag.ToString());

                int reverse = (Sorting == SortOrder.Ascending) ? 1 : -1;

                switch (Column)
                {
                    case 0: // name
                        if ((xIsFolder && yIsFolder) || (!xIsFolder && !yIsFolder))
                        {
                            // Names are compared with string.Compare, which is culture-sensitive.
                            return reverse * string.Compare(((ListViewItem)x).SubItems[Column].Text, ((ListViewItem)y).SubItems[Column].Text);
                        }
                        else
                        {
                            return reverse * (xIsFolder ? -1 : 1);
                        }
                    case 1: // modified
                        // The modified column is compared through the DateTime stored in the
                        // subitem Tag, not through its display text, which also holds the user
                        // name. An item without a modified date holds null there and sorts as
                        // the earliest, whatever the other date's kind.
                        DateTime xDate = (DateTime?)((ListViewItem)x).SubItems[Column].Tag ?? DateTime.MinValue;
                        DateTime yDate = (DateTime?)((ListViewItem)y).SubItems[Column].Tag ?? DateTime.MinValue;
                        // When neither date is missing and their DateTimeKind differs, the pair
                        // falls through and compares as equal, with no folder-file grouping.
                        if (xDate.Kind == yDate.Kind || xDate == DateTime.MinValue || yDate == DateTime.MinValue)
                        {
                            if ((xIsFolder && yIsFolder) || (!xIsFolder && !yIsFolder))
                            {
                                if (xDate.Equals(yDate))
                                    return 0;
                                return reverse * (xDate < yDate ? -1 : 1);
                            }
                            else
                            {
                                return reverse * (xIsFolder ? -1 : 1);
                            }
                        }
                        return 0;
                    case 2: // size
                        // PopulateListView stores 0 here for folders and for files without a size,
                        // so these sort as smallest within their group.
                        long xSize = (long)((ListViewItem)x).SubItems[Column].Tag;
                        long ySize = (long)((ListViewItem)y).SubItems[Column].Tag;
                        if ((xIsFolder && yIsFolder) || (!xIsFolder && !yIsFolder))
                        {
                            if (xSize == ySize) return 0;
                            return reverse * ((xSize - ySize) < 0 ? -1 : 1);
                        }
                        else
                        {
                            return reverse * (xIsFolder ? -1 : 1);
                        }
                    default:
                        // Columns beyond the three known ones compare by display text only, with
                        // no folder grouping.
                        return reverse * string.Compare(((ListViewItem)x).SubItems[Column].Text, ((ListViewItem)y).SubItems[Column].Text);
                }
            }
        }

        /// <summary>
        /// Connector display name, formatted into the window title and used as the caption of the
        /// replace prompt.
        /// </summary>
        public string ConnectorName { get; set; }
        public bool SelectSaveLocation { get; set; }
        /// <summary>
        /// Only honoured outside save mode. It is read in the Load handler, so it must be set
        /// before the form is shown.
        /// </summary>
        public bool AllowMultiSelect { get; set; }
        /// <summary>
        /// In save mode, makes the select button depend on an existing file being selected rather
        /// than on a valid typed name.
        /// </summary>
        public bool SelectTargetForNewVersion { get; set; }
        public string CurrentConnection { get; set; }
        public string CurrentDocName { get; set; }
        /// <summary>
        /// Assigning appends the given characters to the existing list rather than replacing it. If
        /// the list is still empty at load and CheckInvalidCharacters is on, the platform's invalid
        /// file name characters are added.
        /// </summary>
        public List<char> InvalidCharacters {
            get => _invalidCharacters;
            set => _invalidCharacters.AddRange(value);
        }
        private List<char> _invalidCharacters = new List<char>();
        public bool CheckInvalidCharacters { get; set; }
        public bool ShowTooltipForLockedItems { get; set; }
        /// <summary>
        /// Folder trail from the root to the current folder. The select button, double-click and
        /// the navigation controls change it in place.
        /// </summary>
        public PathItemCollection CurrentPath;
        /// <summary>
        /// Items of the current folder keyed by id, replaced on each RefreshItems call. Row Tags
        /// index into it.
        /// </summary>
        private Dictionary<string, DMSItem> FolderItems;
        /// <summary>
        /// Result list: the files chosen for opening, or in save mode a single item, either an
        /// existing file to replace or a new item with an empty id.
        /// </summary>
        public List<DMSItem> SelectedItems;
        /// <summary>
        /// First folder in the current selection. While set, the select button opens that folder
        /// instead of closing the dialog.
        /// </summary>
        private DMSItem SelectedFolder;

        private Func<List<ConnectionItem>> GetConnectionsFunc;
        /// <summary>
        /// Called with the current connection id and folder id.
        /// </summary>
        private Func<string, string, Dictionary<string, DMSItem>> GetFolderContentFunc;

        ImageList _smallImageList = new ImageList();
        ImageList _largeImageList = new ImageList();
        private IconListManager _iconListManager;

        /// <summary>
        /// True while combos are rebound or rows are added, so the selection and index change
        /// handlers return early.
        /// </summary>
        private bool ItemsAreLoading;

        /// <summary>
        /// Minimum widths in pixels for the name, modified and size columns, enforced by both
        /// column width handlers.
        /// </summary>
        protected int[] columnWidthMinimums = new[] { 125, 125, 60 };

        /// <summary>
        /// Win32 header and list view message constants, used by SetSortIcons to set sort arrows on
        /// the native header items.
        /// </summary>
        public const int HDI_FORMAT = 0x0004;
        public const int HDF_LEFT = 0x0000;
        public const int HDF_STRING = 0x4000;
        public const int HDF_SORTUP = 0x0400;
        public const int HDF_SORTDOWN = 0x0200;
        public const int LVM_GETHEADER = 0x1000 + 31;
        public const int HDM_GETITEM = 0x1200 + 11;
        public const int HDM_SETITEM = 0x1200 + 12;
        /// <summary>
        /// Field order follows the native HDITEM structure, because it is passed by reference to
        /// SendMessage. Only mask and fmt are used here.
        /// </summary>
        public struct HDITEM
        {
            public int mask;
            public int cxy;
            [MarshalAs(UnmanagedType.LPTStr)] public string pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public int lParam;
            public int iImage;
            public int iOrder;
        };
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageITEM(IntPtr Handle, int msg, IntPtr wParam, ref HDITEM lParam);

        /// <summary>
        /// Stores the settings and callbacks, titles the form for open or save, and sets up the
        /// sorter and icon lists. No data is fetched until the Load handler runs.
        /// </summary>
        public ContentPickerForm(string connectorName, IconName iconName, bool selectSaveLocation, string currentConn, ref PathItemCollection currentPath, string currentDocName, Func<List<ConnectionItem>> getConnectionsFunc, Func<string, string, Dictionary<string, DMSItem>> getAllFolderItemsFunc)
        {
            InitializeComponent();

            ConnectorName = connectorName;
            SelectSaveLocation = selectSaveLocation;
            SelectTargetForNewVersion = false;
            AllowMultiSelect = false;
            CurrentConnection = currentConn;
            CurrentPath = currentPath;
            CurrentDocName = currentDocName;
            // Both navigation flags need a connection and a non-empty path; only the document flag
            // also needs a name.
            NavigateToOriginalDoc = (!string.IsNullOrEmpty(CurrentConnection) && CurrentPath != null && CurrentPath.Length > 0 && !string.IsNullOrEmpty(CurrentDocName));
            NavigateToFolder = (!string.IsNullOrEmpty(CurrentConnection) && CurrentPath != null && CurrentPath.Length > 0);
            // Path.GetExtension returns null for a null name and an empty string when the name has
            // no extension.
            OriginalExtension = Path.GetExtension(CurrentDocName);
            GetConnectionsFunc = getConnectionsFunc;
            GetFolderContentFunc = getAllFolderItemsFunc;
            Connections = new List<ConnectionItem>();
            FolderItems = new Dictionary<string, DMSItem>();
            SelectedItems = new List<DMSItem>();
            SelectedFolder = null;
            Filters = new List<FilterItem>();

            if (SelectSaveLocation)
            {
                Text = string.Format(Resources.ResourceManager.GetString("ContentPicker_TitleSave"), ConnectorName);
                selectButton.Text = Resources.ResourceManager.GetString("ContentPicker_BtnSave");
            }
            else
            {
                Text = string.Format(Resources.ResourceManager.GetString("ContentPicker_TitleOpen"), ConnectorName);
                selectButton.Text = Resources.ResourceManager.GetString("ContentPicker_BtnOpen");
                // In open mode the name box only reflects the selection and cannot be typed into.
                selectedItemsTextBox.Enabled = false;
            }

            var iconResourceName = Enum.GetName(typeof(IconName), iconName);
            Icon = (Icon)Resources.ResourceManager.GetObject(iconResourceName);

            // The sorter starts with Column -1 and Sorting None, so rows keep insertion order
            // until RefreshItems sets a default.
            contentListView.ListViewItemSorter = new ListViewItemComparer(IsFolderItem);

            _smallImageList.ColorDepth = ColorDepth.Depth32Bit;
            _largeImageList.ColorDepth = ColorDepth.Depth32Bit;
            _smallImageList.ImageSize = new Size(16, 16);
            _largeImageList.ImageSize = new Size(32, 32);

            // The icon manager fills both image lists, and row images come from it.
            _iconListManager = new IconListManager(_smallImageList, _largeImageList);
            contentListView.SmallImageList = _smallImageList;
            contentListView.LargeImageList = _largeImageList;
            ItemsAreLoading = false;

            CheckInvalidCharacters = true;
            ShowTooltipForLockedItems = true;
        }

        /// <summary>
        /// Applies properties that callers may set after construction and restores the stored
        /// window bounds. Data is loaded only when a connection, a path and a folder id are known.
        /// </summary>
        private void ContentPickerForm_Load(object sender, EventArgs e)
        {
            contentListView.MultiSelect = (!SelectSaveLocation && AllowMultiSelect);
            contentListView.ShowItemToolTips = ShowTooltipForLockedItems;

            // Getting stored window size from last time.
            if ((Settings.Default.ContentPickerForm_Location != null)
                && (!Settings.Default.ContentPickerForm_Location.IsEmpty)
                && (Settings.Default.ContentPickerForm_Size != null)
                && (!Settings.Default.ContentPickerForm_Size.IsEmpty)
                && (Settings.Default.ContentPickerForm_Size.Width > 0)
                && (Settings.Default.ContentPickerForm_Size.Height > 0))
            {
                ScalingManagement.RestoreFormSizeAndLocation(this, Settings.Default.ContentPickerForm_Location, Settings.Default.ContentPickerForm_Size);
            }

            // The default set is added only when the caller supplied no characters.
            if (CheckInvalidCharacters && InvalidCharacters.Count == 0)
                InvalidCharacters.AddRange(Path.GetInvalidFileNameChars());

            if (!string.IsNullOrEmpty(CurrentConnection) && CurrentPath != null && CurrentPath.FolderId != null)
            {
                // Filters are bound before connections because selecting a connection refreshes
                // the list, and PopulateListView reads the file type combo's SelectedValue for
                // each file.
                InitializeFilters();
                InitializeConnections();
                if (SelectSaveLocation && !string.IsNullOrEmpty(CurrentDocName))
                {
                    selectedItemsTextBox.Text = CurrentDocName;
                }
                // Focus goes to the list when opening and to the name box when saving.
                this.ActiveControl = (!SelectSaveLocation) ? contentListView as Control : selectedItemsTextBox as Control;
            }
        }

        #region Control EventHandler

        /// <summary>
        /// This is the form's accept button, so pressing Enter arrives here as well.
        /// </summary>
        private void SelectButton_Click(object sender, EventArgs e)
        {
            // A selected folder means the button reads Open: it descends into that folder and
            // leaves the dialog open.
            if (SelectedFolder != null)
            {
                CurrentPath.Append(new PathItem(SelectedFolder.Id, SelectedFolder.Name));

                RefreshItems();
            }
            else
            {
                if (SelectSaveLocation)
                {
                    SelectedItems.Clear();
                    string selectedText = selectedItemsTextBox.Text.Trim();
                    string selectedExtension = Path.GetExtension(selectedText);

                    // The comparison is case-sensitive, so any missing or different extension gets
                    // the original appended. With ".docx", "report" becomes "report.docx" and
                    // "report.txt" becomes "report.txt.docx".
                    if (string.IsNullOrEmpty(selectedExtension) || selectedExtension.CompareTo(OriginalExtension) != 0)
                    {
                        selectedText += OriginalExtension;
                    }

                    string replaceId = string.Empty;
                    // Finds the first file in the current folder whose name matches exactly; that
                    // file would be overwritten.
                    foreach (var item in FolderItems)
                    {
                        if (!item.Value.IsFolder && item.Value.Name.CompareTo(selectedText) == 0)
                        {
                            replaceId = item.Value.Id;
                            break;
                        }
                    }

                    if (!string.IsNullOrEmpty(replaceId))
                    {
                        string caption = ConnectorName;
                        string text = Resources.ResourceManager.GetString("ContentPicker_MsgReplace");
                        // Answering No keeps the dialog open with SelectedItems empty.
                        if (MessageBox.Show(this, text, caption, MessageBoxButtons.YesNo) == DialogResult.No)
                            return;
                    }

                    if (CurrentPath.FolderId != null)
                    {
                        if (string.IsNullOrEmpty(replaceId))
                        {
                            // A new item carries an empty id and the current folder id as its
                            // parent.
                            SelectedItems.Add(new DMSItem(replaceId, selectedText, string.Empty, CurrentPath.FolderId, true, false, null, null, string.Empty, new DMSUser[0]));
                        }
                        else
                            SelectedItems.Add(FolderItems[replaceId]);
                    }
                }

                // In open mode, SelectedItems was already filled by UpdateSelectedItems on each
                // selection change.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Validates each edit in save mode. An invalid name disables the button and shows the
        /// error icon; a valid one clears the icon and lets UpdateSelectButton decide.
        /// </summary>
        private void SelectedItemsTextBox_TextChanged(object sender, EventArgs e)
        {
            if (SelectSaveLocation)
            {
                string errorMessage;
                if (!IsDMSItemNameValid(selectedItemsTextBox.Text, out errorMessage))
                {
                    selectButton.Enabled = false;
                    dmsItemNameErrorProvider.SetError(selectedItemsTextBox, errorMessage);
                }
                else
                {
                    dmsItemNameErrorProvider.SetError(selectedItemsTextBox, string.Empty);
                    UpdateSelectButton();
                }
            }
        }

        private void FileTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped during InitializeFilters, whose binding changes the index before any rows
            // exist.
            if (!ItemsAreLoading)
            {
                // -1 occurs when the combo has no selection.
                if (fileTypeCombo.SelectedIndex != -1)
                    FilterItems();
            }
        }

        /// <summary>
        /// Each menu item carries a folder id from the path in its Tag.
        /// </summary>
        private void ContextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var folderId = e.ClickedItem.Tag as string;
            CurrentPath.GoToFolder(folderId);
            RefreshItems();
        }

        private void ContextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            contextMenuStrip1.Items.Clear();

            // Lists every path entry except the last, which is the current folder, so at the root
            // nothing is added.
            for (int i = 0; i < CurrentPath.Items.Count - 1; i++)
            {
                PathItem item = CurrentPath.Items[i];
                ToolStripItem contextItem = contextMenuStrip1.Items.Add(item.FolderName);
                contextItem.Tag = item.FolderId;
            }

            // Cancelling an empty menu keeps it from showing at the root.
            e.Cancel = (contextMenuStrip1.Items.Count == 0);
        }

        private void ParentBtn_Click(object sender, EventArgs e)
        {
            // The Tag holds the parent folder id written by UpdatePath.
            var folderId = parentBtn.Tag as string;
            CurrentPath.GoToFolder(folderId);
            RefreshItems();
        }

        private void contentListView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Goto parent folder (Backspace)
            if (e.KeyChar == (char)Keys.Back && parentBtn.Enabled)
            {
                // The parentBtn.Enabled check limits this to paths deeper than the root, where the
                // Tag holds the parent id.
                var folderId = parentBtn.Tag as string;
                CurrentPath.GoToFolder(folderId);
                RefreshItems();
                // Marks the key as handled so the ListView does not process it further.
                e.Handled = true;
            }
        }

        private void DropDownBtn_Click(object sender, EventArgs e)
        {
            // Opens the path menu just below the button's bottom-left corner.
            contextMenuStrip1.Show(dropDownBtn, new Point(0, dropDownBtn.Height));
        }

        /// <summary>
        /// The first click on any column sorts it ascending, another click on the same column
        /// toggles direction, and a click on a different column starts ascending there. For
        /// example, with name ascending, clicking name gives descending, and clicking size then
        /// gives size ascending.
        /// </summary>
        private void ContentListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (contentListView.ListViewItemSorter != null)
            {
                var comparer = (contentListView.ListViewItemSorter as ListViewItemComparer);
                var previouslySortedColumn = comparer.Column;

                if (comparer.Sorting == SortOrder.None)
                {
                    comparer.Column = e.Column;
                    comparer.Sorting = SortOrder.Ascending;
                }
                else
                {
                    if (comparer.Column == e.Column)
                    {
                        comparer.Sorting = (comparer.Sorting == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
                    }
                    else
                    {
                        comparer.Column = e.Column;
                        comparer.Sorting = SortOrder.Ascending;
                    }
                }
                // The previous column is passed so its arrow can be cleared before the new one is
                // drawn.
                SetSortIcons(previouslySortedColumn, comparer.Column);
                contentListView.Sort();
            }
        }

        private void ContentListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // PopulateListView selects rows itself and recomputes the selection once at the end.
            if (ItemsAreLoading)
                return;

            UpdateSelectedItems();
            UpdateSelectButton();
        }

        private void ContentListView_DoubleClick(object sender, EventArgs e)
        {
            // Cleared first so that a double-click which does not close the dialog leaves no stale
            // result.
            SelectedItems.Clear();
            // Only a single selected row within a chosen connection counts; multi-selections are
            // ignored.
            if (connectionsCombo.SelectedIndex != -1 && contentListView.SelectedItems.Count == 1)
            {
                var id = (string)contentListView.SelectedItems[0].Tag;
                if (FolderItems.ContainsKey(id))
                {
                    if (FolderItems[id].IsFolder)
                    {
                        CurrentPath.Append(new PathItem(FolderItems[id].Id, FolderItems[id].Name));

                        RefreshItems();
                    }
                    else
                    {
                        // Opening returns the file immediately; saving onto it needs the same
                        // replace confirmation as the select button.
                        if (!SelectSaveLocation)
                        {
                            SelectedItems.Add(FolderItems[id]);
                            DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            string caption = ConnectorName;
                            string text = Resources.ResourceManager.GetString("ContentPicker_MsgReplace");
                            if (MessageBox.Show(this, text, caption, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                SelectedItems.Add(FolderItems[id]);
                                DialogResult = DialogResult.OK;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dragging a column below its minimum, such as the name column to 90, pins the width to
        /// 125 and cancels the change.
        /// </summary>
        private void contentListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            var columnMin = columnWidthMinimums[e.ColumnIndex];
            if (e.NewWidth < columnMin)
            {
                e.NewWidth = columnMin;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Catches widths set in code, such as by the AutoResize calls in PopulateListView, and
        /// raises them back to the minimum. A size column auto-sized to 40 becomes 60.
        /// </summary>
        private void contentListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            var width = contentListView.Columns[e.ColumnIndex].Width;
            var columnMin = columnWidthMinimums[e.ColumnIndex];
            if (width < columnMin)
                contentListView.Columns[e.ColumnIndex].Width = columnMin;
        }

        /// <summary>
        /// Ignored while InitializeConnections binds the combo. After that, each selection records
        /// the connection id and reloads the folder.
        /// </summary>
        private void ConnectionsCombo_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!ItemsAreLoading)
            {
                if (connectionsCombo.SelectedIndex != -1 && CurrentPath.Length > 0)
                {
                    CurrentConnection = connectionsCombo.SelectedValue.ToString();
                    // On the first selection after load the caller's path is kept. Once
                    // PopulateListView has cleared the flags, later switches start at the root.
                    if (!NavigateToOriginalDoc && !NavigateToFolder)
                        CurrentPath.GoToRoot();
                    RefreshItems();
                }
            }
        }

        //Saving size and location for this window.
        private void ContentPickerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whatever the dialog result, so the next Load can restore the
            // bounds.
            ScalingManagement.GetSizeAndLocationToStore(this, out Point locToStore, out Size sizeToStore);
            Settings.Default.ContentPickerForm_Location = locToStore;
            Settings.Default.ContentPickerForm_Size = sizeToStore;
            Settings.Default.Save();
        }
        #endregion

        #region General methods
        /// <summary>
        /// Chooses the button's label and enabled state from the current selection and mode.
        /// </summary>
        private void UpdateSelectButton()
        {
            // A selected folder takes precedence, even when files are also selected.
            if (SelectedFolder != null)
            {
                selectButton.Text = Resources.ResourceManager.GetString("ContentPicker_BtnOpen");
                selectButton.Enabled = true;
            }
            else
            {
                if (SelectSaveLocation)
                {
                    selectButton.Text = Resources.ResourceManager.GetString("ContentPicker_BtnSave");
                    if (SelectTargetForNewVersion)
                    {
                        selectButton.Enabled = SelectedItems.Count > 0;
                    }
                    else
                    {
                        // The message is discarded; only validity matters here.
                        selectButton.Enabled = IsDMSItemNameValid(selectedItemsTextBox.Text, out _);
                    }
                }
                else
                {
                    selectButton.Enabled = (SelectedItems.Count > 0);
                }
            }
        }

        /// <summary>
        /// Rebuilds SelectedItems and SelectedFolder from the ListView selection, using each row's
        /// Tag as the key into FolderItems.
        /// </summary>
        private void UpdateSelectedItems()
        {
            SelectedItems.Clear();
            SelectedFolder = null;

            string concatenated = string.Empty;
            foreach (ListViewItem item in contentListView.SelectedItems)
            {
                var folderItem = FolderItems[item.Tag as string];
                if (!folderItem.IsFolder)
                {
                    SelectedItems.Add(folderItem);
                    // In open mode names are quoted and joined with a trailing space, e.g. "a.pdf"
                    // "b.pdf" ; in save mode only the last file name is kept.
                    if (!SelectSaveLocation)
                        concatenated += "\"" + folderItem.Name + "\" ";
                    else
                        concatenated = folderItem.Name;
                }
                else
                {
                    // Only the first selected folder is remembered; further folders are skipped.
                    if (SelectedFolder == null)
                        SelectedFolder = folderItem;
                    else
                        continue;
                }
            }
            // In save mode the box is overwritten only when a file is selected, so selecting a
            // folder or nothing keeps the name the user typed.
            if (SelectedItems.Count > 0 || !SelectSaveLocation)
                selectedItemsTextBox.Text = concatenated;
        }

        #endregion

        #region DMS Methods
        /// <summary>
        /// Binds the connection list with Name shown and Id as the value, then selects the entry
        /// matching CurrentConnection; that selection triggers the first folder load.
        /// </summary>
        private void InitializeConnections()
        {
            // Muted so that binding the data source, which can select the first entry, does not
            // refresh with the wrong connection.
            ItemsAreLoading = true;
            Connections.Clear();
            Connections = GetConnectionsFunc();

            connectionsCombo.Items.Clear();
            connectionsCombo.DisplayMember = "Name";
            connectionsCombo.ValueMember = "Id";
            connectionsCombo.DataSource = Connections;
            connectionsCombo.SelectedItem = null;
            // Cleared before the matching selection so that this selection does trigger
            // ConnectionsCombo_SelectedValueChanged.
            ItemsAreLoading = false;

            foreach (var connection in Connections)
            {
                // If no id matches, nothing is selected and the list stays empty until the user
                // picks a connection.
                if (CurrentConnection.CompareTo(connection.Id) == 0)
                {
                    connectionsCombo.SelectedItem = connection;
                }
            }
            connectionsCombo.Select();
        }

        /// <summary>
        /// Rebuilds all rows from FolderItems under the current filter. Callers detach the sorter
        /// first so rows are not re-sorted on each add.
        /// </summary>
        private void PopulateListView()
        {
            // Rows selected in code below must not run the selection handler.
            ItemsAreLoading = true;
            Cursor.Current = Cursors.WaitCursor;
            contentListView.Items.Clear();
            try
            {
                foreach (var kvp in FolderItems)
                {
                    // A failing item is skipped, so one bad entry does not stop the listing.
                    try
                    {
                        var item = kvp.Value;

                        // To avoid listing non filtered files, we only need to filter files in the listView, not folders.
                        if (!item.IsFolder && ItemIsFilteredOut(item.Name))
                        {
                            continue;
                        }

                        string modifiedAtString = string.Empty;
                        if (item.ModifiedAt.HasValue)
                        {
                            // The display text joins the date and the user; sorting uses the
                            // DateTime kept in the subitem Tag.
                            modifiedAtString = DMSItem.GetFormattedDate(item.ModifiedAt.Value) + ", " + item.ModifiedBy;
                        }

                        string sizeString = string.Empty;
                        if (item.IsFile && item.Size.HasValue)
                        {
                            sizeString = DMSItem.GetFormattedSize(item.Size.Value);
                        }

                        // Every invalid file name character is replaced by an underscore before
                        // the name goes to the icon manager, so "a|b.pdf" becomes "a_b.pdf".
                        string validFilename = string.Join("_", item.Name.Split(Path.GetInvalidFileNameChars()));
                        ListViewItem listViewItem = contentListView.Items.Add(
                            item.Name,
                            (item.IsFolder) ?
                                _iconListManager.AddFolderIcon(item.IsShorcut) : _iconListManager.AddFileIcon(validFilename, item.IsShorcut)
                        );

                        if (ShowTooltipForLockedItems && item.IsLocked)
                            listViewItem.ToolTipText = item.ToolTipText;

                        ListViewItem.ListViewSubItem itemModifiedAt = listViewItem.SubItems.Add(
                            modifiedAtString);
                        ListViewItem.ListViewSubItem itemSize = listViewItem.SubItems.Add(
                            sizeString);
                        // The id links the row to FolderItems for drawing, sorting and selection.
                        listViewItem.Tag = item.Id;
                        // As a "hack", we store timestamp as Tag to be able to sort datewise instead of string datewise.
                        itemModifiedAt.Tag = item.ModifiedAt;
                        itemSize.Tag = (item.IsFile && item.Size.HasValue) ? item.Size : 0;

                        // Trying to select and focus on a specific DMS element
                        if (NavigateToOriginalDoc && item.Name.CompareTo(CurrentDocName) == 0)
                        {
                            // Cleared on the first match, so only one row with that name is
                            // preselected.
                            NavigateToOriginalDoc = false;
                            listViewItem.Selected = true;
                        }

                        // Keeps rows of already selected items selected, for example when a filter
                        // change repopulates the same folder.
                        if (SelectedItems.Find(x => x.Id.Equals(item.Id)) != null)
                        {
                            listViewItem.Selected = true;
                        }
                    }
                    catch
                    {
                        continue;
                    }
                }

                foreach (ColumnHeader column in contentListView.Columns)
                {
                    // With rows present, each column fits its content; an empty list sizes columns
                    // to their headers. The width changed handler then enforces the minimums.
                    column.AutoResize(contentListView.Items.Count > 0
                        ? ColumnHeaderAutoResizeStyle.ColumnContent
                        : ColumnHeaderAutoResizeStyle.HeaderSize);
                }

                contentListView.Select();
                // Selection events were muted above, so the selection state and the button are
                // recomputed once here.
                UpdateSelectedItems();
                UpdateSelectButton();

                // We don't want to trigger veryfirst click after a folder change (either manually or by file picker)
                NavigateToOriginalDoc = false;
                // Clearing NavigateToFolder makes later connection changes go to the root.
                NavigateToFolder = false;
            }
            catch
            {
            }

            finally
            {
                Cursor.Current = Cursors.Default;
                // Reset in finally so that events resume even if population fails.
                ItemsAreLoading = false; 
            }
        }

        /// <summary>
        /// Shows the full path and points the parent button at the parent folder. Both navigation
        /// buttons are disabled at the root, where the path has one entry.
        /// </summary>
        private void UpdatePath()
        {
            pathLabel.Text = CurrentPath.FullPathString;
            parentBtn.Tag = (CurrentPath.Length > 1 ? CurrentPath.ParentId : "");
            parentBtn.Enabled = (CurrentPath.Length > 1);
            dropDownBtn.Enabled = (CurrentPath.Length > 1);
        }

        /// <summary>
        /// Does nothing until the path has a folder id. Otherwise it fetches the folder's contents
        /// anew and rebuilds the view.
        /// </summary>
        private void RefreshItems()
        {
            if (CurrentPath != null && CurrentPath.FolderId != null)
            {
                FolderItems = GetFolderContentFunc(CurrentConnection, CurrentPath.FolderId);

                // To avoid sorting while populating, we have to reset our ListViewItemSorter and then reapply
                var sorter = (contentListView.ListViewItemSorter as ListViewItemComparer);
                contentListView.ListViewItemSorter = null;
                PopulateListView();
                UpdatePath();

                // The first refresh finds Column -1 and defaults to the name column ascending,
                // drawing its arrow and sorting. Later refreshes keep the user's column and
                // direction.
                bool resetSortColumn = (sorter.Column == -1);
                if (resetSortColumn)
                {
                    sorter.Column = 0;
                    sorter.Sorting = SortOrder.Ascending;
                }

                // Assigning the sorter back makes the ListView sort with it. SetSortIcons checks
                // that a sorter is attached, so the arrow is drawn after this.
                contentListView.ListViewItemSorter = sorter;

                if (resetSortColumn)
                {
                    SetSortIcons(-1, sorter.Column);
                    contentListView.Sort();
                }
            }
        }
        #endregion

        #region Filtering
        /// <summary>
        /// Builds the file type choices: a filter for the original extension unless it is PDF or
        /// missing, otherwise a PDF filter, and always an All entry last; the first entry is
        /// selected. For "Report.docx" the list is DOCX then All; for "Report.pdf" or no name it is
        /// PDF then All.
        /// </summary>
        private void InitializeFilters()
        {
            ItemsAreLoading = true;
            Filters.Clear();

            // A lone "." is skipped. ".pdf" is matched case-sensitively, so ".PDF" gets its own
            // filter entry.
            if (!string.IsNullOrEmpty(OriginalExtension) && OriginalExtension.Length > 1
                && OriginalExtension.CompareTo(".pdf") != 0)
            {
                string resolved = OriginalExtension.Substring(1, OriginalExtension.Length - 1);
                // The extension without its dot is passed in upper and lower case to the resource
                // format.
                string text = string.Format(Resources.ResourceManager.GetString("ContentPicker_FilterOther"), resolved.ToUpper(), resolved.ToLower());
                var filterItem = new FilterItem(text, Filter.FILETYPE_OTHER);
                Filters.Add(filterItem);
            }

            if (Filters.Count() == 0)
            {
                string text = Resources.ResourceManager.GetString("ContentPicker_FilterPDF");
                var filterItem = new FilterItem(text, Filter.FILETYPE_PDF);
                Filters.Add(filterItem);
            }

            var filter = new FilterItem(Resources.ResourceManager.GetString("ContentPicker_FilterAll"), Filter.FILETYPE_ALL);
            Filters.Add(filter);

            fileTypeCombo.DataSource = Filters;
            fileTypeCombo.DisplayMember = "Text";
            fileTypeCombo.ValueMember = "Type";
            fileTypeCombo.SelectedItem = Filters[0];
            fileTypeCombo.Select();
            ItemsAreLoading = false;
        }

        /// <summary>
        /// Re-lists the cached FolderItems without refetching, scrolls the first selected row into
        /// view, then reattaches the sorter, which re-sorts.
        /// </summary>
        private void FilterItems()
        {
            var sorter = (contentListView.ListViewItemSorter as ListViewItemComparer);
            contentListView.ListViewItemSorter = null;
            PopulateListView();

            if (contentListView.SelectedIndices.Count > 0)
                contentListView.EnsureVisible(contentListView.SelectedIndices[0]);

            contentListView.ListViewItemSorter = sorter;
        }

        /// <summary>
        /// Returns true when the selected filter excludes a file by its extension; the combo's
        /// SelectedValue is the FilterItem Type.
        /// </summary>
        private bool ItemIsFilteredOut(string itemName)
        {
            Filter filterType = (Filter)fileTypeCombo.SelectedValue;
            bool filteredOut = false;
            if (filterType != Filter.FILETYPE_ALL)
            {
                string itemExtension = Path.GetExtension(itemName);
                if (filterType == Filter.FILETYPE_PDF)
                {
                    // An exact, case-sensitive match, so "scan.PDF" is filtered out under the PDF
                    // filter.
                    if (itemExtension.CompareTo(".pdf") != 0)
                        filteredOut = true;
                }
                else if (filterType == Filter.FILETYPE_OTHER)
                {
                    if (itemExtension.CompareTo(OriginalExtension) != 0)
                        filteredOut = true;
                }
            }
            return filteredOut;
        }
        #endregion

        /// <summary>
        /// Reads and rewrites the format of native header items through SendMessage, so only the
        /// sort flags change and the alignment and text flags stay.
        /// </summary>
        private void SetSortIcons(int previouslySortedColumn, int newSortColumn)
        {
            // Styling column header sort order and removing former sort order styling 
            if (contentListView.ListViewItemSorter != null && contentListView.ListViewItemSorter.GetType().IsEquivalentTo(typeof(ListViewItemComparer)))
            {
                var comparer = (contentListView.ListViewItemSorter as ListViewItemComparer);
                IntPtr hHeader = SendMessage(contentListView.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
                var sortColumn = new IntPtr(newSortColumn);
                var unsortedColumn = new IntPtr(previouslySortedColumn);

                // The old column's arrow is cleared only when a real column was sorted before and
                // it differs from the new one.
                if (previouslySortedColumn != -1 && previouslySortedColumn != newSortColumn)
                {
                    HDITEM colHeaderItem = new HDITEM();
                    colHeaderItem.mask = HDI_FORMAT;
                    SendMessageITEM(hHeader, HDM_GETITEM, unsortedColumn, ref colHeaderItem);
                    colHeaderItem.fmt &= ~(HDF_SORTUP | HDF_SORTDOWN);
                    SendMessageITEM(hHeader, HDM_SETITEM, unsortedColumn, ref colHeaderItem);
                }

                // HDI_FORMAT limits the get and set to the fmt field.
                HDITEM colHeaderItemSort = new HDITEM() { mask = HDI_FORMAT };
                SendMessageITEM(hHeader, HDM_GETITEM, sortColumn, ref colHeaderItemSort);
                // The up and down flags are exclusive, so the opposite one is cleared before
                // setting.
                if (comparer.Sorting == SortOrder.Ascending)
                {
                    colHeaderItemSort.fmt &= ~HDF_SORTDOWN;
                    colHeaderItemSort.fmt |= HDF_SORTUP;
                }
                else
                {
                    colHeaderItemSort.fmt &= ~HDF_SORTUP;
                    colHeaderItemSort.fmt |= HDF_SORTDOWN;
                }
                SendMessageITEM(hHeader, HDM_SETITEM, sortColumn, ref colHeaderItemSort);
            }
        }
        #region Item info
        /// <summary>
        /// Returns false for ids not in the current folder; the comparer uses this to group
        /// folders.
        /// </summary>
        public bool IsFolderItem(string id)
        {
            if (FolderItems.ContainsKey(id))
                return FolderItems[id].IsFolder;
            return false;
        }
        /// <summary>
        /// The same lookup for the lock state, returning false for unknown ids.
        /// </summary>
        public bool IsLockedItem(string id)
        {
            if (FolderItems.ContainsKey(id))
                return FolderItems[id].IsLocked;
            return false;
        }
        #endregion

        #region Item name validation
        /// <summary>
        /// Applies only in save mode; in open mode every text is valid. An empty name is invalid.
        /// Otherwise the first character of InvalidCharacters found in the text is reported, so
        /// "a/b" with '/' in the list fails and names '/'.
        /// </summary>
        private bool IsDMSItemNameValid(string text, out string errorMsg)
        {
            bool isValid = true;
            errorMsg = string.Empty;
            if (SelectSaveLocation)
            {
                if (text.Length > 0)
                {
                    if (CheckInvalidCharacters)
                    {
                        foreach (char c in InvalidCharacters)
                        {
                            if (text.IndexOf(c) > -1)
                            {
                                isValid = false;
                                errorMsg = string.Format(Resources.ContentPicker_WarningInvalidChar, c);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    isValid = false;
                    errorMsg = Resources.ContentPicker_WarningNameEmpty;
                }
            }
            return isValid;
        }
        #endregion

        /// <summary>
        /// Paints each row by hand: highlight colors for selected rows, the item icon and name in
        /// the first column with a lock icon at its right edge for locked items, and plain text in
        /// the other columns.
        /// </summary>
        private void contentListView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            bool selected = e.Item.Selected;
            SolidBrush BGColor = new SolidBrush(selected ? SystemColors.Highlight : e.Item.BackColor);
            SolidBrush foreColor = new SolidBrush(selected ? SystemColors.HighlightText : e.Item.ForeColor);
            e.Graphics.FillRectangle(BGColor, e.Bounds);
            if ((e.State & ListViewItemStates.Focused) != 0) e.DrawFocusRectangle();
            int padding = 2;
            Point pStart = e.Bounds.Location;
            // The icon and overlay are one pixel less than the row height, so a 17 pixel row gives
            // 16 by 16 images.
            int imageDimension = e.Bounds.Height - 1;
            int overlayDimension = e.Bounds.Height - 1;

            StringFormat strFormat = new StringFormat();
            //Truncate strings with an ellipsis
            strFormat.Trimming = StringTrimming.EllipsisCharacter;
            //Disables word wrap
            strFormat.FormatFlags = StringFormatFlags.NoWrap;

            for (int i = 0; i < contentListView.Columns.Count; i++)
            {
                Size subitemSize = new Size(contentListView.Columns[i].Width, e.Bounds.Height);
                Rectangle subitemRect = new Rectangle(pStart, subitemSize);
                if (i == 0) //first column subitems are drawn with images
                {
                    // The row's Tag finds the item to decide on the lock overlay.
                    bool isLocked = FolderItems[e.Item.Tag as string].IsLocked;
                    if (isLocked)
                    {
                        Rectangle imageRect = new Rectangle(subitemRect.Left + padding, subitemRect.Top + 1, imageDimension, overlayDimension);
                        // With padding 2 and 16 pixel icons, the lock sits 22 pixels left of the
                        // column's right edge and the text width is the column width minus 44;
                        // without a lock it is the width minus 20.
                        Rectangle overlayRect = new Rectangle(subitemRect.Right - (overlayDimension + 3 * padding), subitemRect.Top, overlayDimension, overlayDimension);
                        Rectangle textRect = new Rectangle(subitemRect.Left + padding + overlayDimension, subitemRect.Top + 1, subitemSize.Width - (imageRect.Width + overlayRect.Width + 6 * padding), subitemSize.Height);
                        e.Graphics.DrawImage(e.Item.ImageList.Images[e.Item.ImageIndex], imageRect);
                        e.Graphics.DrawString(e.Item.Text, e.Item.Font, foreColor, textRect, strFormat);
                        e.Graphics.DrawIcon(selected ? Resources.lock_white_16_200 : Resources.lock_16_200, overlayRect);
                    }
                    else
                    {
                        Rectangle imageRect = new Rectangle(subitemRect.Left + padding, subitemRect.Top + 1, imageDimension, overlayDimension);
                        Rectangle textRect = new Rectangle(subitemRect.Left + padding + overlayDimension, subitemRect.Top + 1, subitemSize.Width - (imageRect.Width + 2 * padding), subitemSize.Height);
                        e.Graphics.DrawImage(e.Item.ImageList.Images[e.Item.ImageIndex], imageRect);
                        e.Graphics.DrawString(e.Item.Text, e.Item.Font, foreColor, textRect, strFormat);
                    }
                }
                else //other subitems are drawn as strings
                {
                    e.Graphics.DrawString(e.Item.SubItems[i].Text, e.Item.Font, foreColor, subitemRect, strFormat);
                }
                // Each column starts where the previous one ended, following the current widths.
                pStart.X += contentListView.Columns[i].Width;
            }
            // The brushes and string format are created for each row, so they are disposed here.
            BGColor.Dispose();
            foreColor.Dispose();
            strFormat.Dispose();
        }

        /// <summary>
        /// OwnerDraw also covers headers, so default drawing is requested, leaving the native
        /// header to draw itself and its sort arrows.
        /// </summary>
        private void contentListView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }
    }
}
