/*
 * Checks that the document properties form builds HTML for both of its layouts with the file name,
 * values and description HTML-encoded and in order, that it drops a pair whose key is empty, and
 * that it reopens where it was closed. The builders are non-public and are called through
 * reflection, so renaming either one makes GetMethod return null and the test fail.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using DmsNetCommon.Forms;
using DmsNetCommon.IconHelper;
using Xunit;

namespace DmsNetCommon.Tests
{
    public class DocumentPropertiesFormTests
    {
        // Mono's WebBrowser keeps no DocumentText, so the HTML is read from the form's own builders.
        private static string Html(DocumentPropertiesForm form, string layout) =>
            (string)typeof(DocumentPropertiesForm).GetMethod(layout, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);

        [Fact]
        public void BuildsEncodedHtmlInOrderAndComesBackAtThePlaceItWasClosedAt()
        {
            var place = new Point(120 + DateTime.Now.Second, 66);
            // "General" has an empty value and is expected as a header cell in the horizontal
            // layout. The pair with an empty key is expected to be left out of both layouts.
            var form = new DocumentPropertiesForm(IconName.DMS)
            {
                FileName = "R&D <draft>.docx",
                Description = "Kept by ann",
                Properties = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("General", ""),
                    new KeyValuePair<string, string>("Owner", "Tom & Jerry"),
                    new KeyValuePair<string, string>("", "left out"),
                    new KeyValuePair<string, string>("Size", "<2 KB"),
                }
            };
            form.Show();
            string horizontal = Html(form, "CreateHorizontalLayout"), vertical = Html(form, "CreateVerticalLayout");
            DocPropertiesFormTests.InOrder(horizontal, "R&amp;D &lt;draft&gt;.docx", "<div class='thcell'>General</div>",
                "<div class='tcell'>Owner</div><div class='tcell'>Tom &amp; Jerry</div>", "Size", "&lt;2 KB", "</div></div><p><span class='desc'>Kept by ann");
            // In the vertical layout each key ends its span and is followed by a line break, then
            // the encoded value.
            DocPropertiesFormTests.InOrder(vertical, "R&amp;D &lt;draft&gt;.docx", "General", "Owner</span><br/>Tom &amp; Jerry", "Size", "&lt;2 KB", "Kept by ann");
            Assert.DoesNotContain("left out", horizontal);
            Assert.DoesNotContain("left out", vertical);
            // Only the place is set and checked here; the size is not.
            form.Location = place;
            form.Close();
            DocPropertiesFormTests.ReloadSettings();

            // The second form is given an empty list rather than none.
            using (var again = new DocumentPropertiesForm(IconName.DMS) { Properties = new List<KeyValuePair<string, string>>() })
            {
                again.Show();
                Assert.Equal(place, again.Location);
            }
        }
    }
}
