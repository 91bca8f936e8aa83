/*
 * Runs an OAuth 2 authorization page in an embedded browser and captures its result. The
 * constructor parses the authorization URI and takes the redirect target from its redirect_uri
 * query parameter. Load navigates to the authorization URI, and each navigation is checked against
 * the redirect host. Reaching that host sets DialogResult: OK with AuthCode filled when the query
 * has a code parameter, and Cancel otherwise; ResponseQuery keeps the raw query either way.
 */
using DmsNetCommon.DisplayScaling;
using DmsNetCommon.Properties;
using System;
using System.Collections.Specialized;
using System.Web;
using System.Windows.Forms;

namespace DmsNetCommon.Forms
{
    public sealed partial class GetUserAuthorizationForm : Form
    {
        private Uri oauth2URI { get; set; }
        private Uri redirectURI { get; set; }

        public string AuthCode { get; private set; }
        public string ResponseQuery { get; private set; }

        public GetUserAuthorizationForm(DmsNetCommon.IconHelper.IconName iconName, string oauth2_uri)
        {
            InitializeComponent();

            string strIconName = Enum.GetName(typeof(DmsNetCommon.IconHelper.IconName), iconName);
            Icon = (System.Drawing.Icon)Resources.ResourceManager.GetObject(strIconName);

            // Throws if oauth2_uri is not a valid absolute URI. Without a redirect_uri parameter,
            // redirectURI stays null and no navigation ever sets DialogResult.
            oauth2URI = new Uri(oauth2_uri);
            NameValueCollection nameValue = HttpUtility.ParseQueryString(oauth2URI.Query);
            if (nameValue.Count > 0 && nameValue["redirect_uri"] != null)
            {
                redirectURI = new Uri(nameValue["redirect_uri"]);
            }

            AuthCode = string.Empty;
            ResponseQuery = string.Empty;
        }

        private void GetUserAuthorizationForm_Load(object sender, EventArgs e)
        {
            if (!Settings.Default.GetUserAuthorizationForm_Location.IsEmpty)
            {
                this.Location = Settings.Default.GetUserAuthorizationForm_Location;
            }

            webBrowser1.ScriptErrorsSuppressed = false;
            webBrowser1.Navigate(oauth2URI);
        }

        private void WebBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            this.Text = webBrowser1.DocumentTitle;

            // Only the host is compared, so any page on the redirect host ends the flow, whatever
            // its path.
            if (webBrowser1.Url != null && redirectURI != null && webBrowser1.Url.Host.Equals(redirectURI.Host))
            {
                ResponseQuery = webBrowser1.Url.Query;

                NameValueCollection nameValue = HttpUtility.ParseQueryString(webBrowser1.Url.Query);
                if (nameValue != null && nameValue.Count > 0 && nameValue["code"] != null)
                {
                    AuthCode = nameValue["code"];
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                }
            }
        }

        /// <summary>
        /// After every document load, hooks the page's script error event, which Window_Error marks
        /// handled, and runs script that hides the body's scrollbars.
        /// </summary>
        private void WebBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            ((WebBrowser)sender).Document.Window.Error += new HtmlElementErrorEventHandler(Window_Error);
            string strScriptDisableScrollbar = "document.body.style.overflow ='hidden'";
            ((WebBrowser)sender).Document.InvokeScript("execScript", new object[] { strScriptDisableScrollbar, "JavaScript" });
        }

        private void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            e.Handled = true;
        }

        private void GetUserAuthorizationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.GetUserAuthorizationForm_Location = Location;
            Settings.Default.Save();
        }
    }
}
