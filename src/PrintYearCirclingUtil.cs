/*
 * Prints a ringer's year-circling grid on a single page. SetObjects copies the ringer id into
 * native memory and stores the grid and the summary figures. printObject writes a title, a summary
 * line and a table. The table's first row numbers the columns, and each later row starts with the
 * grid row's header. The finalizer or Dispose frees the id.
 */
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

		public unsafe void SetObjects(DataGridView theDataGridView, ObjectId* newRingerId, uint noOfDaysRemaining, uint noOfTimesYearCircled, bool conductedOnly)
		{
			dataGridView = theDataGridView;
			CopyObjectId(ringerId, newRingerId);
			numberOfDaysRemaining = noOfDaysRemaining;
			numberOfTimesYearCircled = noOfTimesYearCircled;
			conductedPealsOnly = conductedOnly;
		}

		/// <summary>
		/// Prints the page: the title with the ringer, how often the year is circled and the days
		/// remaining, then the grid, a month a line and a day a column.
		/// </summary>
		public override unsafe void printObject(PrintPageEventArgs newArgs, PrinterSettings printSettings)
		{
			// The ringer's name is added to the title only when the copied id is valid.
			StartPage("Year circling" + (ringerId->isValid() ? " for " + database.RingerName(ringerId, null) : ""), newArgs, 1);
			PrintLongString("Year circled " + numberOfTimesYearCircled + (numberOfTimesYearCircled == 1 ? " time, " : " times, ") + numberOfDaysRemaining + " days remaining" + (conductedPealsOnly ? ", conducted performances only" : ""), normalFont, newArgs);
			yPos += lineHeight;
			// The first column is as wide as the widest row header in bold, and the rest of the
			// margin width is shared equally among the columns; for example, a width of 700 with a
			// 100 header column and 31 columns gives each day about 19.35.
			float monthWidth = 0;
			foreach (DataGridViewRow row in dataGridView.Rows)
				monthWidth = Math.Max(monthWidth, newArgs.Graphics.MeasureString(Convert.ToString(row.HeaderCell.Value), boldFont).Width);
			// Max(1, ...) keeps a grid with no columns from dividing by zero.
			float dayWidth = (newArgs.MarginBounds.Width - monthWidth) / Math.Max(1, dataGridView.Columns.Count);
			// Row -1 is the heading line: an empty header cell, then the numbers 1 up to the
			// column count.
			for (int row = -1; row < dataGridView.Rows.Count; ++row)
			{
				float xPos = leftMargin;
				PrintStringMaxLength(row < 0 ? "" : Convert.ToString(dataGridView.Rows[row].HeaderCell.Value), boldFont, &xPos, monthWidth, newArgs);
				for (int day = 0; day < dataGridView.Columns.Count; ++day)
				{
					// Each x is worked out again from the left margin because the print helpers
					// take xPos by pointer and may move it.
					xPos = leftMargin + monthWidth + day * dayWidth;
					string text = row < 0 ? Convert.ToString(day + 1) : Convert.ToString(dataGridView.Rows[row].Cells[day].Value);
					PrintStringRightJustified(text, smallFont, &xPos, dayWidth, newArgs);
				}
				yPos += lineHeight;
			}
			// Ends the print job after this page.
			newArgs.HasMorePages = false;
		}

		private unsafe void DeleteRingerId()
		{
			if (ringerId != null)
			{
				ringerId->objectId = uint.MaxValue;
				operator_delete(ringerId);
				ringerId = null;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			DeleteRingerId();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
