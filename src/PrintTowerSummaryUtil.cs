using Duco;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DucoUI
{
    /// <summary>
    /// Prints one tower's summary page; owns a separately allocated 8-byte copy of the tower's
    /// ObjectId, which Dispose frees.
    /// </summary>
    public class PrintTowerSummaryUtil : PrintUtilBase, IDisposable
    {
        protected Font smallBoldFont;

        protected unsafe ObjectId* towerId;


        public unsafe PrintTowerSummaryUtil(DatabaseManager theDatabase, PrintPageEventArgs printArgs, ObjectId* newTowerId) : base(theDatabase, 10f, printArgs, false)
        {
            smallBoldFont = new Font("Tahoma", 8f, FontStyle.Bold);
            // Copies the caller's id into its own block so this object does not depend on the
            // lifetime of the caller's pointer.
            ObjectId* ptr = (ObjectId*)Module1.@new(8uL);
            bool flag = false;
            ObjectId* towerId;
            try
            {
                if (ptr != null)
                {
                    *(long*)ptr = *(long*)newTowerId;
                    towerId = ptr;
                    flag = true;
                }
                else
                {
                    towerId = null;
                    flag = true;
                }
            }
            finally
            {
                // The flag is set on both branches, so the block is freed here only if an
                // exception escapes before the copy is stored.
                if (!flag)
                {
                    Module1.delete(ptr, 8uL);
                }
            }
            this.towerId = towerId;
        }

        private unsafe void ReleaseTowerId()
        {
            ObjectId* ptr = towerId;
            if (ptr != null)
            {
                *(long*)ptr = 4294967295L;
                Module1.delete(ptr, 8uL);
            }
            // Keeps this object reachable until the block has been freed.
            GC.KeepAlive(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseTowerId();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

}
