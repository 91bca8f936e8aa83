/*
 * Shows a read-only properties dialog built from FileName, Description and the Properties
 * key/value list, which callers fill (and pick a LayoutType for) before the form loads. On Load
 * the saved size and location are restored, then RenderProperties writes everything into the rich
 * text box. It rebuilds the whole content from scratch on load and on every size change of the
 * box: either as an RTF table whose column edges follow the box width (Horizontal), or as appended
 * lines with selection formatting (Vertical). The RenderingInProcess flag prevents a nested
 * render, and closing the form writes its size and location back to the application settings.
 */
using DmsNetCommon.Conversions;
using DmsNetCommon.DisplayScaling;
using DmsNetCommon.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DmsNetCommon.IconHelper;

namespace DmsNetCommon.Forms
{
    public partial class DocPropertiesForm : Form
    {
        /// <summary>
        /// Chooses how RenderProperties lays out the content; the constructor sets Horizontal as
        /// the default.
        /// </summary>
        public enum LayoutTypes
        {
            Vertical,
            Horizontal
        }

        /// <summary>
        /// Rendered in list order on every render, so changes made after Load appear at the next
        /// resize; the constructor creates it empty.
        /// </summary>
        public List<KeyValuePair<string, string>> Properties;

        /// <summary>
        /// Shown as the heading; both layouts skip it when it is null, empty or whitespace.
        /// </summary>
        public string FileName { get; set; }

        public string Description { get; set; }

        public LayoutTypes LayoutType { get; set; }

        /// <summary>
        /// Win32 call used after each render to hide the text cursor in the read-only box.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "HideCaret")]
        private static extern int HideCaret(IntPtr hwnd);

        /// <summary>
        /// Set for the duration of one render and cleared in its finally block.
        /// </summary>
        private bool RenderingInProcess { get; set; }

        /// <summary>
        /// The icon is looked up in the resource manager by the enum member's name, so each
        /// IconName member used here needs an Icon resource with exactly that name.
        /// </summary>
        public DocPropertiesForm(IconName iconName)
        {
            Properties = new List<KeyValuePair<string, string>>();
            LayoutType = LayoutTypes.Horizontal;
            RenderingInProcess = false;

            InitializeComponent();

            this.Text = Resources.DocumentProperties_Title;
            this.buttonClose.Text = Resources.DocumentProperties_BtnClose;

            string strIconName = Enum.GetName(typeof(IconName), iconName);
            Icon = (Icon)Resources.ResourceManager.GetObject(strIconName);
        }

        /// <summary>
        /// Saved bounds are applied only when both the stored location and size are non-empty; a
        /// stored location of (0,0) counts as empty and skips the restore. The first render follows
        /// in either case.
        /// </summary>
        private void DocPropertiesForm_Loaded(object sender, EventArgs e)
        {
            if ((!Settings.Default.DocumentProperties_Location.IsEmpty) &&
                (!Settings.Default.DocumentProperties_Size.IsEmpty))
            {
                ScalingManagement.RestoreFormSizeAndLocation(
                    this, Settings.Default.DocumentProperties_Location, Settings.Default.DocumentProperties_Size);
            }

            RenderProperties();
        }

        /// <summary>
        /// The horizontal table's column edges are computed from the box width, so every resize
        /// rebuilds the content.
        /// </summary>
        private void richTextBox1_SizeChanged(object sender, EventArgs e)
        {
            RenderProperties();
        }

        /// <summary>
        /// Clears the box first, so repeated calls replace the content rather than add to it.
        /// </summary>
        private void RenderProperties()
        {
            // A SizeChanged raised while this method is running would otherwise start a second
            // render of the same box in the middle of this one.
            if (RenderingInProcess)
                return;

            RenderingInProcess = true;

            try
            {
                richTextBox1.Clear();
                // Sets a 20-pixel left and right indent at the insertion point of the cleared box.
                richTextBox1.SelectionIndent = 20;
                richTextBox1.SelectionRightIndent = 20;
                if (LayoutType == LayoutTypes.Horizontal)
                {
                    // \cellx values are right cell edges in twips. Width is divided by 3 in integer
                    // arithmetic first: 600 px gives 200, so keyCellRight = 3000 and tableRight =
                    // 9000; 601 px gives the same.
                    int keyCellRight = (int)(15.0 * (richTextBox1.Width / 3));
                    int tableRight = (int)(45.0 * (richTextBox1.Width / 3));

                    StringBuilder sb = new StringBuilder();

                    sb.Append("{\\rtf1 ");

                    // The dialog font's family becomes font f0 in the RTF font table, and every
                    // cell selects it with \f0.
                    string fontName = SystemFonts.DialogFont.FontFamily.Name;

                    // RTF \fs is in half-points. A 9 pt dialog font gives baseFontSize = 18,
                    // fileNameFontSize = "27" for the file name and rowFontSize = "22" for the other
                    // rows.
                    uint baseFontSize = (uint)(2.0 * SystemFonts.DialogFont.SizeInPoints);
                    string fileNameFontSize = (1.5 * baseFontSize).ToString();
                    string rowFontSize = (baseFontSize + 4).ToString();

                    string fonts = $"{{\\fonttbl{{\\f0\\fnil\\fcharset1 {fontName};}} }}";
                    sb.Append(fonts);

                    // The colour table starts with an empty entry, so \cf0 is the default colour,
                    // index 1 is white (used for every border through \brdrcf1) and index 2 is the
                    // system gray text colour used for keys.
                    string colorWhite = "\\red255\\green255\\blue255";
                    string colorGrayText = $"\\red{SystemColors.GrayText.R}\\green{SystemColors.GrayText.G}\\blue{SystemColors.GrayText.B}";
                    string colors = "{\\colortbl ;" + colorWhite + ";" + colorGrayText + ";}";
                    sb.Append(colors);

                    string cellDefinition, cellContent;
                    // File-name row: a single cell spanning the full table width in
                    // fileNameFontSize, with the name passed through GetRtfEscapedString before it
                    // is embedded.
                    if (!String.IsNullOrWhiteSpace(FileName))
                    {
                        // \trgaph150 is the gap between cells and \trrh900 the minimum row height,
                        // both in twips; the row borders are single white lines.
                        sb.Append("\\trowd\\trgaph150\\trrh900 \\trbrdrl\\brdrs\\brdrw10\\brdrcf1 \\trbrdrt\\brdrs\\brdrw10\\brdrcf1 \\trbrdrr\\brdrs\\brdrw15\\brdrcf1 \\trbrdrb\\brdrs\\brdrw10\\brdrcf1");
                        cellDefinition = $"\\clbrdrl\\brdrw10\\brdrs\\brdrcf1\\clbrdrt\\brdrw15\\brdrs\\brdrcf1\\clbrdrr\\brdrw15\\brdrs\\brdrcf1\\clbrdrb\\brdrw15\\brdrs\\brdrcf1 \\clvertalc \\cellx{tableRight}";
                        sb.Append(cellDefinition);
                        cellContent = $"\\intbl \\f0\\fs{fileNameFontSize} {StringConversions.GetRtfEscapedString(FileName)} \\cell \\row";
                        sb.Append(cellContent);
                    }

                    // Description row: the same single-cell layout at half the minimum height (450
                    // twips), in rowFontSize.
                    if (!String.IsNullOrWhiteSpace(Description)) 
                    {
                        sb.Append("\\trowd\\trgaph150\\trrh450 \\trbrdrl\\brdrs\\brdrw10\\brdrcf1 \\trbrdrt\\brdrs\\brdrw10\\brdrcf1 \\trbrdrr\\brdrs\\brdrw15\\brdrcf1 \\trbrdrb\\brdrs\\brdrw10\\brdrcf1");
                        cellDefinition = $"\\clbrdrl\\brdrw10\\brdrs\\brdrcf1\\clbrdrt\\brdrw15\\brdrs\\brdrcf1\\clbrdrr\\brdrw15\\brdrs\\brdrcf1\\clbrdrb\\brdrw15\\brdrs\\brdrcf1 \\clvertalc \\cellx{tableRight}";
                        sb.Append(cellDefinition);
                        cellContent = $"\\intbl \\f0\\fs{rowFontSize} {StringConversions.GetRtfEscapedString(Description)}\\n \\cell \\row";
                        sb.Append(cellContent);
                    }

                    // An empty single-cell row is always written, so a spacer sits above the
                    // property rows even when FileName and Description are both blank.
                    sb.Append("\\trowd\\trgaph150\\trrh450 \\trbrdrl\\brdrs\\brdrw10\\brdrcf1 \\trbrdrt\\brdrs\\brdrw10\\brdrcf1 \\trbrdrr\\brdrs\\brdrw15\\brdrcf1 \\trbrdrb\\brdrs\\brdrw10\\brdrcf1");
                    cellDefinition = $"\\clbrdrl\\brdrw10\\brdrs\\brdrcf1\\clbrdrt\\brdrw15\\brdrs\\brdrcf1\\clbrdrr\\brdrw15\\brdrs\\brdrcf1\\clbrdrb\\brdrw15\\brdrs\\brdrcf1 \\clvertalc \\cellx{tableRight}";
                    sb.Append(cellDefinition);
                    cellContent = $"\\intbl \\f0\\fs{rowFontSize} \\cell \\row";
                    sb.Append(cellContent);

                    foreach (KeyValuePair<string, string> pair in Properties)
                    {
                        sb.Append("\\trowd\\trgaph150\\trrh450 \\trbrdrl\\brdrs\\brdrw10\\brdrcf1 \\trbrdrt\\brdrs\\brdrw10\\brdrcf1 \\trbrdrr\\brdrs\\brdrw15\\brdrcf1 \\trbrdrb\\brdrs\\brdrw10\\brdrcf1");
                        cellDefinition = $"\\clbrdrl\\brdrw10\\brdrs\\brdrcf1\\clbrdrt\\brdrw15\\brdrs\\brdrcf1\\clbrdrr\\brdrw15\\brdrs\\brdrcf1\\clbrdrb\\brdrw15\\brdrs\\brdrcf1\\cellx{keyCellRight}";
                        sb.Append(cellDefinition);
                        string valueCellDefinition = $"\\clbrdrl\\brdrw10\\brdrs\\brdrcf1\\clbrdrt\\brdrw15\\brdrs\\brdrcf1\\clbrdrr\\brdrw15\\brdrs\\brdrcf1\\clbrdrb\\brdrw15\\brdrs\\brdrcf1\\cellx{tableRight}";
                        sb.Append(valueCellDefinition);
                        // Two cells per property: the key in gray up to keyCellRight, the value in the
                        // default colour from keyCellRight to tableRight.
                        cellContent = $"\\intbl \\f0\\fs{rowFontSize}\\cf2 {StringConversions.GetRtfEscapedString(pair.Key)} \\cell \\f0\\fs{rowFontSize}\\cf0 {StringConversions.GetRtfEscapedString(pair.Value)} \\cell \\row";
                        sb.Append(cellContent);
                    }

                    // \pard resets the paragraph formatting after the last table row, before the
                    // RTF group closes.
                    sb.Append("\\pard");
                    sb.Append("}");

                    // Each text piece was already escaped on its own; the whole document then goes
                    // through GetRtfUnicodeEscapedString, and the Rtf setter replaces the box
                    // content in one step.
                    string rtf = StringConversions.GetRtfUnicodeEscapedString(sb.ToString());
                    richTextBox1.Rtf = rtf;
                }
                else if (LayoutType == LayoutTypes.Vertical)
                {
                    // With a 9 pt dialog font, the file name is drawn at 13 pt, and descriptions,
                    // keys and values at 11 pt.
                    Font fileNameFont = new Font(SystemFonts.DialogFont.Name, SystemFonts.DialogFont.SizeInPoints + 4);
                    Font textFont = new Font(SystemFonts.DialogFont.Name, SystemFonts.DialogFont.SizeInPoints + 2);
                    Font keyFont = new Font(SystemFonts.DialogFont.Name, SystemFonts.DialogFont.SizeInPoints + 2);

                    // Blank lines set the file name apart; SelectionFont is set before
                    // SelectedText so the inserted text takes that font.
                    if (!String.IsNullOrWhiteSpace(FileName))
                    {
                        richTextBox1.AppendText("\n\n");
                        richTextBox1.SelectionFont = fileNameFont;
                        richTextBox1.SelectedText = FileName;
                        richTextBox1.AppendText("\n\n");
                    }

                    if (!String.IsNullOrWhiteSpace(Description))
                    {
                        richTextBox1.SelectionFont = textFont;
                        richTextBox1.SelectedText = Description;
                        richTextBox1.AppendText("\n\n");
                    }

                    // Each property becomes a gray key line, then a value line, then an empty
                    // line.
                    foreach (KeyValuePair<string, string> pair in Properties)
                    {
                        string keyLine = pair.Key + "\n";
                        string valueLine = pair.Value + "\n";

                        richTextBox1.SelectionFont = keyFont;
                        richTextBox1.SelectionColor = SystemColors.GrayText;
                        richTextBox1.SelectedText = keyLine;

                        richTextBox1.SelectionFont = textFont;
                        // The colour is reset for the value, otherwise the gray set for the key
                        // would carry over to it.
                        richTextBox1.SelectionColor = richTextBox1.ForeColor;
                        richTextBox1.SelectedText = valueLine;
                        richTextBox1.AppendText("\n");
                    }
                }

                // Runs after either layout: hides the caret, makes the box read-only and repaints
                // it at once.
                HideCaret(richTextBox1.Handle);
                richTextBox1.ReadOnly = true;
                richTextBox1.Update();
            }
            finally
            {
                RenderingInProcess = false;
            }
        }

        /// <summary>
        /// Stores the size and location that ScalingManagement computes and saves the settings, so
        /// the next Load can restore them.
        /// </summary>
        private void DocPropertiesForm_Closing(object sender, FormClosingEventArgs e)
        {
            ScalingManagement.GetSizeAndLocationToStore(this, out Point location, out Size size);
            Settings.Default.DocumentProperties_Location = location;
            Settings.Default.DocumentProperties_Size = size;
            Settings.Default.Save();
        }

        /// <summary>
        /// Moves focus to the close button whenever the text box receives it, so focus never stays
        /// in the read-only box.
        /// </summary>
        private void richTextBox1_Enter(object sender, EventArgs e)
        {
            buttonClose.Focus();
        }
    }
}
