using Duco;

namespace DucoUI
{
    /// <summary>
    /// Told of the progress of loading (internalising) or saving (externalising) a database:
    /// the version and total first, then each object, then complete or failed.
    /// </summary>
    public unsafe interface ImportExportProgressCallbackUI
    {
        void InitialisingImportExport(bool internalising, uint versionNumber, ulong totalNumberOfObjects);
        void ObjectProcessed(bool internalising, TObjectType objectType, ObjectId* objectId, ulong objectsOfThisType, int percentComplete);
        void ImportExportComplete(bool internalising);
        void ImportExportFailed(bool internalising, int errorCode);
    }
}
