/*
 * Checks that the properties form lists the file name and each property pair in the order given,
 * and that a closed form's place and size come back on the next form. The two helpers here are
 * shared with the other form tests. ReloadSettings must run after Close and before the second form
 * is built, so that the second form reads the stored values and not the ones held in memory.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using DmsNetCommon.Forms;
using DmsNetCommon.IconHelper;
using Xunit;

namespace DmsNetCommon.Tests
{
    public class DocPropertiesFormTests
    {
        // Reads the stored settings anew, as the next process would, so that a place that was
        // never saved can't pass from memory.
        internal static void ReloadSettings() =>
            ((ApplicationSettingsBase)typeof(DocPropertiesForm).Assembly.GetType("DmsNetCommon.Properties.Settings").GetProperty("Default").GetValue(null)).Reload();

        /// <summary>
        /// Each part is searched from the index where the previous one was found, so the parts must
        /// appear in the given order. The search starts at the previous match's start, not its end,
        /// so InOrder("ab", "a", "a") passes and a repeated part can match the same text twice.
        /// </summary>
        internal static void InOrder(string text, params string[] parts)
        {
            int at = 0;
            foreach (string part in parts)
            {
                at = text.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(at >= 0, part + " missing or out of order in: " + text);
            }
        }

        [Fact]
        public void ShowsEachPropertyInOrder()
        {

            // The text box is found by its control name through the helper in
            // ContentPickerFormTests.
            using (var form = new DocPropertiesForm(IconName.DMS) { FileName = "plan.docx", LayoutType = DocPropertiesForm.LayoutTypes.Vertical })
            {
                // Properties are added before Show, so they are already in the list when the form
                // is shown.
                form.Properties.Add(new KeyValuePair<string, string>("Modified by", "ann"));
                form.Properties.Add(new KeyValuePair<string, string>("Size", "2 KB"));
                form.Show();
                InOrder(ContentPickerFormTests.Get<RichTextBox>(form, "richTextBox1").Text, "plan.docx", "Modified by", "ann", "Size", "2 KB");
            }
        }

        [Fact]
        public void ComesBackAtThePlaceAndSizeItWasClosedAt()
        {
            // A place of its own on each run, so that a place stored by an earlier run can't pass.
            var place = new Point(100 + DateTime.Now.Second, 77);
            // Not in a using block, because Close on the shown form is what stores the place and
            // ends the form.
            var form = new DocPropertiesForm(IconName.DMS) { LayoutType = DocPropertiesForm.LayoutTypes.Vertical };
            form.Show();
            // Location and Size are set after Show, so they override whatever place the form
            // restored when it opened.
            form.Location = place;
            form.Size = new Size(510, 430);
            form.Close();
            ReloadSettings();

            using (var again = new DocPropertiesForm(IconName.DMS) { LayoutType = DocPropertiesForm.LayoutTypes.Vertical })
            {
                again.Show();
                // Both the place and the size must come back exactly, with no rounding.
                Assert.Equal(place, again.Location);
                Assert.Equal(new Size(510, 430), again.Size);
            }
        }
    }
}
