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

        private static void InOrder(string html, params string[] parts)
        {
            int at = 0;
            foreach (string part in parts)
            {
                at = html.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(at >= 0, part + " missing or out of order in: " + html);
            }
            Assert.DoesNotContain("left out", html);
        }

        [Fact]
        public void BuildsEncodedHtmlInOrderAndComesBackAtThePlaceItWasClosedAt()
        {
            var place = new Point(120 + DateTime.Now.Second, 66);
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
            InOrder(Html(form, "CreateHorizontalLayout"), "R&amp;D &lt;draft&gt;.docx", "<div class='thcell'>General</div>",
                "<div class='tcell'>Owner</div><div class='tcell'>Tom &amp; Jerry</div>", "Size", "&lt;2 KB", "</div></div><p><span class='desc'>Kept by ann");
            InOrder(Html(form, "CreateVerticalLayout"), "R&amp;D &lt;draft&gt;.docx", "General", "Owner</span><br/>Tom &amp; Jerry", "Size", "&lt;2 KB", "Kept by ann");
            form.Location = place;
            form.Close();
            DocPropertiesFormTests.ReloadSettings();

            using (var again = new DocumentPropertiesForm(IconName.DMS) { Properties = new List<KeyValuePair<string, string>>() })
            {
                again.Show();
                Assert.Equal(place, again.Location);
            }
        }
    }
}
