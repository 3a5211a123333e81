using System;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// The engine's sink for load and save progress. Its first field is the handle of the object
    /// it calls, so a DucoUI ImportExportProgressWrapper can be passed as one.
    /// </summary>
    public unsafe struct ImportExportProgressCallback
    {
        private IntPtr handle;

        private ImportExportProgressCallbackUI Target => NativeHandle.Get<ImportExportProgressCallbackUI>(handle);

        public void InitialisingImportExport(bool internalising, uint versionNumber, ulong totalNumberOfObjects)
        {
            Target.InitialisingImportExport(internalising, versionNumber, totalNumberOfObjects);
        }

        public void ObjectProcessed(bool internalising, TObjectType objectType, ObjectId* objectId, ulong objectsOfThisType, int percentComplete)
        {
            Target.ObjectProcessed(internalising, objectType, objectId, objectsOfThisType, percentComplete);
        }

        public void ImportExportComplete(bool internalising)
        {
            Target.ImportExportComplete(internalising);
        }

        public void ImportExportFailed(bool internalising, int errorCode)
        {
            Target.ImportExportFailed(internalising, errorCode);
        }
    }
}
