/*
 * Shows a document's file name, description and key/value properties as an HTML page in a
 * WebBrowser control. Callers set FileName, Description, Properties and LayoutType before the form
 * is shown. On Load the saved location is restored, and one of two builders turns those values
 * into a complete HTML string that is assigned to DocumentText once. Every caller-supplied string
 * is HTML-encoded before it is embedded, and only the window location, not its size, is saved on
 * closing.
 */
using DmsNetCommon.DisplayScaling;
using DmsNetCommon.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace DmsNetCommon.Forms
{
    public sealed partial class DocumentPropertiesForm : Form
    {
        public enum LayoutTypes
        {
            Vertical,
            Horizontal
        }

        /// <summary>
        /// The constructor does not initialise this list; it must be set before Load, because both
        /// builders enumerate it.
        /// </summary>
        public List<KeyValuePair<string, string>> Properties { get; set; }
        public string FileName { get; set; }
        public string Description { get; set; }
        public LayoutTypes LayoutType { get; set; }

        public DocumentPropertiesForm(DmsNetCommon.IconHelper.IconName iconName)
        {
            InitializeComponent();

            // A caller's change to LayoutType takes effect only if it is made before Load.
            LayoutType = LayoutTypes.Horizontal;

            this.Text = Resources.DocumentProperties_Title;
            this.buttonClose.Text = Resources.DocumentProperties_BtnClose;

            string strIconName = Enum.GetName(typeof(DmsNetCommon.IconHelper.IconName), iconName);
            Icon = (Icon)Resources.ResourceManager.GetObject(strIconName);
        }

        /// <summary>
        /// A stored location of (0,0) counts as empty and leaves the start position unchanged; the
        /// page is built only here and is not rebuilt later.
        /// </summary>
        private void DocumentPropertiesForm_Load(object sender, EventArgs e)
        {
            if (!Settings.Default.DocumentProperties_Location.IsEmpty)
            {
                this.Location = Settings.Default.DocumentProperties_Location;
            }

            if (LayoutType == LayoutTypes.Vertical)
                this.webBrowser1.DocumentText = CreateVerticalLayout();
            else
                this.webBrowser1.DocumentText = CreateHorizontalLayout();
        }

        /// <summary>
        /// Builds a two-column CSS table with a key cell and a value cell per property. Sizes are
        /// the dialog font size plus a fixed amount, written with the invariant culture so the
        /// decimal separator is a dot; a 9 pt font gives 15px cells, 17px section cells and a 22px
        /// file name.
        /// </summary>
        private string CreateHorizontalLayout()
        {
            Font fnt = SystemFonts.DialogFont;

            StringBuilder sb = new StringBuilder();

            sb.Append("<html>");

            sb.Append("<header><style>");
            sb.Append(".table {display:table; width:100%;}");
            sb.Append(".tbody {display:table-row-group;}");
            sb.Append(".trow {display:table-row;}");
            sb.Append(".tcell {border:none; display:table-cell; padding:8px 0px 0px 0px;font-size:" + (fnt.Size + 6).ToString(CultureInfo.InvariantCulture) + "px;}");
            sb.Append(".thcell {border:none; display:table-cell; padding:32px 0px 0px 0px;font-size:" + (fnt.Size + 8).ToString(CultureInfo.InvariantCulture) + "px;}");
            sb.Append("body {padding: 10px; font-family:" + fnt.FontFamily.Name + "}");
            sb.Append("span.h1 {font-size:" + (fnt.Size + 13).ToString(CultureInfo.InvariantCulture) + "px; padding:24px 0px 0px 0px; display: block;}");
            sb.Append("span.desc {font-size:" + (fnt.Size + 6).ToString(CultureInfo.InvariantCulture) + "px; padding:0px 0px 12px 0px; display: block;");
            sb.Append("</style></header>");

            sb.Append("<body>");

            // The file name is written as a heading before the table, and the description after
            // it.
            if (!String.IsNullOrEmpty(FileName))
                sb.Append("<p><span class='h1'>" + WebUtility.HtmlEncode(FileName) + "</span></p>");

            sb.Append("<div class='table'><div class='tbody'>");
            foreach (KeyValuePair<string, string> pair in Properties)
            {
                // Entries with a null or empty key, or a null value, are left out.
                if (!String.IsNullOrEmpty(pair.Key) && pair.Value != null)
                {
                    sb.Append("<div class='trow'>");
                    // An empty value marks a section heading: the key uses thcell, with 32px top
                    // padding and larger text, followed by an empty value cell.
                    if (pair.Value == String.Empty)
                        sb.Append("<div class='thcell'>" + WebUtility.HtmlEncode(pair.Key) + "</div>");
                    else
                        sb.Append("<div class='tcell'>" + WebUtility.HtmlEncode(pair.Key) + "</div>");
                    sb.Append("<div class='tcell'>" + WebUtility.HtmlEncode(pair.Value) + "</div>");
                    sb.Append("</div>");
                }
            }
            sb.Append("</div></div>");

            if (!String.IsNullOrEmpty(Description))
                sb.Append("<p><span class='desc'>" + WebUtility.HtmlEncode(Description) + "</span></p>");

            sb.Append("</body></html>");

            return sb.ToString();
        }

        /// <summary>
        /// Writes one paragraph per property, with the bold key on its own line above the value,
        /// using the same filtering and encoding as the horizontal builder.
        /// </summary>
        private string CreateVerticalLayout()
        {
            Font fnt = SystemFonts.DialogFont;

            StringBuilder sb = new StringBuilder();

            sb.Append("<html>");

            sb.Append("<header><style>");
            sb.Append("body {padding: 10px; font-family:" + fnt.FontFamily.Name + "};");
            sb.Append("span.h1 {font-size:" + (fnt.Size + 13).ToString(CultureInfo.InvariantCulture) + "px; font-weight:bold;}");
            sb.Append("span.h2 {font-size:" + (fnt.Size + 6).ToString(CultureInfo.InvariantCulture) + "px; font-weight:bold;}");
            sb.Append("p {font-size:" + (fnt.Size + 8).ToString(CultureInfo.InvariantCulture) + "px;");
            sb.Append("</style></header>");

            sb.Append("<body>");

            if (!String.IsNullOrEmpty(FileName))
                sb.Append("<p><span class='h1'>" + WebUtility.HtmlEncode(FileName) + "</span></p>");

            foreach (KeyValuePair<string, string> pair in Properties)
            {
                if (!String.IsNullOrEmpty(pair.Key) && pair.Value != null)
                    sb.Append("<p><span class='h2'>" + WebUtility.HtmlEncode(pair.Key) + "</span><br/>" + WebUtility.HtmlEncode(pair.Value) + "</p>");
            }

            if (!String.IsNullOrEmpty(Description))
                sb.Append("<p>" + WebUtility.HtmlEncode(Description) + "</p>");

            sb.Append("</body></html>");

            return sb.ToString();
        }

        /// <summary>
        /// Saves only the location, under the same DocumentProperties_Location setting that the
        /// rich-text properties form uses.
        /// </summary>
        private void DocumentPropertiesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.DocumentProperties_Location = Location;
            Settings.Default.Save();
        }
    }
}
