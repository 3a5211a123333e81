using System;
using System.Drawing.Printing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Duco;
using static Duco.ObjectUtils;

namespace DucoUI
{
	public class PrintYearCirclingUtil : PrintUtilBase, IDisposable
	{
		protected DataGridView dataGridView;
		protected unsafe ObjectId* ringerId;
		protected uint numberOfDaysRemaining;
		protected uint numberOfTimesYearCircled;
		protected bool conductedPealsOnly;

		public unsafe PrintYearCirclingUtil(DatabaseManager theDatabase, PrintPageEventArgs args) : base(theDatabase, 10f, args, false)
		{
			// Allocates the 8-byte native ObjectId. uint.MaxValue marks that no ringer has been
			// set until SetObjects is called.
			ringerId = (ObjectId*)operator_new(8ul);
			if (ringerId != null)
			{
				ringerId->objectId = uint.MaxValue;
			}
		}

		unsafe ~PrintYearCirclingUtil()
		{
			Dispose(false);
		}

		/// <summary>
		/// Holds everything the year-circling report prints: the grid, the ringer, the days still
		/// needed, how often the year was circled, and whether only conducted peals count.
		/// </summary>
		public unsafe void SetObjects(DataGridView theDataGridView, ObjectId* newRingerId, uint noOfDaysRemaining, uint noOfTimesYearCircled, bool conductedOnly)
		{
			dataGridView = theDataGridView;
			CopyObjectId(ringerId, newRingerId);
			numberOfDaysRemaining = noOfDaysRemaining;
			numberOfTimesYearCircled = noOfTimesYearCircled;
			conductedPealsOnly = conductedOnly;
		}

		private unsafe void DeleteRingerId()
		{
			if (ringerId != null)
			{
				ringerId->objectId = uint.MaxValue;
				operator_delete(ringerId);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			// Called from both Dispose() and the finaliser, so the native ringer id is released on
			// either path.
			DeleteRingerId();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
