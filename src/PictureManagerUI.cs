/*
 * Shows a picture list that fills the window and is built with the database and with this form as
 * its open-object callback. A close request from the list closes the form. When the list opens a
 * performance, the performance window is placed under the same MDI parent as this form. The list
 * is refreshed with all three flags true when the form loads, and with all three false on every
 * resize.
 */
using System;
using System.Windows.Forms;

namespace DucoUI {
    public partial class PictureManagerUI : Form, IOpenObjectCallback {
        private System.ComponentModel.Container components;
        private DatabaseManager database;
        private PictureListControl pictureList;

        /// <summary>
        /// The success flag is set only after the last step. If any earlier step throws, the
        /// finally block disposes the partly built form before the exception leaves the
        /// constructor.
        /// </summary>
        public PictureManagerUI(DatabaseManager theDatabase) {
            this.database = theDatabase;
            bool succeeded = false;
            try {
                InitializeComponent();
                pictureList = new PictureListControl(database, this);
                this.Controls.Add(pictureList);
                pictureList.Dock = DockStyle.Fill;
                pictureList.Location = new System.Drawing.Point(0, 0);
                pictureList.Margin = new Padding(0);
                pictureList.Name = "pictureList";
                pictureList.Size = new System.Drawing.Size(363, 217);
                pictureList.TabIndex = 0;
                // The list has no close button of its own, so its close request goes through
                // closeBtn_Click.
                pictureList.closeHandler += new EventHandler(closeBtn_Click);
                GC.KeepAlive(this);
                succeeded = true;
            } finally {
                if (!succeeded) {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// base.Dispose runs in a finally block, so the form is still torn down even if disposing
        /// the components throws.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    components?.Dispose();
                    GC.KeepAlive(this);
                } finally {
                    base.Dispose(true);
                }
            } else {
                base.Dispose(false);
            }
        }

        /// <summary>Opens a performance the picture list found, beside this window.</summary>
        public unsafe void OpenObject(Duco.TObjectType type, Duco.ObjectId* id) {
            // Only performances are opened. Any other object type the list passes in is ignored.
            if (type == Duco.TObjectType.kPeal) {
                PealUI.ShowPeal(database, MdiParent, id);
            }
        }

        private void closeBtn_Click(object sender, EventArgs e) {
            Close();
        }

        private void PictureManagerUI_Load(object sender, EventArgs e) {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            // Load asks for the full refresh with all flags true, while resizes ask only for the
            // lighter one with all flags false.
            pictureList.RefreshList(true, true, true);
            GC.KeepAlive(this);
        }

        private void PictureManagerUI_FormClosing(object sender, FormClosingEventArgs e) {

        }

        private void PictureManagerUI_Resize(object sender, EventArgs e) {
            // Mono scales the form, which resizes it, before the list is made.
            pictureList?.RefreshList(false, false, false);
            GC.KeepAlive(this);
        }
        private void InitializeComponent() {
            SuspendLayout();
            System.Drawing.SizeF sizeF  = (AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f));
            AutoScaleMode = AutoScaleMode.Font;
            System.Drawing.Size size = (ClientSize = new System.Drawing.Size(930, 479));
            Name = "PictureManagerUI";
            Text = "Picture manager";
            FormClosing += new FormClosingEventHandler(PictureManagerUI_FormClosing);
            Load += new EventHandler(PictureManagerUI_Load);
            Resize += new EventHandler(PictureManagerUI_Resize);
            ResumeLayout(false);
        }
    }
}
