namespace DmsNetCommon.Forms
{
    partial class ContentPickerForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentPickerForm));
            this.connectionsCombo = new System.Windows.Forms.ComboBox();
            this.pathLabel = new System.Windows.Forms.Label();
            this.contentListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.dropDownBtn = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.parentBtn = new System.Windows.Forms.Button();
            this.fileNameLabel = new System.Windows.Forms.Label();
            this.selectedItemsTextBox = new System.Windows.Forms.TextBox();
            this.fileTypesLabel = new System.Windows.Forms.Label();
            this.fileTypeCombo = new System.Windows.Forms.ComboBox();
            this.selectButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.dmsItemNameErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dmsItemNameErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // connectionsCombo
            // 
            this.connectionsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.connectionsCombo.FormattingEnabled = true;
            resources.ApplyResources(this.connectionsCombo, "connectionsCombo");
            this.connectionsCombo.Name = "connectionsCombo";
            this.connectionsCombo.SelectedValueChanged += new System.EventHandler(this.ConnectionsCombo_SelectedValueChanged);
            // 
            // pathLabel
            // 
            resources.ApplyResources(this.pathLabel, "pathLabel");
            this.pathLabel.Name = "pathLabel";
            // 
            // contentListView
            // 
            resources.ApplyResources(this.contentListView, "contentListView");
            this.contentListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.contentListView.FullRowSelect = true;
            this.contentListView.HideSelection = false;
            this.contentListView.Name = "contentListView";
            this.contentListView.OwnerDraw = true;
            this.contentListView.UseCompatibleStateImageBehavior = false;
            this.contentListView.View = System.Windows.Forms.View.Details;
            this.contentListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ContentListView_ColumnClick);
            this.contentListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.contentListView_ColumnWidthChanged);
            this.contentListView.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.contentListView_ColumnWidthChanging);
            this.contentListView.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.contentListView_DrawColumnHeader);
            this.contentListView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.contentListView_DrawItem);
            this.contentListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ContentListView_ItemSelectionChanged);
            this.contentListView.DoubleClick += new System.EventHandler(this.ContentListView_DoubleClick);
            this.contentListView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.contentListView_KeyPress);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // dropDownBtn
            // 
            resources.ApplyResources(this.dropDownBtn, "dropDownBtn");
            this.dropDownBtn.Name = "dropDownBtn";
            this.dropDownBtn.UseVisualStyleBackColor = true;
            this.dropDownBtn.Click += new System.EventHandler(this.DropDownBtn_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContextMenuStrip1_ItemClicked);
            // 
            // parentBtn
            // 
            resources.ApplyResources(this.parentBtn, "parentBtn");
            this.parentBtn.Name = "parentBtn";
            this.parentBtn.UseVisualStyleBackColor = true;
            this.parentBtn.Click += new System.EventHandler(this.ParentBtn_Click);
            // 
            // fileNameLabel
            // 
            resources.ApplyResources(this.fileNameLabel, "fileNameLabel");
            this.fileNameLabel.Name = "fileNameLabel";
            // 
            // selectedItemsTextBox
            // 
            resources.ApplyResources(this.selectedItemsTextBox, "selectedItemsTextBox");
            this.dmsItemNameErrorProvider.SetIconAlignment(this.selectedItemsTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("selectedItemsTextBox.IconAlignment"))));
            this.dmsItemNameErrorProvider.SetIconPadding(this.selectedItemsTextBox, ((int)(resources.GetObject("selectedItemsTextBox.IconPadding"))));
            this.selectedItemsTextBox.Name = "selectedItemsTextBox";
            this.selectedItemsTextBox.TextChanged += new System.EventHandler(this.SelectedItemsTextBox_TextChanged);
            // 
            // fileTypesLabel
            // 
            resources.ApplyResources(this.fileTypesLabel, "fileTypesLabel");
            this.fileTypesLabel.Name = "fileTypesLabel";
            // 
            // fileTypeCombo
            // 
            resources.ApplyResources(this.fileTypeCombo, "fileTypeCombo");
            this.fileTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fileTypeCombo.FormattingEnabled = true;
            this.fileTypeCombo.Name = "fileTypeCombo";
            this.fileTypeCombo.SelectedIndexChanged += new System.EventHandler(this.FileTypeCombo_SelectedIndexChanged);
            // 
            // selectButton
            // 
            resources.ApplyResources(this.selectButton, "selectButton");
            this.selectButton.Name = "selectButton";
            this.selectButton.UseVisualStyleBackColor = true;
            this.selectButton.Click += new System.EventHandler(this.SelectButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // dmsItemNameErrorProvider
            // 
            this.dmsItemNameErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.dmsItemNameErrorProvider.ContainerControl = this;
            // 
            // ContentPickerForm
            // 
            this.AcceptButton = this.selectButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.selectButton);
            this.Controls.Add(this.fileTypeCombo);
            this.Controls.Add(this.fileTypesLabel);
            this.Controls.Add(this.selectedItemsTextBox);
            this.Controls.Add(this.fileNameLabel);
            this.Controls.Add(this.parentBtn);
            this.Controls.Add(this.dropDownBtn);
            this.Controls.Add(this.contentListView);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.connectionsCombo);
            this.Name = "ContentPickerForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ContentPickerForm_FormClosing);
            this.Load += new System.EventHandler(this.ContentPickerForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dmsItemNameErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox connectionsCombo;
        private System.Windows.Forms.Label pathLabel;
        private System.Windows.Forms.ListView contentListView;
        private System.Windows.Forms.Button dropDownBtn;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Button parentBtn;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label fileNameLabel;
        private System.Windows.Forms.TextBox selectedItemsTextBox;
        private System.Windows.Forms.Label fileTypesLabel;
        private System.Windows.Forms.ComboBox fileTypeCombo;
        private System.Windows.Forms.Button selectButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ErrorProvider dmsItemNameErrorProvider;
    }
}
