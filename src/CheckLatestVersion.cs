/*
 * Checks a web host for a newer program version and, if the user agrees, downloads and runs its
 * installer. Each constructor starts downloading a version file into a temporary file. The single
 * WebClient raises client_DownloadFileCompleted, which uses downloadingVersion and
 * downloadingInstaller to pass the result to downloadedVersion or downloadedInstaller.
 * downloadedVersion may start the second download on the same client, and that one comes back
 * through the same handler. The container constructor runs a silent check, while the other
 * constructor reports outcomes only when userForced is set.
 */
namespace DucoUI
{
    using Duco;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class CheckLatestVersion : Component
    {
        private System.ComponentModel.Container components;
        private WebClient client;
        private Form owner;
        private DatabaseManager database;
        private string downloadedFilePath;
        private string versionTemporaryfile;
        /// <summary>
        /// True from the start of a check built by the container constructor, and while
        /// DownloadNewVersionUI is open. ShowingUpgradeDialog exposes it.
        /// </summary>
        private bool showingUpgradeDialog;
        /// <summary>
        /// One client serves both downloads, so these flags tell which download a completion
        /// belongs to. This code sets at most one of them at a time.
        /// </summary>
        private bool downloadingVersion;
        private bool downloadingInstaller;
        /// <summary>
        /// Set only by the second constructor. When it is false, failures and up-to-date results
        /// pass silently and an ignored upgrade stays ignored.
        /// </summary>
        private bool userForced;

        public CheckLatestVersion(System.ComponentModel.IContainer container, Form newOwner, DatabaseManager theDatabase)
        {
            this.owner = newOwner;
            this.database = theDatabase;
            this.showingUpgradeDialog = true;
            bool constructed = false;
            try
            {
                this.downloadingInstaller = false;
                this.downloadingVersion = true;
                // Adding the component to the container lets the container dispose it, which
                // cancels any pending download.
                container.Add(this);
                this.InitializeComponent();
                string hostNameAndPath = this.UpdatesHostNameAndPath();
                string path = "latestversion.txt";
                Uri address = new Uri("http://" + hostNameAndPath + "/" + path);
                // GetTempFileName creates an empty file, which the download overwrites and
                // downloadedVersion later deletes.
                string tempFileName = Path.GetTempFileName();
                this.versionTemporaryfile = tempFileName;
                this.client.DownloadFileAsync(address, tempFileName);
                GC.KeepAlive(this);
                constructed = true;
            }
            finally
            {
                // If any step throws before constructed is set, the base component is disposed and
                // the exception still propagates.
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        public CheckLatestVersion(Form newOwner, DatabaseManager theDatabase, bool userForced)
        {
            this.owner = newOwner;
            this.database = theDatabase;
            // It starts false here, so a caller polling ShowingUpgradeDialog sees true only while
            // the download dialog is open.
            this.showingUpgradeDialog = false;
            this.userForced = userForced;
            bool constructed = false;
            try
            {
                this.InitializeComponent();
                this.downloadingInstaller = false;
                this.downloadingVersion = true;
                string hostNameAndPath = this.UpdatesHostNameAndPath();
                string path = "latestversion.txt";
                Uri address = new Uri("http://" + hostNameAndPath + "/" + path);
                string tempFileName = Path.GetTempFileName();
                this.versionTemporaryfile = tempFileName;
                this.client.DownloadFileAsync(address, tempFileName);
                GC.KeepAlive(this);
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ShowingUpgradeDialog()
        {
            return this.showingUpgradeDialog;
        }

        /// <summary>The host and path of the version file and the installer, from the program's configuration.</summary>
        private unsafe string UpdatesHostNameAndPath()
        {
            return this.database.Config()->Data.Get("UpdatesHostNameAndPath", "www.duco-updates.example");
        }

        /// <summary>
        /// Reads the version file (the latest version, then the installer's file name beside it)
        /// and, where that version is newer and not ignored, offers to download it. A check the
        /// user asked for also says when there is nothing newer or no version could be read.
        /// </summary>
        protected unsafe void downloadedVersion(AsyncCompletedEventArgs e)
        {
            // A cancelled, failed or missing download becomes an empty array, which falls into the
            // could-not-find branch below.
            string[] lines = !e.Cancelled && e.Error == null && File.Exists(this.versionTemporaryfile) ? File.ReadAllLines(this.versionTemporaryfile) : new string[0];
            // The temporary version file is deleted whatever the outcome.
            File.Delete(this.versionTemporaryfile);
            this.showingUpgradeDialog = false;
            DucoVersionNumber latest;
            // The file needs at least two lines, for example a version on the first line and
            // "builds/setup.exe" on the second.
            if (lines.Length < 2 || !DucoVersionNumber.TryParse(lines[0], out latest))
            {
                if (this.userForced)
                    MessageBox.Show(this.owner, "Could not find the latest version of Duco" + (e.Error != null ? ": " + e.Error.Message : "."), "Check for a new version", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A check the user asked for skips the ignore setting, so an ignored upgrade is still
            // offered on request.
            if (!latest.NewerThan(DucoVersionNumber.Current()) || (!this.userForced && IgnoreVersionUpgrade.Ignored(this.database.Config())))
            {
                if (this.userForced)
                    MessageBox.Show(this.owner, "This is the latest version of Duco.", "Check for a new version", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            this.showingUpgradeDialog = true;
            // GetFileName keeps only the last part of the path. So "builds/setup.exe" is saved as
            // setup.exe in the temporary folder, while the download below still requests the host
            // followed by "/builds/setup.exe".
            this.downloadedFilePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(lines[1].Trim()));
            // latest is a local passed by address. The dialog is modal, so it reads latest only
            // while this method is still running.
            if (DownloadNewVersionUI.Show(this.owner, this.client, &latest, this.downloadedFilePath, this.database.Config()))
            {
                // The flag is set before the download starts, so its completion is routed to
                // downloadedInstaller.
                this.downloadingInstaller = true;
                this.client.DownloadFileAsync(new Uri("http://" + this.UpdatesHostNameAndPath() + "/" + lines[1].Trim()), this.downloadedFilePath);
            }
            this.showingUpgradeDialog = false;
        }

        protected unsafe void downloadedInstaller(AsyncCompletedEventArgs e)
        {
            // Any exception raised here, such as a failed delete, is caught and ignored.
            try
            {
                if ((!e.Cancelled && (e.Error == null)) && (!string.IsNullOrEmpty(this.downloadedFilePath) && File.Exists(this.downloadedFilePath)))
                {
                    // If the owner form is hidden or can't take focus, nothing is asked and the
                    // downloaded file is left in place.
                    if (this.owner.Visible && this.owner.CanFocus)
                    {
                        if (MessageBox.Show(this.owner, "Would you like to install the downloaded version of Duco now?", "Install the new version of Duco now?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                        {
                            File.Delete(this.downloadedFilePath);
                        }
                        else
                        {
                            Process.Start(this.downloadedFilePath);
                        }
                    }
                }
                else
                {
                    // A cancelled download is deleted silently. Only an actual error is reported,
                    // together with the host to download the file from by hand.
                    if (e.Error != null)
                    {
                        string message = e.Error.Message;
                        string pleaseVisit = ".\nPlease visit the website:";
                        string hostNameAndPath = this.UpdatesHostNameAndPath();
                        string downloadManually = ", to download file manually";
                        string caption = "Error downloading update!";
                        string messageText = "Could not download the update.\n" + message + pleaseVisit + " http://" + hostNameAndPath + downloadManually;
                        MessageBox.Show(this.owner, messageText, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    File.Delete(this.downloadedFilePath);
                }
            }
            catch (Exception)
            {
            }
            GC.KeepAlive(this);
        }

        protected unsafe void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // Each flag is cleared before its handler runs, so an installer download started
                // inside downloadedVersion is seen with only downloadingInstaller set.
                if (this.downloadingVersion)
                {
                    this.downloadingVersion = false;
                    this.downloadedVersion(e);
                }
                else if (this.downloadingInstaller)
                {
                    this.downloadingInstaller = false;
                    this.downloadedInstaller(e);
                }
            }
            catch (Exception exception)
            {
                this.showingUpgradeDialog = false;
                MessageBox.Show(this.owner, "Would you like to install the downloaded version of Duco now?", exception.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            GC.KeepAlive(this);
        }

        protected override unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (this.client != null)
                    {
                        // Cancelling makes a pending download complete as cancelled, so the
                        // handlers take their unsuccessful branches.
                        this.client.CancelAsync();
                    }
                    IContainer components = this.components;
                    if (components != null)
                    {
                        components.Dispose();
                    }
                    GC.KeepAlive(this);
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Creates the one WebClient used for both downloads and routes its completions to
        /// client_DownloadFileCompleted.
        /// </summary>
        private void InitializeComponent()
        {
            this.client = new WebClient();
            this.client.BaseAddress = "";
            this.client.CachePolicy = null;
            this.client.Credentials = null;
            this.client.UseDefaultCredentials = false;
            this.client.DownloadFileCompleted += new AsyncCompletedEventHandler(this.client_DownloadFileCompleted);
            GC.KeepAlive(this);
        }
    }
}
