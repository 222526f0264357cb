/*
 * Checks a remote XML version file for a newer release and hands any newer installer to the update
 * progress form. The version file's location and the XPaths to the version and installer come from
 * the Deployment/UpdateCheck config section, and a registry value can replace the location.
 * CheckForUpdates runs on the caller's thread; CheckForUpdatesInBackgroundThread runs it on a new
 * thread in silent mode, where the up-to-date and failure messages are suppressed.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Net;
using System.Configuration;
using System.Xml;
using System.Threading;
using Microsoft.Win32;
using Unity.TimeboxerApp.GUI;

namespace Unity.TimeboxerApp.Updates
{
    class UpdateManager
    {
        MDIMain _mdiMain;
        FormUpdateProgress _updateForm;
        bool _silentMode;

        #region Constructors

        internal UpdateManager(MDIMain mdiMain)
        {
            _mdiMain = mdiMain;
            // The progress form is created, shown and hidden at once, which creates its window
            // handle on the constructing thread without leaving it on screen.
            _updateForm = new FormUpdateProgress(mdiMain);
            _updateForm.Show();
            _updateForm.Hide();
            _silentMode = false;
        }

        #endregion

        #region Methods

        internal void CheckForUpdatesInBackgroundThread()
        {
            // Silent mode is set here and never cleared, so later calls on this instance stay
            // silent too.
            _silentMode = true;
            ThreadStart ts = new ThreadStart(CheckForUpdates);
            Thread t = new Thread(ts);
            t.Start();
        }

        internal void CheckForUpdates()
        {
            try
            {
                // Get the update check config section
                NameValueCollection factory = (NameValueCollection)ConfigurationManager.GetSection("Deployment/UpdateCheck");

                // Get the version check URI
                string versionCheckUri = factory["VersionFile"];

                // Check for a local override to the version check URI
                RegistryKey appRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Unity Information Systems\\Timebox Manager");
                // The override only applies when both the key and the VersionCheckOverride value
                // exist; otherwise the configured URI is used.
                if (appRegKey != null)
                {
                    if (appRegKey.GetValue("VersionCheckOverride") != null)
                    {
                        versionCheckUri = appRegKey.GetValue("VersionCheckOverride").ToString();
                    }
                }
                
                // Fetch the attributes from the XML version file
                WebRequest request = WebRequest.Create(versionCheckUri);
                WebResponse response = request.GetResponse();
                System.IO.Stream stream = response.GetResponseStream();
                XmlDocument document = new XmlDocument();
                // With no resolver, loading does not fetch external resources referenced by the
                // document.
                document.XmlResolver = null;
                document.Load(stream);

                // Get the remote version
                string versionXPath = factory["VersionXPath"];
                Version remoteVersion = new Version(document.SelectSingleNode(versionXPath).InnerText);

                // Get the URI of the installer update
                string installerXPath = factory["InstallerXPath"];
                string installerUri = document.SelectSingleNode(installerXPath).InnerText;

                // Compare them to the current application version
                Version currentVersion = new Version(Application.ProductVersion);
                if (currentVersion.CompareTo(remoteVersion) < 0)
                {
                    // Show the update progress form
                    _updateForm.InvokeRunUpdateProcess(installerUri, remoteVersion);
                }
                else
                {
                    // Inform the user they are up to date
                    if (!_silentMode)
                    {
                        MessageBox.Show(
                            null,
                            MessageLoader.GetMsgBoxText(this, "NoUpdatesAvailable"),
                            MessageLoader.GetMsgBoxTitle(this, "NoUpdatesAvailable"));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure along the way, including a missing XPath node, an unreadable version
                // string or a network error, lands here.
                if (!_silentMode)
                {
                    // If the update check fails, display an error
                    MessageBox.Show(
                            null,
                            String.Format(MessageLoader.GetMsgBoxText(this, "UpdateCheckFailed"), ex.Message),
                            MessageLoader.GetMsgBoxTitle(this, "UpdateCheckFailed"));
                }
            }
        }

        #endregion
    }
}
