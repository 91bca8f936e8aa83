/*
 * Checks that the authorization form reopens at the place it had when closed. The settings are
 * reloaded between the two forms, so the place must come from what Close stored.
 */
using System;
using System.Drawing;
using DmsNetCommon.Forms;
using DmsNetCommon.IconHelper;
using Xunit;

namespace DmsNetCommon.Tests
{
    public class GetUserAuthorizationFormTests
    {
        [Fact]
        public void ComesBackAtThePlaceItWasClosedAt()
        {
            // The same local authorize address is passed to both forms.
            const string address = "https://localhost/authorize?client_id=dms&redirect_uri=https%3A%2F%2Flocalhost%2Fdone";
            var place = new Point(140 + DateTime.Now.Second, 88);
            var form = new GetUserAuthorizationForm(IconName.DMS, address);
            form.Show();
            form.Location = place;
            form.Close();
            DocPropertiesFormTests.ReloadSettings();

            using (var again = new GetUserAuthorizationForm(IconName.DMS, address))
            {
                again.Show();
                Assert.Equal(place, again.Location);
            }
        }
    }
}
