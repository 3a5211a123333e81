/*
 * Runs an engine file import on a background worker for the file types the detector recognises,
 * feeding engine progress into the shared import-progress reporting. The constructor allocates
 * native copies of the install path and of a progress wrapper bound to this object. Import then
 * creates the engine importer for the stored type and passes it the database and that wrapper, so
 * the engine's progress reaches Initialised and Step. gts frees the three native objects on either
 * dispose path.
 */
using System.ComponentModel;

using System.Runtime.ExceptionServices;

namespace DucoUI
{
	internal partial class GenericImport: DatabaseImportUtil,  ProgressCallbackUI
	{
    /// <summary>
    /// Native wrapper that routes engine progress calls back to this object; freed by gts.
    /// </summary>
    private unsafe ProgressCallbackWrapper* engineCallback;
    private unsafe NativeInstallPath* installDir;
    /// <summary>
    /// Created by Import and null until then; deleted in gts.
    /// </summary>
    private unsafe Duco.FileImporter* fileImporter;

   BackgroundWorker bgWorker;

    private Duco.TFileType fileType;
     
    /// <summary>
    /// Each native allocation is guarded by a flag. If a copy or construct call throws before its
    /// flag is set, the enclosing finally deletes the raw block. If the whole body fails, the base
    /// is disposed before the exception leaves.
    /// </summary>
    public unsafe GenericImport(DatabaseManager theDatabase, WinRkImportProgressCallback newCallback, string theFileName, NativeInstallPath* theInstallDir,
Duco.TFileType newFileType): base(theDatabase, newCallback, theFileName)
    {
      fileType = newFileType;
      bool constructed = false;
      try
      {
        ProgressCallbackWrapper* wrapper;
        NativeInstallPath* pathMemory = (NativeInstallPath*) Module1.@new(32UL);
        bool pathConstructed = false;
        try
        {
          NativeInstallPath* installPath;
          // A null block from the allocator leaves installDir null instead of failing, and gts
          // skips null pointers.
          if (pathMemory != null)
          {
            installPath = Module1.CopyInstallPath(pathMemory, theInstallDir);
            pathConstructed = true;
          }
          else
          {
            installPath = null;
            pathConstructed = true;
          }
          this.installDir = installPath;
          wrapper = (ProgressCallbackWrapper*) Module1.@new(16UL);
          bool wrapperConstructed = false;
          try
          {
            ProgressCallbackWrapper* callbackWrapper;
            if (wrapper != null)
            {
              callbackWrapper = Module1.ConstructProgressCallbackWrapper(wrapper, this);
              wrapperConstructed = true;
            }
            else
            {
              callbackWrapper = null;
              wrapperConstructed = true;
            }
            this.engineCallback = callbackWrapper;
            constructed = true;
          }
          finally
          {
            if (!wrapperConstructed)
            {
              Module1.delete(wrapper, 16UL);
            }
          }
        }
        finally
        {
          if (!pathConstructed)
          {
            Module1.delete(pathMemory, 32UL);
          }
        }
      }
      finally
      {
        if (!constructed)
        {
          base.Dispose(true);
        }
      }
    }

    /// <summary>
    /// Labels only the four non-Access types; any other value, including the Access types, gives
    /// "Unknown file type".
    /// </summary>
    public override string FileType()
    {
      switch (fileType)
      {
          case Duco.TFileType.EWinRkSql:
          {
            return "WinRk (version 1)";
          }
          case Duco.TFileType.EPealbasePBR:
          {
            return "PealBase - PBR";
          }
          case Duco.TFileType.EPealbaseTSV:
          {
            return "PealBase - TSV";
          }
          case Duco.TFileType.ECSV:
          {
            return "CSV File";
          }
          default:
          {
            return "Unknown file type";
          }
      }
    }
    /// <summary>
    /// The import counts as one stage, so StageNumber is 0 for every stage.
    /// </summary>
    public override double TotalNoOfStages() 
    {
      return 1.0;
    }
    
    public override double StageNumber(WinRkImportProgressCallback.TImportStage currentStage)
    {
      return 0.0;
    }

    /// <summary>
    /// Reports 0 for the peal stage with 100 as the second argument; Step passes the engine's
    /// percent in the same place.
    /// </summary>
    public virtual void Initialised()
    { 
      ReportProgress(WinRkImportProgressCallback.TImportStage.EImportingPeals, 100, 0);
    }
		
    public virtual void Complete()
    {
    }

    public virtual void Step(int progressPercent)
    {
      ReportProgress(WinRkImportProgressCallback.TImportStage.EImportingPeals, 100, progressPercent);
    }

    /// <summary>
    /// Runs on the worker: the engine reads the file into the database and reports through the
    /// progress wrapper.
    /// </summary>
    protected override unsafe void Import(BackgroundWorker worker, DoWorkEventArgs e)
    {
      fileImporter = Duco.FileImporter.Create(fileType, fileName);
      fileImporter->Import(database.Database(), (Duco.ProgressCallback*)engineCallback);
      // Cancellation is only recorded after the engine returns; the import itself is not
      // interrupted here.
      e.Cancel = worker.CancellationPending;
    }

    /// <summary>Frees the progress wrapper, the install path and the importer, and clears each pointer.</summary>
    private unsafe void gts()
    {
      if (engineCallback != null)
      {
        engineCallback->Dispose();
        Module1.delete(engineCallback, 16UL);
        // Each pointer is nulled after freeing, so a repeat call skips it.
        engineCallback = null;
      }
      if (installDir != null)
      {
        installDir->Destruct();
        Module1.delete(installDir, 32UL);
        installDir = null;
      }
      Duco.FileImporter.Delete(fileImporter);
      fileImporter = null;
    }
    
    private void DisposeResources()
    {
            gts();
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
          {
            DisposeResources();
          }
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
                gts();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }
  }
}
