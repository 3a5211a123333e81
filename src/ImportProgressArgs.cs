namespace DucoUI
{
	// Contains the information shared between threads datring an import
	internal class ImportProgressArgs
	{
		/// <summary>
		/// Written on the worker thread and read on the user interface thread through
		/// ReportProgress.
		/// </summary>
		public WinRkImportProgressCallback.TImportStage stage;
	}
}
