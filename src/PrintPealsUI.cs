using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    public unsafe partial class PrintPealsUI : Form
    {
        private DatabaseManager database;
        private ObjectId* fromId;
        private ObjectId* toId;
        private bool printSummary;

        public PrintPealsUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            printSummary = false;
            InitializeComponent();
            fromId = CreateId();
            toId = CreateId();
        }

        private static ObjectId* CreateId()
        {
            // Unmanaged memory, so the GC neither moves nor frees it; ReleaseIds must free both
            // blocks. The id starts at uint.MaxValue until a peal is chosen.
            ObjectId* id = (ObjectId*)Marshal.AllocHGlobal(sizeof(ObjectId));
            *id = new ObjectId(uint.MaxValue);
            return id;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Runs whether disposing is true or false, so the unmanaged ids are freed even on
                // the finalizer path.
                ReleaseIds();
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private void ReleaseIds()
        {
            // Each pointer is nulled after freeing, so a second Dispose call skips it rather than
            // freeing it twice.
            if (fromId != null)
            {
                Marshal.FreeHGlobal((IntPtr)fromId);
                fromId = null;
            }
            if (toId != null)
            {
                Marshal.FreeHGlobal((IntPtr)toId);
                toId = null;
            }
        }

        protected void closeBtn_Click(Object sender, EventArgs e)
        {
            Close();
        }

        protected void allCheckBox_CheckedChanged(Object sender, EventArgs e)
        {
            // With all peals chosen the range is ignored, so both selectors are greyed out.
            toSelector.Enabled = !allCheckBox.Checked;
            fromSelector.Enabled = !allCheckBox.Checked;
        }
    }
}
