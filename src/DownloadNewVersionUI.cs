/*
 * Asks, as a modal dialog, whether to download a given newer version. Show builds the form and
 * returns true only when Yes is chosen. No and Escape give Cancel. Ignore records through
 * IgnoreVersionUpgrade that upgrades are ignored, then closes the form. The version and the
 * configuration are held as pointers and read during Load and Ignore, so they must stay valid
 * while the dialog is shown.
 */
namespace DucoUI
{
    using Duco;
    using System;
    using System.ComponentModel;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class DownloadNewVersionUI : Form
    {
        private WebClient downloadClient;
        private Button yesButton;
        private Button noButton;
        private Label newDownloadLabel;
        private System.ComponentModel.IContainer components;
        private unsafe DucoConfiguration* config;
        private unsafe DucoVersionNumber* newVersionNumber;
        private string downloadFilepath;

        /// <summary>
        /// Private, so the form is built only through Show.
        /// </summary>
        private unsafe DownloadNewVersionUI(WebClient client, DucoVersionNumber* newVersionNumber, string downloadFilename, DucoConfiguration* theConfig)
        {
            this.downloadClient = client;
            this.config = theConfig;
            this.newVersionNumber = newVersionNumber;
            this.downloadFilepath = downloadFilename;
            bool constructed = false;
            try
            {
                this.InitializeComponent();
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
        public static unsafe bool Show(IWin32Window owner, WebClient client, DucoVersionNumber* newVersionNumber, string downloadFilename, DucoConfiguration* config)
        {
            // Only yesButton_Click sets Yes. Close from Ignore ends the modal dialog with Cancel,
            // so Show returns false in that case too.
            return (new DownloadNewVersionUI(client, newVersionNumber, downloadFilename, config).ShowDialog(owner) == DialogResult.Yes);
        }

        protected override unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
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

        private void yesButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.Yes;
        }

        private unsafe void DownloadNewVersionUI_Load(object sender, EventArgs e)
        {
            this.Icon = SystemDefaultIcon.DefaultSystemIcon();
            // Replaces the designer's generic text with the actual version number.
            this.newDownloadLabel.Text = "Version " + this.newVersionNumber->ToString() + " of Duco is available, do you wish to download it now?";
        }

        /// <summary>
        /// Closing is handled by the button's DialogResult of Cancel, set in InitializeComponent.
        /// </summary>
        private void noButton_Click(object sender, EventArgs e)
        {
        }

        private unsafe void ignoreButton_Click(object sender, EventArgs e)
        {
            IgnoreVersionUpgrade.Ignore(this.config);
            this.Close();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.yesButton = new Button();
            this.noButton = new Button();
            this.newDownloadLabel = new Label();
            TableLayoutPanel panel = new TableLayoutPanel();
            Button button = new Button();
            ToolTip toolTip1 = new ToolTip(this.components);
            panel.SuspendLayout();
            this.SuspendLayout();
            panel.ColumnCount = 3;
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            panel.ColumnStyles.Add(new ColumnStyle());
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            panel.Controls.Add(this.newDownloadLabel, 0, 0);
            panel.Controls.Add(this.yesButton, 0, 1);
            panel.Controls.Add(this.noButton, 1, 1);
            panel.Controls.Add(button, 2, 1);
            panel.Dock = DockStyle.Fill;
            panel.Location = new System.Drawing.Point(0, 0);
            panel.Name = "tableLayoutPanel1";
            panel.RowCount = 2;
            panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            panel.RowStyles.Add(new RowStyle());
            panel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            panel.Size = new System.Drawing.Size(0x184, 0x60);
            panel.TabIndex = 0;
            this.yesButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.yesButton.Location = new System.Drawing.Point(0x4b, 70);
            this.yesButton.Name = "yesButton";
            this.yesButton.Size = new System.Drawing.Size(0x4b, 0x17);
            this.yesButton.TabIndex = 0;
            this.yesButton.Text = "Yes";
            toolTip1.SetToolTip(this.yesButton, "Start downloading the new version of Duco now.");
            this.yesButton.UseVisualStyleBackColor = true;
            this.yesButton.Click += new EventHandler(this.yesButton_Click);
            this.noButton.DialogResult = DialogResult.Cancel;
            this.noButton.Location = new System.Drawing.Point(0x9c, 70);
            this.noButton.Name = "noButton";
            this.noButton.Size = new System.Drawing.Size(0x4b, 0x17);
            this.noButton.TabIndex = 1;
            this.noButton.Text = "No";
            toolTip1.SetToolTip(this.noButton, "Don't download this version now");
            this.noButton.UseVisualStyleBackColor = true;
            this.noButton.Click += new EventHandler(this.noButton_Click);
            button.Location = new System.Drawing.Point(0xed, 70);
            button.Name = "ignoreButton";
            button.Size = new System.Drawing.Size(0x4b, 0x17);
            button.TabIndex = 2;
            button.Text = "Ignore";
            toolTip1.SetToolTip(button, "Ignore this and all future updates.");
            button.UseVisualStyleBackColor = true;
            button.Click += new EventHandler(this.ignoreButton_Click);
            panel.SetColumnSpan(this.newDownloadLabel, 3);
            this.newDownloadLabel.Dock = DockStyle.Fill;
            this.newDownloadLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.newDownloadLabel.Location = new System.Drawing.Point(3, 3);
            this.newDownloadLabel.Margin = new Padding(3);
            this.newDownloadLabel.Name = "newDownloadLabel";
            this.newDownloadLabel.Size = new System.Drawing.Size(382, 0x3d);
            this.newDownloadLabel.TabIndex = 1;
            this.newDownloadLabel.Text = "A new version of Duco is available, do you wish to download it now?";
            this.newDownloadLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            base.AcceptButton = this.yesButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.noButton;
            this.ClientSize = new System.Drawing.Size(0x184, 0x60);
            base.ControlBox = false;
            base.Controls.Add(panel);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            this.Name = "DownloadNewVersionUI";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Download new version of Duco?";
            base.Load += new EventHandler(this.DownloadNewVersionUI_Load);
            panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
