/*
 * Base for importers that read a file into the DatabaseManager on a BackgroundWorker. StartImport
 * marks the conversion as started and clears the database, then starts the worker. The worker runs
 * ImportFile, which calls the derived Import. Import reports progress through ReportProgress,
 * which raises ImportProgressChanged and passes the stage or percentage to the callback. When the
 * worker ends, ImportCompleted hands the cancelled flag to the callback.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using Duco;

namespace DucoUI
{
	internal abstract class DatabaseImportUtil : IDisposable
	{
		protected DatabaseManager database;
		protected string fileName;
		protected BackgroundWorker importTool;
		/// <summary>
		/// Stays null until a derived class opens it; Delete closes it if set.
		/// </summary>
		protected OdbcConnection connection;
		protected WinRkImportProgressCallback callback;

		// Abstract methods
		public abstract string FileType();
		public abstract double TotalNoOfStages();
		public abstract double StageNumber(WinRkImportProgressCallback.TImportStage currentStage);
		protected abstract void Import(BackgroundWorker worker, DoWorkEventArgs e);

		//'/*	----------------------------------------------- New ------------------------------------------------*/
		public DatabaseImportUtil(DatabaseManager theDatabase, WinRkImportProgressCallback newCallback, string theFileName)
		{
			database = theDatabase;
			fileName = theFileName;
			connection = null;
			callback = newCallback;

			// Create the background worker
			importTool = new BackgroundWorker();
			// Without these flags, ReportProgress and CancelAsync throw InvalidOperationException.
			importTool.WorkerReportsProgress = true;
			importTool.WorkerSupportsCancellation = true;
			importTool.DoWork += new DoWorkEventHandler(ImportFile);
			importTool.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ImportCompleted);
			importTool.ProgressChanged += new ProgressChangedEventHandler(ImportProgressChanged);
		}

		//'/*	----------------------------------------------- Delete ------------------------------------------------*/
		private void Delete()
		{
			if (connection != null)
				connection.Close();

			System.GC.Collect();
		}

		//'/*	----------------------------------------------- Import -------------------------------------------------*/
		public virtual void StartImport()
		{
			// The database is cleared before the worker starts, so the import fills an emptied
			// database; RunWorkerAsync throws if the worker is still busy.
			database.ConvertStarted();
			database.ClearDatabase(false, true);
			importTool.RunWorkerAsync();
		}

		//'/*	----------------------------------------------- Cancel  ------------------------------------------------*/
		public void Cancel()
		{
			// CancelAsync only sets CancellationPending; Import must check it and set e.Cancel for
			// ImportCompleted to see Cancelled as true.
			if (importTool != null)
				importTool.CancelAsync();
		}

		//'/*	----------------------------------------------- ImportIsBusy  -------------------------------------------*/
		[return: MarshalAs(UnmanagedType.U1)]
		public bool ImportInProgress()
		{
			bool inProgress = importTool.IsBusy;

			return inProgress;
		}

		//'/*	----------------------------------------------- Read String   -------------------------------------------*/
		protected string ReadString(OdbcDataReader reader, uint fieldId)
		{
			try
			{
				// Null fields and values that cannot be read as strings both come back as "";
				// other values are trimmed, so " Smith " gives "Smith".
				if (reader.IsDBNull((int)fieldId))
					return ("");

				string value = reader.GetString((int)fieldId).Trim();

				return(value);
			}
			catch (System.InvalidCastException)
			{
				return ("");
			}
		}

		//'/*	----------------------------------------------- Read One String   -------------------------------------------*/
		protected unsafe void ReadString(OdbcDataReader reader, uint fieldId, NativeString* str)
		{
			// Fills the native string from the trimmed managed value, so null fields arrive as
			// empty strings.
			DucoUtils.ConvertString(ReadString(reader, fieldId), str);
		}

		//'/*	----------------------------------------------- ImportFile    -------------------------------------------*/
		protected void ImportFile(object sender, DoWorkEventArgs e)
		{
			// Exceptions caught here never reach RunWorkerCompleted as e.Error, so ImportCompleted
			// still runs and reports only whether the import was cancelled.
			try
			{
				// Call the appropriate function to import the games.  This could be a function in this base class or an virtual function overridden by a derived class
				Import(sender as BackgroundWorker, e);                
			}
			catch (System.Exception ex)
			{
				string title = "Error during file import";
				MessageBox.Show(ex.ToString(), title);
			}
		}

		//'/*	------------------------------------------- ImportCompleted    -------------------------------------------*/
		protected void ImportCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			callback.Complete(e.Cancelled);
		}

		//'/*	------------------------------------------- ImportProgressChanged ----------------------------------------*/
		protected void ImportProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			string title;
			string message;

			try
			{
				// Update the user interface
				if (e.ProgressPercentage == 0)
				{
					// Cast the user state to a WinRkImportProgressCallback
					ImportProgressArgs args = (ImportProgressArgs)e.UserState;
					callback.Initialised(args.stage);
				}
				else
					callback.Step(e.ProgressPercentage);
																
			}
			catch (Exception ex) 
			{
				// Failures here are only written to standard error, so the import keeps running.
				title = "Error during Duco Import";
				Console.Error.Write(title);
				Console.Error.WriteLine();
				message = ex.ToString();
				Console.Error.Write(message);
				Console.Error.WriteLine();
			}
		}

		//'/*	------------------------------------------- ReportProgress -----------------------------------------------*/
		protected void ReportProgress(WinRkImportProgressCallback.TImportStage stage, int total, int recordNo)
		{
			ImportProgressArgs progressArgs = new ImportProgressArgs();

			progressArgs.stage = stage;

			// recordNo 25 of total 200 gives 12 percent, but 1 of 200 truncates to 0, which
			// ImportProgressChanged treats as a new stage start.
			if (recordNo == 0)
				importTool.ReportProgress(0, progressArgs);
			else
				importTool.ReportProgress((int)((double)(recordNo) / total * 100), progressArgs);
		}

		//'/*	------------------------------------------- Dispose -------------------------------------------*/
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Delete closes the connection and then forces a garbage collection.
			if (disposing)
				Delete();
		}

		//'/*	------------------------------------------- Interface Dispose -------------------------------------------*/
		public void Dispose() 
		{
			Dispose(true); //true: safe to free managed resources
			GC.SuppressFinalize(this);
		}
	}
}
