/*
 * Prints a method series' grid by handing it to a GenericTablePrintUtil titled with the series'
 * full name. SetObjects copies the series id into natively allocated memory and keeps the grid.
 * The table printer is built on the first printObject call and reused for later pages. Dispose or
 * the finalizer frees the id.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Duco;
using static Duco.ObjectUtils;

namespace DucoUI
{
	public class PrintSeriesCirclingUtil : PrintUtilBase, IDisposable
	{
		protected unsafe ObjectId* seriesId;
		protected DataGridView dataGridView;

		public unsafe PrintSeriesCirclingUtil(DatabaseManager theDatabase, PrintPageEventArgs args) : base(theDatabase, 7f, args, true)
		{
			// Eight bytes hold one ObjectId, whose id stays uint.MaxValue until SetObjects copies
			// one in.
			seriesId = (ObjectId*)operator_new(8ul);
			if (seriesId != null)
			{
				seriesId->objectId = uint.MaxValue;
			}
		}

		unsafe ~PrintSeriesCirclingUtil()
		{
			Dispose(false);
		}

		public unsafe void SetObjects(DataGridView theDataGridView, ObjectId * newSeriesId)
		{
			CopyObjectId(seriesId, newSeriesId);
			dataGridView = theDataGridView;
			// Starts the printed result count at zero for the new grid.
			printingResultNumber = 0;
		}

		private unsafe void DeleteSeriesId()
		{
			if (seriesId != null)
			{
				seriesId->objectId = uint.MaxValue;
				operator_delete(seriesId);
				seriesId = null;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			DeleteSeriesId();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private GenericTablePrintUtil table;

		/// <summary>Prints the next page of the grid under the series' name, its method headers turned to run up the page.</summary>
		public override unsafe void printObject(PrintPageEventArgs newArgs, PrinterSettings printSettings)
		{
			if (table == null)
			{
				table = new GenericTablePrintUtil(database, newArgs, database.FullName(TObjectType.kMethodSeries, seriesId));
				table.SetObjects(dataGridView, rotateHeaderCells);
			}
			table.printObject(newArgs, printSettings);
		}
	}
}
