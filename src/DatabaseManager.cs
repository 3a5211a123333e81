/*
 * Wraps the native ringing database for the Windows interface: it owns the database, the
 * configuration, the edit slots and the list of observers, and other windows reach the data
 * through it. Loading and saving run on a BackgroundWorker. Internalise or Externalise starts the
 * worker, and ProcessData calls the native load or save. The native reports come back through
 * InitialisingImportExport, ObjectProcessed, ImportExportComplete and ImportExportFailed, and
 * ImportExportProgressChanged hands them to the caller's callback on the starting thread. Adds,
 * updates and deletes go through shared helpers that tell every observer, and StartEdit and
 * CancelEdit keep at most one object of each type in edit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Duco;

namespace DucoUI
{
    public partial class DatabaseManager : ImportExportProgressCallbackUI, IDisposable
    {
        /// <summary>
        /// Count passed as the last argument of ForwardMultipleObjects by each ForwardMultiple
        /// method except ForwardMultipleAssociation, which passes 10.
        /// </summary>
        private const ulong MAX_ENTRIES = 20;

        /// <summary>
        /// The program's one DatabaseManager, created by the main window, which also owns the
        /// message boxes it shows. No database exists until one is created or loaded.
        /// </summary>
        public unsafe DatabaseManager(Form1 theMainForm)
        {
            // Both fields hold the main window: mainForm by its own type, and owner as the window
            // that NoDefaultRinger's message box is shown over.
            mainForm = theMainForm;
            owner = theMainForm;
            observerList = new ArrayList();
            // The worker reports progress, so the four report methods can hand
            // DatabaseCallbackArgs to ReportProgress. DoWork runs ProcessData on a pool thread.
            // ProgressChanged and RunWorkerCompleted run on the thread that called RunWorkerAsync
            // when that thread has a synchronisation context, as a Windows Forms thread does.
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.DoWork += ProcessData;
            backgroundWorker.ProgressChanged += ImportExportProgressChanged;
            backgroundWorker.RunWorkerCompleted += ImportExportCompleted;
            // Each edit slot is a native id, cleared so that no object of any type starts in edit;
            // StartEdit fills a slot and CancelEdit or Reset empties it.
            editingPealNo = NewObjectId();
            editingMethodNo = NewObjectId();
            editingMethodSeriesNo = NewObjectId();
            editingTowerNo = NewObjectId();
            editingRingerNo = NewObjectId();
            editingCompositionNo = NewObjectId();
            editingAssociationNo = NewObjectId();
            // The configuration is placed in native memory and constructed in place from the
            // default file name, so ReleaseUnmanagedResources must destruct it before freeing it.
            // The settings object below is built over its data.
            config = (Duco.DucoConfiguration*)DucoNative.AllocateMemory(sizeof(Duco.DucoConfiguration));
            config->Construct(Duco.DucoConfigurationData.DefaultFileName());
            settings = new WindowsSettings(config->Data);
            // The wrapper is built around this object, and ProcessData's helpers hand it to the
            // native load and save as their progress callback.
            progressWrapper = ImportExportProgressWrapper.Create(this);
            // An empty name means no file: Save must ask for one, and the Externalise overload
            // without a name refuses it.
            databaseFilename = "";
        }

        /// <summary>
        /// Allocates one native id and clears it, so a fresh edit slot reads as invalid to
        /// DucoNative.ValidId; FreeObjectId gives the memory back.
        /// </summary>
        private static unsafe Duco.ObjectId* NewObjectId()
        {
            Duco.ObjectId* id = (Duco.ObjectId*)DucoNative.AllocateMemory(sizeof(Duco.ObjectId));
            DucoNative.ClearId(id);
            return id;
        }

        /// <summary>
        /// Creates an empty database, as Internalise does before a load. A new database has no
        /// file yet, so Save must ask for one.
        /// </summary>
        public unsafe void CreateDatabase(bool newDatabase)
        {
            // The database is made only once. A later call keeps the data already there and, with
            // newDatabase, only forgets the file name.
            if (database == null)
            {
                database = DucoNative.ConstructRingingDatabase((Duco.RingingDatabase*)DucoNative.AllocateMemory(128));
            }
            if (newDatabase)
            {
                databaseFilename = "";
            }
        }

        /// <summary>
        /// Goes through Database(), so asking for settings creates an empty database, and clears
        /// the file name, where none exists yet.
        /// </summary>
        public unsafe Duco.DatabaseSettings* Settings()
        {
            return &Database()->settings;
        }

        /// <summary>
        /// The backup name is derived from the current file name; HideBackupFile uses it after each
        /// save.
        /// </summary>
        public string BackupFileName()
        {
            return DucoNative.BackupFileName(databaseFilename);
        }

        /// <summary>Tells every observer that objects were added, changed or deleted.</summary>
        public unsafe void CallObservers(TEventType eventId, TObjectType type, Duco.ObjectId* id, Duco.ObjectId* id2)
        {
            // Iterates a copy of the list, so an observer may add or remove itself or another
            // while it is being told without breaking the loop. Invoke waits for the window's
            // thread, so a worker thread calling this blocks until each window has handled the
            // change.
            foreach (RingingDatabaseObserver observer in observerList.ToArray())
            {
                // A window is told on its own thread, where a worker tells of a change.
                System.Windows.Forms.Control window = observer as System.Windows.Forms.Control;
                if (window != null && window.InvokeRequired)
                    window.Invoke(new Action(() => observer.DatabaseChanged(eventId, type, id, id2)));
                else
                    observer.DatabaseChanged(eventId, type, id, id2);
            }
            // GC.KeepAlive marks this object as reachable up to this point; the same call closes
            // most of the methods below.
            GC.KeepAlive(this);
        }

        /// <summary>Progress callback for each object loaded or saved.</summary>
        public virtual unsafe void ObjectProcessed([MarshalAs(UnmanagedType.U1)] bool internalising, TObjectType objectType, Duco.ObjectId* objectId, ulong objectsOfThisType, int percentComplete)
        {
            // Runs on the worker thread, called during the native load or save. A new args object
            // is made for each report because ImportExportProgressChanged disposes each one after
            // handling it.
            DatabaseCallbackArgs result = new DatabaseCallbackArgs(internalising);
            result.objectType = objectType;
            result.objectsOfThisType = objectsOfThisType;
            *result.currentObjectId = *objectId;
            // The id was copied by value into the args just above, so the report holds the id as
            // it was at this call, whatever later becomes of the pointer passed in.
            backgroundWorker.ReportProgress(percentComplete, result);
            GC.KeepAlive(this);
        }

        protected unsafe void ProcessDataInternalise(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Setting the args as the worker's result lets ImportExportCompleted dispose them once
            // the run ends.
            DatabaseCallbackArgs args = (DatabaseCallbackArgs)e.Argument;
            e.Result = args;
            // Loads into the database that Internalise has already created or cleared, passing the
            // wrapper so that each loaded object is reported.
            DucoNative.Internalise(database, args.fileName, (Duco.ImportExportProgressCallback*)progressWrapper);
        }

        protected unsafe void ProcessDataExternalise(BackgroundWorker worker, DoWorkEventArgs e)
        {
            DatabaseCallbackArgs args = (DatabaseCallbackArgs)e.Argument;
            e.Result = args;
            // Saves and then hides the backup file. HideBackupFile runs only when Externalise
            // returns; a throw goes instead to ProcessData's handler.
            DucoNative.Externalise(database, args.fileName, (Duco.ImportExportProgressCallback*)progressWrapper);
            HideBackupFile();
        }

        /// <summary>
        /// Runs on the thread that started the load or save, and passes each report on to the
        /// caller's callback: the start, each object, then completion or failure.
        /// </summary>
        private unsafe void ImportExportProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // With no callback the report is dropped, but the args are still disposed below.
            DatabaseCallbackArgs args = (DatabaseCallbackArgs)e.UserState;
            if (importExportCallback != null)
            {
                // The kind of report is read from which field is set, tested in this order: a
                // databaseVersion other than UInt32.MaxValue marks the start, an object type other
                // than NoType marks one object, a nonzero error marks failure, and anything else
                // is completion. A report that sets more than one of these is taken by the first
                // test that matches.
                if (args.databaseVersion != UInt32.MaxValue)
                    importExportCallback->InitialisingImportExport(args.Internalising(), args.databaseVersion, args.totalObjects);
                else if (args.objectType != TObjectType.NoType)
                    importExportCallback->ObjectProcessed(args.Internalising(), args.objectType, args.currentObjectId, args.objectsOfThisType, e.ProgressPercentage);
                else if (args.error != 0)
                    importExportCallback->ImportExportFailed(args.Internalising(), args.error);
                else
                    importExportCallback->ImportExportComplete(args.Internalising());
            }
            // Each report's args belong to this handler and are disposed once passed on, so a
            // callback must copy anything it wants to keep, such as the current object id.
            args.Dispose();
        }

        private unsafe void ImportExportCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            (e.Result as DatabaseCallbackArgs)?.Dispose();
            // After every load or save, failed or not, every observer is told with EComplete to
            // reload all objects.
            CallObservers(TEventType.EComplete, TObjectType.EAllObjects, null, null);
        }

        /// <summary>The word for a performance in this database: "peal", or "quarter peal" in a database of quarters.</summary>
        public unsafe string PerformanceString(bool capitalised)
        {
            // Only the exact setting value "QuarterPeals" gives quarter peals; a missing key gives
            // "FullPeals" and so "peal". With capitalised, only the first letter is raised, so
            // "quarter peal" becomes "Quarter peal".
            string name = Settings()->Data.Get("DatabaseType", "FullPeals") == "QuarterPeals" ? "quarter peal" : "peal";
            return capitalised ? char.ToUpper(name[0]) + name.Substring(1) : name;
        }

        /// <summary>The ringer's name as it was on the date; with no date, the name now. Surname first as the settings choose.</summary>
        public unsafe string RingerName(Duco.ObjectId* ringerId, PerformanceDate* date) => RingerName(ringerId, date, SurnameFirst());

        /// <summary>
        /// Reads the ringers store through Database(), so this creates an empty database where none
        /// exists.
        /// </summary>
        public unsafe string RingerName(Duco.ObjectId* ringerId, PerformanceDate* date, bool surnameFirst)
        {
            return DucoNative.RingerName(DucoNative.RingersDatabase(Database()), ringerId, date, surnameFirst);
        }

        /// <summary>
        /// True only for the exact string "True"; an unset value gives "False".
        /// </summary>
        private unsafe bool SurnameFirst() => Settings()->Data.Get("SurnameFirst", "False") == "True";

        /// <summary>
        /// The ringer named so on the date, ignoring case, the name read as SetName reads it; with add,
        /// a ringer of that name is created where there is none. InvalidId for none or no name.
        /// </summary>
        public unsafe uint FindRinger(string name, PerformanceDate* date, bool add)
        {
            // Surname-first comparison is used only when the setting asks for it and the typed
            // name has a comma. With the setting on, "Smith, John" is compared with each ringer's
            // name written surname first, while "John Smith" is compared with names written
            // forename first.
            name = name.Trim();
            bool surnameFirst = SurnameFirst() && name.Contains(",");
            ObjectId id = new ObjectId();
            // Walks every ringer from the first without moving the stored index (setIndex false);
            // an empty name skips the walk. The first ringer whose name on the date matches,
            // ignoring case under the current culture, wins, so of two ringers with the same name
            // the earlier in the walk is returned.
            for (bool found = name.Length > 0 && FirstRinger(&id, false); found; found = NextRinger(&id, true, false))
            {
                if (string.Equals(RingerName(&id, date, surnameFirst), name, StringComparison.CurrentCultureIgnoreCase))
                    return id.objectId;
            }
            // Nothing is added for an empty name, even with add.
            if (!add || name.Length == 0)
                return ObjectId.InvalidId;
            Ringer ringer = new Ringer();
            // The new ringer's name is split by the setting alone, not by whether the typed name
            // had a comma.
            ringer.Data.SetName(name, SurnameFirst());
            // AddRinger gives the ringer its new id and tells the observers before the local copy
            // is destructed.
            AddRinger(&ringer);
            ringer.Destruct();
            return ringer.objectId.objectId;
        }

        /// <summary>The name an object is listed under, or "" where there is no such object.</summary>
        public unsafe string FullName(TObjectType type, Duco.ObjectId* id)
        {
            // Each store is searched by the raw id, and a missing record, or one of another type,
            // gives "" through the as-casts. Ringers go through RingerName with no date, so their
            // current name is given. Any type not listed, such as a performance, gives "".
            RingingDatabaseData data = Database()->Data;
            switch (type)
            {
                case TObjectType.kTower:
                    return (data.Towers.FindObject(id->objectId) as TowerData)?.FullName() ?? "";
                case TObjectType.kMethod:
                    return (data.Methods.FindObject(id->objectId) as MethodData)?.FullName(data.Settings) ?? "";
                case TObjectType.kMethodSeries:
                    return (data.MethodSeries.FindObject(id->objectId) as MethodSeriesData)?.name ?? "";
                case TObjectType.kComposition:
                    return (data.Compositions.FindObject(id->objectId) as CompositionData)?.name ?? "";
                case TObjectType.kRinger:
                    return RingerName(id, null);
            }
            return "";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindTower(Duco.ObjectId* objectId, Duco.Tower* theTower, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            // Uses the database field directly, not Database(), so it never creates a database. On
            // a match the record is copied into the caller's tower; on none the caller's tower is
            // left as it was.
            Duco.Tower* tower = DucoNative.FindTower(DucoNative.TowersDatabase(database), objectId, setIndex);
            if (tower == null)
            {
                return false;
            }
            DucoNative.AssignTower(theTower, tower);
            return true;
        }

        /// <summary>Stores a new object, writes its new id into it, and tells the observers.</summary>
        private unsafe void AddObject(TObjectType type, ObjectDatabase* store, void* record)
        {
            // The store adds the record; the id then read from the record for the observers is the
            // one the store gave it.
            store->Data.Add((RingingRecord*)record);
            CallObservers(TEventType.EAdded, type, &((RingingRecord*)record)->objectId, null);
        }

        /// <summary>
        /// Observers hear of an update only when the store reports one and the caller asked;
        /// passing false lets a caller update without telling anyone.
        /// </summary>
        private unsafe bool UpdateObject(TObjectType type, ObjectDatabase* store, void* record, bool notifyObservers)
        {
            bool updated = store->Data.Update((RingingRecord*)record);
            if (updated && notifyObservers)
            {
                CallObservers(TEventType.EUpdated, type, &((RingingRecord*)record)->objectId, null);
            }
            return updated;
        }

        private unsafe bool DeleteObject(TObjectType type, ObjectDatabase* store, Duco.ObjectId* id)
        {
            // Observers are told only when something was deleted; an unknown id returns false and
            // tells no one.
            bool deleted = store->Data.Delete(id->objectId);
            if (deleted)
            {
                CallObservers(TEventType.EDeleted, type, id, null);
            }
            return deleted;
        }

        /// <summary>
        /// The add, update and delete wrappers below differ only in the object type and the store,
        /// each store found through Database().
        /// </summary>
        public unsafe void AddPeal(Duco.Peal* peal) => AddObject(TObjectType.kPeal, DucoNative.PealsDatabase(Database()), peal);

        public unsafe bool UpdatePeal(Duco.Peal* peal, bool notifyObservers) => UpdateObject(TObjectType.kPeal, DucoNative.PealsDatabase(Database()), peal, notifyObservers);

        public unsafe bool DeletePeal(Duco.ObjectId* pealId) => DeleteObject(TObjectType.kPeal, DucoNative.PealsDatabase(Database()), pealId);

        public unsafe void AddTower(Duco.Tower* tower) => AddObject(TObjectType.kTower, DucoNative.TowersDatabase(Database()), tower);

        public unsafe bool UpdateTower(Duco.Tower* tower, bool notifyObservers) => UpdateObject(TObjectType.kTower, DucoNative.TowersDatabase(Database()), tower, notifyObservers);

        public unsafe void AddPicture(Duco.Picture* picture) => AddObject(TObjectType.EPictureObject, DucoNative.PicturesDatabase(Database()), picture);

        public unsafe void AddMethod(Duco.Method* method) => AddObject(TObjectType.kMethod, DucoNative.MethodsDatabase(Database()), method);

        public unsafe bool UpdateMethod(Duco.Method* method, bool notifyObservers) => UpdateObject(TObjectType.kMethod, DucoNative.MethodsDatabase(Database()), method, notifyObservers);

        /// <summary>The name of the stage of this number of bells; false where it has none.</summary>
        public unsafe bool FindOrderName(uint noOfBells, ref string name)
        {
            // On a miss, name keeps whatever the caller passed in, so a caller can preset a
            // default.
            string found;
            bool exists = Settings()->Data.orderNames.TryGetValue(noOfBells, out found);
            name = exists ? found : name;
            return exists;
        }

        /// <summary>Names a stage that has no name yet; false where it has one.</summary>
        public unsafe bool AddOrderName(uint noOfBells, ref string name)
        {
            string existing = null;
            // An existing name, whatever its text, blocks the add; otherwise UpdateOrderName
            // stores the name, tells the observers and reports true.
            if (FindOrderName(noOfBells, ref existing))
                return false;
            return UpdateOrderName(noOfBells, name, true);
        }

        public unsafe bool UpdateOrderName(uint noOfBells, string name, bool notifyObservers)
        {
            // Whether the stage is new is read before the assignment, so the observers hear EAdded
            // for a new stage and EUpdated for a renamed one. The settings are marked changed
            // either way, even when the name is unchanged, and the result is always true.
            bool added = !Settings()->Data.orderNames.ContainsKey(noOfBells);
            Settings()->Data.orderNames[noOfBells] = name;
            Settings()->Data.DataChanged = true;
            if (notifyObservers)
                CallObservers(added ? TEventType.EAdded : TEventType.EUpdated, TObjectType.EOrderName, null, null);
            return true;
        }

        /// <summary>Removes a stage's name unless a method of that stage uses it.</summary>
        public unsafe bool DeleteOrderName(uint noOfBells)
        {
            // The usage check comes first and short-circuits, so a stage used by any method keeps
            // its name and returns false. An unnamed stage also returns false, as Remove finds
            // nothing. For example, with a method of order 8 stored, DeleteOrderName(8) removes
            // nothing.
            if (Database()->methods.Data.Bodies<MethodData>().Any(method => method.order == noOfBells) || !Settings()->Data.orderNames.Remove(noOfBells))
                return false;
            Settings()->Data.DataChanged = true;
            CallObservers(TEventType.EDeleted, TObjectType.EOrderName, null, null);
            return true;
        }

        /// <summary>
        /// Only stores the path in the configuration; XmlMethodCollectionFile reads it back through
        /// the native call.
        /// </summary>
        public unsafe void SetXmlMethodCollectionFile(string fileName) => config->Data.Set("XmlMethodCollectionFile", fileName);

        /// <summary>
        /// Sets the place notation of each of these methods that the collection file holds (same
        /// name, type and stage); returns how many were set, 0 where the file cannot be read.
        /// </summary>
        public unsafe uint ImportMethodPlaceNotations(ProgressCallbackWrapper progressWrapper, string fileName, List<uint> methodIds)
        {
            MethodCollectionData collection;
            try
            {
                // The parameter progressWrapper hides the field of that name, and its own address
                // is what Read reports progress through.
                collection = MethodCollectionData.Read(fileName, (Duco.ProgressCallback*)&progressWrapper);
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is System.Xml.XmlException)
            {
                // Only file, access, argument and XML errors are logged and turned into 0; any
                // other exception passes to the caller.
                DucoUILog.PrintError(ex.Message);
                return 0;
            }
            uint updated = 0;
            // Ids are taken in list order. An id with no method, or a method the collection does
            // not hold, is skipped and not counted, while an id listed twice is set and counted
            // twice.
            foreach (uint id in methodIds)
            {
                MethodData method = (MethodData)Database()->methods.Data.FindObject(id);
                ExternalMethodData found = method == null ? null : collection.Find(method.name, method.type, method.order);
                if (found != null)
                {
                    method.placeNotation = found.notation;
                    // Each match marks the methods store changed and tells the observers of that
                    // one method, so 5 matched methods give 5 EUpdated events.
                    Database()->methods.Data.DataChanged = true;
                    ++updated;
                    ObjectId methodId = new ObjectId(id);
                    CallObservers(TEventType.EUpdated, TObjectType.kMethod, &methodId, null);
                }
            }
            return updated;
        }

        public unsafe bool UpdateRinger(Duco.Ringer* ringer, bool notifyObservers) => UpdateObject(TObjectType.kRinger, DucoNative.RingersDatabase(Database()), ringer, notifyObservers);

        /// <summary>How many performances the ringer rang in, and the dates of the first and the last (no date where none).</summary>
        public unsafe ulong RingerPerformances(Duco.ObjectId* ringerId, out PerformanceDate first, out PerformanceDate last)
        {
            // The list is read as given: first is its first entry and last its final one. An empty
            // list gives two default dates and 0; one performance gives the same date twice.
            List<PealData> rung = Database()->Data.PerformancesOf(ringerId->objectId);
            first = rung.Count > 0 ? rung[0].date : new PerformanceDate();
            last = rung.Count > 0 ? rung[rung.Count - 1].date : new PerformanceDate();
            return (ulong)rung.Count;
        }

        /// <summary>Fills the list with the performances rung on today's day and month in earlier years, oldest first.</summary>
        public unsafe void OnThisDay(List<uint> pealIds)
        {
            // Today is read once, so every performance is compared with one date.
            DateTime today = DateTime.Today;
            // Each performance as its year above its id, so that sorting puts them in year order.
            List<ulong> found = new List<ulong>();
            // Only day and month must match, and the year must be earlier, so this year's
            // performances are left out, and one rung on 29 February appears only on 29 February.
            foreach (IntPtr block in Database()->peals.Data.Records)
            {
                PerformanceDate date = ((PealData)((RingingRecord*)block)->Body).date;
                if (date.day == today.Day && date.month == today.Month && date.year < today.Year)
                    found.Add(((ulong)date.year << 32) | ((RingingRecord*)block)->objectId.objectId);
            }
            // Sorting the keys orders by year, then by id within a year. For example, peal 7 in
            // 1998 and peal 12 in 1985 give keys 1998·2^32+7 and 1985·2^32+12, so peal 12 comes
            // first. The cast to uint below keeps the low 32 bits, which hold the id alone.
            found.Sort();
            // The caller's list is emptied first, so afterwards it holds only this day's ids.
            pealIds.Clear();
            pealIds.AddRange(found.ConvertAll(key => (uint)key));
        }

        /// <summary>Puts the new ringer in the old one's place in every performance, deleting the old one if asked.</summary>
        public unsafe void ReplaceRinger(Duco.ObjectId* oldRingerId, Duco.ObjectId* newRingerId, bool deleteOldRinger)
        {
            // The change is made in one native call; the observers then hear of the deleted
            // ringer, if one was deleted, and finally EComplete for all objects so that every list
            // refreshes.
            Database()->Data.ReplaceRinger(oldRingerId->objectId, newRingerId->objectId, deleteOldRinger);
            if (deleteOldRinger)
                CallObservers(TEventType.EDeleted, TObjectType.kRinger, oldRingerId, null);
            CallObservers(TEventType.EComplete, TObjectType.EAllObjects, null, null);
        }

        public unsafe void AddRinger(Duco.Ringer* ringer) => AddObject(TObjectType.kRinger, DucoNative.RingersDatabase(Database()), ringer);

        public unsafe void AddMethodSeries(Duco.MethodSeries* series) => AddObject(TObjectType.kMethodSeries, DucoNative.MethodSeriesDatabase(Database()), series);

        public unsafe bool UpdateMethodSeries(Duco.MethodSeries* series, bool notifyObservers) => UpdateObject(TObjectType.kMethodSeries, DucoNative.MethodSeriesDatabase(Database()), series, notifyObservers);

        public unsafe void AddComposition(Duco.Composition* composition) => AddObject(TObjectType.kComposition, DucoNative.CompositionsDatabase(Database()), composition);

        public unsafe void AddAssociation(Duco.Association* association) => AddObject(TObjectType.kAssociation, DucoNative.AssociationsDatabase(Database()), association);

        public unsafe bool UpdateAssociation(Duco.Association* association, bool notifyObservers) => UpdateObject(TObjectType.kAssociation, DucoNative.AssociationsDatabase(Database()), association, notifyObservers);

        /// <summary>Puts the new association in the old one's place in every performance; runs on the caller's thread and reports through the callback.</summary>
        public unsafe void ReplaceAssociation(Duco.ProgressCallback* callback, Duco.ObjectId* oldAssociationId, Duco.ObjectId* newAssociationId) => Database()->Data.ReplaceAssociation(oldAssociationId->objectId, newAssociationId->objectId, callback);

        /// <summary>Renumbers every store (the performances by date) and rewrites every reference; runs on the caller's thread.</summary>
        public unsafe void RebuildDatabase(RenumberProgressCallback* callback) => DatabaseRebuilder.Rebuild(Database()->Data, callback);

        /// <summary>Finds the first performance rung on the date; false where there is none.</summary>
        public unsafe bool FindPealOnDate(DateTime date, Duco.ObjectId* pealId)
        {
            // Ids are tried in the order the store gives them, and the first whose date matches
            // wins; date.Date drops the time of day before comparing.
            ObjectDatabaseData peals = Database()->peals.Data;
            foreach (uint id in peals.Ids)
            {
                if (((PealData)peals.FindObject(id)).date.ToDateTime() == date.Date)
                {
                    pealId->objectId = id;
                    return true;
                }
            }
            // On no match the caller's id is cleared rather than left holding an earlier value.
            pealId->Clear();
            return false;
        }

        /// <summary>Frees the database, the configuration, the progress wrapper and the edit ids; a second call does nothing.</summary>
        private unsafe void ReleaseUnmanagedResources()
        {
            // Each native object is destroyed before its memory is freed, and its pointer is then
            // nulled so later checks see it gone.
            if (database != null)
            {
                DucoNative.DestroyRingingDatabase(database);
                DucoNative.FreeMemory(database, 128);
                database = null;
            }
            if (config != null)
            {
                config->Destruct();
                DucoNative.FreeMemory(config, sizeof(Duco.DucoConfiguration));
                config = null;
            }
            // The wrapper and the seven edit ids are freed after the database and configuration;
            // FreeObjectId nulls each id's field.
            ImportExportProgressWrapper.Delete(progressWrapper);
            progressWrapper = null;
            FreeObjectId(ref editingPealNo);
            FreeObjectId(ref editingMethodNo);
            FreeObjectId(ref editingMethodSeriesNo);
            FreeObjectId(ref editingTowerNo);
            FreeObjectId(ref editingRingerNo);
            FreeObjectId(ref editingCompositionNo);
            FreeObjectId(ref editingAssociationNo);
        }

        private static unsafe void FreeObjectId(ref Duco.ObjectId* id)
        {
            // Frees the id's memory and nulls the caller's field through ref.
            DucoNative.FreeMemory(id, sizeof(Duco.ObjectId));
            id = null;
        }

        public virtual void InitialisingImportExport([MarshalAs(UnmanagedType.U1)] bool internalising, uint versionNumber, ulong totalNumberOfObjects)
        {
            // The start report carries the file's version and total object count at 0 percent;
            // ImportExportProgressChanged recognises it by its databaseVersion.
            DatabaseCallbackArgs result = new DatabaseCallbackArgs(internalising);
            result.databaseVersion = versionNumber;
            result.totalObjects = totalNumberOfObjects;
            backgroundWorker.ReportProgress(0, result);
            GC.KeepAlive(this);
        }
        public virtual void ImportExportComplete([MarshalAs(UnmanagedType.U1)] bool internalising)
        {
            // Completion is a report with no version, type or error set, at 100 percent;
            // ImportExportProgressChanged reaches it by elimination.
            DatabaseCallbackArgs result = new DatabaseCallbackArgs(internalising);
            backgroundWorker.ReportProgress(100, result);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// A failure also reports 100 percent, with the error code that tells it from completion.
        /// </summary>
        public virtual void ImportExportFailed([MarshalAs(UnmanagedType.U1)] bool internalising, Int32 errorCode)
        {
            DatabaseCallbackArgs result = new DatabaseCallbackArgs(internalising);
            result.error = errorCode;
            backgroundWorker.ReportProgress(100, result);
            GC.KeepAlive(this);
        }
        public void RemoveObserver(RingingDatabaseObserver obs)
        {
            // Removing an observer that is not in the list does nothing; removal during
            // CallObservers is allowed because it iterates a copy.
            observerList.Remove(obs);
            GC.KeepAlive(this);
        }
        public void AddObserver(RingingDatabaseObserver obs)
        {
            // There is no check for duplicates, so an observer added twice is told twice of each
            // change.
            observerList.Add(obs);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Marks an import from another format as in progress. InternaliseExternaliseInProgress
        /// then reports busy even when the background worker is idle, and StartEdit refuses edits,
        /// until ConvertComplete.
        /// </summary>
        public void ConvertStarted()
        {
            importFromOtherFormatInProgress = true;
        }
        /// <summary>Ends the import that ConvertStarted marked, so that editing works again.</summary>
        public void ConvertComplete()
        {
            importFromOtherFormatInProgress = false;
        }
        /// <summary>Empties the database before an import; the flags keep its settings and mark it as changed.</summary>
        public unsafe void ClearDatabase(bool keepSettings, bool markChanged)
        {
            // Goes through Database(), so this creates an empty database, and clears the file
            // name, where none exists.
            DucoNative.ClearDatabase(Database(), keepSettings, markChanged);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckRebuildRecommended()
        {
            // When the configuration disables rebuild checks the result is false, and the database
            // is not asked at all.
            bool result = !DucoNative.RebuildChecksDisabled(config) && DucoNative.RebuildRecommended(database);
            GC.KeepAlive(this);
            return result;
        }
        public unsafe Duco.RingingDatabase* Database()
        {
            // Creates an empty database on first use, which also clears the file name; methods
            // that read the database field directly do not do this and expect a database to exist.
            if (database == null)
            {
                CreateDatabase(true);
            }
            return database;
        }
        public unsafe Duco.DucoConfiguration* Config()
        {
            // Returns the configuration's native pointer, valid until ReleaseUnmanagedResources
            // frees it.
            return config;
        }
        public WindowsSettings WindowsSettings()
        {
            return settings;
        }
        public unsafe string DoveDataFile()
        {
            string ret = DucoUtils.ConvertString(DucoNative.DoveDataFile(config));
            GC.KeepAlive(this);
            return ret;
        }
        public unsafe void SetDoveDataFile(string fileName)
        {
            // Sets the value in the configuration's data in memory.
            config->Data.DoveDataFile = fileName;
        }
        public unsafe string XmlMethodCollectionFile()
        {
            string ret = DucoUtils.ConvertString(DucoNative.XmlMethodCollectionFile(config));
            GC.KeepAlive(this);
            return ret;
        }
        public unsafe void DeleteDatabase()
        {
            // Observers are dropped before the database goes, so none is told of the deletion, and
            // each must be added again to hear of later changes.
            observerList.Clear();
            Duco.RingingDatabase* databasePtr = database;
            if (databasePtr != null)
            {
                DucoNative.DestroyRingingDatabase(databasePtr);
                DucoNative.FreeMemory(databasePtr, 128);
                database = null;
            }
            // With the file name emptied, the Externalise overload without a name is refused until
            // a file is chosen.
            databaseFilename = "";
        }
        public unsafe void Reset()
        {
            // Clears every edit slot, so StartEdit will accept any object again; the objects
            // themselves are not touched.
            DucoNative.ClearId(editingPealNo);
            DucoNative.ClearId(editingMethodNo);
            DucoNative.ClearId(editingMethodSeriesNo);
            DucoNative.ClearId(editingTowerNo);
            DucoNative.ClearId(editingRingerNo);
            DucoNative.ClearId(editingCompositionNo);
            DucoNative.ClearId(editingAssociationNo);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DataChanged()
        {
            // No database means nothing to save. While a save runs the answer is false, so the
            // data being written is not shown as unsaved; during a load the native flag is read.
            if (database == null)
            {
                return false;
            }
            else if (backgroundWorker.IsBusy && import == false)
            {
                // We're currently exporting, so don't say it's changed.
                return false;
            }
            bool ret = DucoNative.DataChanged(database);
            GC.KeepAlive(this);
            return ret;
        }
        public string Filename()
        {
            return databaseFilename;
        }
        public void NoDefaultRinger()
        {
            // Shown over the main window, so the box is modal to it.
            System.Windows.Forms.MessageBox.Show(owner, "Please set a default ringer in settings", "No default ringer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Externalise(string filename, Duco.ImportExportProgressCallback* newCallback, bool* fileNameValid)
        {
            // A busy worker refuses the save without touching fileNameValid or the stored
            // callback.
            if (this.backgroundWorker.IsBusy)
            {
                GC.KeepAlive(this);
                return false;
            }

            // The callback is stored before the folder check, so a save refused for its folder
            // still replaces the earlier callback.
            importExportCallback = newCallback;

            // The folder of the path must exist. A name with no folder, such as the "" left by
            // DeleteDatabase, has none and is refused.
            string folder = filename.Length > 0 ? System.IO.Path.GetDirectoryName(filename) : "";
            // GetDirectoryName of a bare name such as "a.duc" is "", and Directory.Exists("") is
            // false, so the path must name an existing folder.
            if ((System.IO.Directory.Exists(folder)) == false)
            {
                *fileNameValid = false;
                GC.KeepAlive(this);
                return false;
            }

            *fileNameValid = true;
            // Only a name ending in ".duc", matched case-sensitively, becomes the current file, so
            // saving under another extension leaves the current name as it was. The name is taken
            // before the save runs and stays even if the save then fails.
            if (filename.EndsWith(".duc"))
            {
                databaseFilename = filename;
            }
            // The args go to ProcessData as the worker's argument; internalising false marks a
            // save.
            DatabaseCallbackArgs args = new DatabaseCallbackArgs(false);
            args.fileName = filename;
            import = false;
            // import is set before the worker starts, so ProcessData's error code and DataChanged
            // both see a save.
            this.backgroundWorker.RunWorkerAsync(args);
            GC.KeepAlive(this);
            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Externalise(Duco.ImportExportProgressCallback* newCallback, bool* fileNameValid)
        {
            // Saves to the current file. After DeleteDatabase that name is "", which is refused.
            return Externalise(databaseFilename, newCallback, fileNameValid);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Internalise(Duco.ImportExportProgressCallback* newCallback, string fileName)
        {
            // A busy worker refuses the load before the callback or the database is touched.
            if (this.backgroundWorker.IsBusy)
            {
                GC.KeepAlive(this);
                return false;
            }

            importExportCallback = newCallback;

            // With no database one is made here. A null allocation leaves database null, and if
            // construction throws, the memory is freed in finally and the exception reaches the
            // caller.
            if (database == null)
            {
                Duco.RingingDatabase* newDatabase = (Duco.RingingDatabase*)DucoNative.AllocateMemory(128);
                bool constructed = false;
                try
                {
                    database = newDatabase != null ? DucoNative.ConstructRingingDatabase(newDatabase) : null;
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        DucoNative.FreeMemory(newDatabase, 128);
                    }
                }
            }
            else
            {
                // An existing database is emptied of everything, settings included, without being
                // marked changed, so the loaded file starts from nothing.
                DucoNative.ClearDatabase(database, false, false);
            }
            // The name becomes current before loading, whatever the load's outcome.
            databaseFilename = fileName;
            DatabaseCallbackArgs args = new DatabaseCallbackArgs(true);
            args.fileName = fileName;
            import = true;
            // import true makes ProcessData choose ErrorUnreadable on a throw and lets DataChanged
            // read the native flag during the load.
            this.backgroundWorker.RunWorkerAsync(args);
            GC.KeepAlive(this);
            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool InternaliseExternaliseInProgress()
        {
            // True while the worker runs in either direction, or between ConvertStarted and
            // ConvertComplete.
            return (this.backgroundWorker.IsBusy || importFromOtherFormatInProgress);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ExternaliseInProgress()
        {
            // True only during a save: the worker must be busy and the run must not be a load.
            return (this.backgroundWorker.IsBusy && import == false);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool StartEdit(Duco.TObjectType objectType, Duco.ObjectId* objectId)
        {
            // Any load, save or conversion refuses the edit with an error sound.
            if (InternaliseExternaliseInProgress())
            {
                SoundUtils.PlayErrorSound();
                GC.KeepAlive(this);
                return false;
            }
            else if (!DucoNative.ValidId(objectId))
            {
                // Empty objectid doesn't need editing
                GC.KeepAlive(this);
                return true;
            }

            // Each type has one slot, so only one object of a type can be in edit at a time. An
            // empty slot takes the id and gives true; a filled slot gives false, even when it
            // already holds this same id. A type with no slot, such as a picture, gives false.
            bool canEdit = false;
            switch (objectType)
            {
                case Duco.TObjectType.kPeal:
                    if (!DucoNative.ValidId(editingPealNo))
                    {

                        DucoNative.AssignId(editingPealNo, objectId);
                        canEdit = true;
                    }
                    break;
                case Duco.TObjectType.kMethod:
                    if (!DucoNative.ValidId(editingMethodNo))
                    {

                        DucoNative.AssignId(editingMethodNo, objectId);
                        canEdit = true;
                    }
                    break;
                case Duco.TObjectType.kMethodSeries:
                    if (!DucoNative.ValidId(editingMethodSeriesNo))
                    {

                        DucoNative.AssignId(editingMethodSeriesNo, objectId);
                        canEdit = true;
                    }
                    break;
                case Duco.TObjectType.kTower:
                    if (!DucoNative.ValidId(editingTowerNo))
                    {

                        DucoNative.AssignId(editingTowerNo, objectId);
                        canEdit = true;
                    }
                    break;
                case Duco.TObjectType.kRinger:
                    if (!DucoNative.ValidId(editingRingerNo))
                    {

                        DucoNative.AssignId(editingRingerNo, objectId);
                        canEdit = true;
                    }
                    break;
                case Duco.TObjectType.kComposition:
                    if (!DucoNative.ValidId(editingCompositionNo))
                    {

                        DucoNative.AssignId(editingCompositionNo, objectId);
                        canEdit = true;
                    }
                    break;
                case Duco.TObjectType.kAssociation:
                    if (!DucoNative.ValidId(editingAssociationNo))
                    {

                        DucoNative.AssignId(editingAssociationNo, objectId);
                        canEdit = true;
                    }
                    break;
            }
            GC.KeepAlive(this);
            return canEdit;
        }
        public unsafe void CancelEdit(Duco.TObjectType objectType, Duco.ObjectId* objectId)
        {
            // An invalid id releases nothing.
            if (!DucoNative.ValidId(objectId))
            {
                GC.KeepAlive(this);
                return;
            }
            // A slot is cleared only when it holds this very id, so cancelling another object of
            // the same type leaves the current edit in place.
            switch (objectType)
            {
                case Duco.TObjectType.kPeal:
                    if (DucoNative.IdsEqual(objectId, editingPealNo))
                    {

                        DucoNative.ClearId(editingPealNo);
                    }
                    break;
                case Duco.TObjectType.kMethod:
                    if (DucoNative.IdsEqual(objectId, editingMethodNo))
                    {

                        DucoNative.ClearId(editingMethodNo);
                    }
                    break;
                case Duco.TObjectType.kMethodSeries:
                    if (DucoNative.IdsEqual(objectId, editingMethodSeriesNo))
                    {

                        DucoNative.ClearId(editingMethodSeriesNo);
                    }
                    break;
                case Duco.TObjectType.kTower:
                    if (DucoNative.IdsEqual(objectId, editingTowerNo))
                    {

                        DucoNative.ClearId(editingTowerNo);
                    }
                    break;
                case Duco.TObjectType.kRinger:
                    if (DucoNative.IdsEqual(objectId, editingRingerNo))
                    {

                        DucoNative.ClearId(editingRingerNo);
                    }
                    break;
                case Duco.TObjectType.kComposition:
                    if (DucoNative.IdsEqual(editingCompositionNo, objectId))
                    {

                        DucoNative.ClearId(editingCompositionNo);
                    }
                    break;
                case Duco.TObjectType.kAssociation:
                    if (DucoNative.IdsEqual(editingAssociationNo, objectId))
                    {

                        DucoNative.ClearId(editingAssociationNo);
                    }
                    break;
            }
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool NothingInEditMode()
        {
            // True only when all seven slots are empty.
            bool ret = (!DucoNative.ValidId(editingPealNo) &&
                    !DucoNative.ValidId(editingMethodNo) &&
                    !DucoNative.ValidId(editingMethodSeriesNo) &&
                    !DucoNative.ValidId(editingTowerNo) &&
                    !DucoNative.ValidId(editingRingerNo) &&
                    !DucoNative.ValidId(editingCompositionNo) &&
                    !DucoNative.ValidId(editingAssociationNo));
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FirstRinger(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            // This and the navigation methods below read the database field directly, so they
            // expect a database to exist; setIndex is passed to the native call as given.
            bool ret = DucoNative.FirstObject(DucoNative.RingersDatabase(database), objectId, setIndex);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LastRinger(Duco.ObjectId* objectId)
        {
            bool ret = DucoNative.LastObject(DucoNative.RingersDatabase(database), objectId, false);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindRinger(Duco.ObjectId* objectId, Duco.Ringer* returnRinger, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            // On a match the ringer is copied into the caller's ringer; on none it is left
            // unchanged and false is returned.
            var ringer = DucoNative.FindRinger(DucoNative.RingersDatabase(database), objectId, setIndex);
            if (ringer != null)
            {
                DucoNative.AssignRinger(returnRinger, ringer);
                GC.KeepAlive(this);
                return true;
            }
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool NextRinger(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.NextObject(DucoNative.RingersDatabase(database), objectId, forwards, setIndex);
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ForwardMultipleRingers(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards)
        {
            // Moves by MAX_ENTRIES in the given direction.
            bool ret = DucoNative.ForwardMultipleObjects(DucoNative.RingersDatabase(database), objectId, forwards, MAX_ENTRIES);
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FirstTower(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.FirstObject(DucoNative.TowersDatabase(database), objectId, setIndex);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LastTower(Duco.ObjectId* objectId)
        {
            bool ret = DucoNative.LastObject(DucoNative.TowersDatabase(database), objectId, false);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool NextTower(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.NextObject(DucoNative.TowersDatabase(database), objectId, forwards, setIndex);
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ForwardMultipleTowers(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards)
        {
            bool ret = DucoNative.ForwardMultipleObjects(DucoNative.TowersDatabase(database), objectId, forwards, MAX_ENTRIES);
            GC.KeepAlive(this);
            return ret;
        }
        public unsafe UInt32 NumberOfBellsRungInTower(Duco.ObjectId* towerId)
        {
            // The count comes from the performances store, not from the towers store.
            UInt32 ret = DucoNative.NumberOfBellsRungInTower(DucoNative.PealsDatabase(database), towerId);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MergeTowerRings(Duco.ObjectId* towerId, Duco.Tower* otherTower)
        {
            bool ret = DucoNative.MergeTowerRings(DucoNative.TowersDatabase(database), towerId, otherTower);
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FirstMethod(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.FirstObject(DucoNative.MethodsDatabase(database), objectId, setIndex);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LastMethod(Duco.ObjectId* objectId)
        {
            bool ret = DucoNative.LastObject(DucoNative.MethodsDatabase(database), objectId, false);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindMethod(UInt32 noOfBells, NativeString* placeNotation, Duco.Method* theMethod)
        {
            // Finds a method by stage and place notation rather than by id; a match is copied into
            // theMethod, and a miss leaves it unchanged.
            Duco.Method* method = DucoNative.FindMethod(DucoNative.MethodsDatabase(database), noOfBells, placeNotation);
            if (method != null)
            {
                DucoNative.AssignMethod(theMethod, method);
                GC.KeepAlive(this);
                return true;
            }
            else
            {
                return false;
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindMethod(Duco.ObjectId* objectId, Duco.Method* theMethod, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            Duco.Method* method = DucoNative.FindMethod(DucoNative.MethodsDatabase(database), objectId, setIndex);
            if (method != null)
            {
                DucoNative.AssignMethod(theMethod, method);
                GC.KeepAlive(this);
                return true;
            }
            else
            {
                return false;
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool NextMethod(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.NextObject(DucoNative.MethodsDatabase(database), objectId, forwards, setIndex);
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ForwardMultipleMethods(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards)
        {
            bool ret = DucoNative.ForwardMultipleObjects(DucoNative.MethodsDatabase(database), objectId, forwards, MAX_ENTRIES);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool UpdateNotation(Duco.ObjectId* methodId, NativeString* newFullNotation)
        {
            bool ret = DucoNative.UpdateNotation(DucoNative.MethodsDatabase(database), methodId, newFullNotation);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetNumberOfLeads(Duco.ObjectId* methodId, UInt32 noOfLeads)
        {
            bool ret = DucoNative.SetNumberOfLeads(DucoNative.MethodsDatabase(database), methodId, noOfLeads);
            GC.KeepAlive(this);
            return ret;
        }
        public unsafe UInt32 HighestValidOrderNumber()
        {
            UInt32 ret = DucoNative.HighestValidOrderNumber(DucoNative.MethodsDatabase(database));
            GC.KeepAlive(this);
            return ret;
        }
        public unsafe UInt32 LowestValidOrderNumber(Duco.ObjectId* towerId, Duco.ObjectId* ringId)
        {
            // This overload asks the performances store for a tower and ring; the overload below
            // asks the methods store.
            UInt32 ret = DucoNative.LowestValidOrderNumber(DucoNative.PealsDatabase(database), towerId, ringId);
            GC.KeepAlive(this);
            return ret;
        }
        public unsafe UInt32 LowestValidOrderNumber()
        {
            UInt32 ret = DucoNative.LowestValidOrderNumber(DucoNative.MethodsDatabase(database));
            GC.KeepAlive(this);
            return ret;
        }
        public unsafe void GetAllMethodOrders(MethodOrderList* methodOrders)
        {
            DucoNative.GetAllMethodOrders(DucoNative.MethodsDatabase(database), methodOrders);
            GC.KeepAlive(this);
        }
        public unsafe void GetAllOrders(OrderList* orders)
        {
            DucoNative.GetAllOrders(DucoNative.MethodsDatabase(database), orders);
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FirstPeal(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.FirstObject(DucoNative.PealsDatabase(database), objectId, setIndex);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LastPeal(Duco.ObjectId* objectId)
        {
            bool ret = DucoNative.LastObject(DucoNative.PealsDatabase(database), objectId, false);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindPeal(Duco.ObjectId* objectId, Duco.Peal* thePeal, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            // A miss leaves thePeal unchanged.
            Duco.Peal* peal = DucoNative.FindPeal(DucoNative.PealsDatabase(database), objectId, setIndex);
            if (peal == null)
            {
                GC.KeepAlive(this);
                return false;
            }

            DucoNative.AssignPeal(thePeal, peal);
            GC.KeepAlive(this);
            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool NextPeal(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.NextObject(DucoNative.PealsDatabase(database), objectId, forwards, setIndex);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ForwardMultiplePeals(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards)
        {
            bool ret = DucoNative.ForwardMultipleObjects(DucoNative.PealsDatabase(database), objectId, forwards, MAX_ENTRIES);
            GC.KeepAlive(this);
            return ret;
        }
        public unsafe void GetAllComposersByPealCount(ComposerCountList* sortedComposerCounts, [MarshalAs(UnmanagedType.U1)] bool ignoreBracketed, Duco.StatisticFilters* filters)
        {
            DucoNative.GetAllComposersByPealCount(DucoNative.PealsDatabase(database), filters, ignoreBracketed, sortedComposerCounts);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindPealsWithUnpaidFees(Duco.ObjectId* feePayerId, Duco.ObjectId* associationId, UInt32 year, PealIdList* pealIds)
        {
            bool ret = DucoNative.FindPealsWithUnpaidFees(DucoNative.PealsDatabase(database), feePayerId, associationId, year, pealIds);
            GC.KeepAlive(this);
            return ret;
        }

        public unsafe string BellboardId(Duco.ObjectId* pealId)
        {
            // Looks up without moving the index; "" means no such performance.
            Duco.Peal* peal = DucoNative.FindPeal(DucoNative.PealsDatabase(database), pealId, false);
            if ((peal != null))
            {
                string ret = DucoUtils.ConvertString(DucoNative.BellBoardId(peal));
                GC.KeepAlive(this);
                return ret;
            }
            GC.KeepAlive(this);
            return "";
        }

        /// <summary>Fills site ids and Ringing World references from the performance site; returns how many peals changed.</summary>
        public unsafe ulong CheckBellBoardForUpdatedReferences(Duco.ProgressCallback* callback, bool rwPagesOnly, bool* cancellationFlag)
        {
            // Goes through Database(), so this creates an empty database where none exists, and
            // runs on the caller's thread.
            return BellboardSearchData.UpdateReferences(Database()->Data, callback, rwPagesOnly, cancellationFlag);
        }

        /// <summary>The dates (DateTime) of the first and the last performance; today where there are none.</summary>
        public unsafe void GetDateRange(ref ValueType firstDate, ref ValueType lastDate)
        {
            // Starting from the extremes, each valid date can lower first and raise last, and
            // performances with invalid dates are skipped. For example, 3 May 2001 and 9 June 1999
            // give 9 June 1999 and 3 May 2001.
            DateTime first = DateTime.MaxValue, last = DateTime.MinValue;
            foreach (PealData peal in Database()->peals.Data.Bodies<PealData>())
            {
                if (peal.date.Valid())
                {
                    first = peal.date.ToDateTime() < first ? peal.date.ToDateTime() : first;
                    last = peal.date.ToDateTime() > last ? peal.date.ToDateTime() : last;
                }
            }
            // With no valid dates both results are today. Each result is a DateTime boxed into the
            // ref ValueType argument, so callers must unbox it as DateTime.
            firstDate = first == DateTime.MaxValue ? DateTime.Today : first;
            lastDate = last == DateTime.MinValue ? DateTime.Today : last;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FirstMethodSeries(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.FirstObject(DucoNative.MethodSeriesDatabase(database), objectId, setIndex);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LastMethodSeries(Duco.ObjectId* objectId)
        {
            bool ret = DucoNative.LastObject(DucoNative.MethodSeriesDatabase(database), objectId, false);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindMethodSeries(Duco.ObjectId* objectId, Duco.MethodSeries* theSeries, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            Duco.MethodSeries* series = DucoNative.FindMethodSeries(DucoNative.MethodSeriesDatabase(database), objectId, setIndex);
            if (series != null)
            {
                DucoNative.AssignMethodSeries(theSeries, series);
                GC.KeepAlive(this);
                return true;
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool NextMethodSeries(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.NextObject(DucoNative.MethodSeriesDatabase(database), objectId, forwards, setIndex);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ForwardMultipleMethodSeries(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards)
        {
            bool ret = DucoNative.ForwardMultipleObjects(DucoNative.MethodSeriesDatabase(database), objectId, forwards, MAX_ENTRIES);
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindComposition(Duco.ObjectId* objectId, Duco.Composition* theComposition, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            Duco.Composition* composition = DucoNative.FindComposition(DucoNative.CompositionsDatabase(database), objectId, setIndex);
            if (composition == null)
            {
                GC.KeepAlive(this);
                return false;
            }

            DucoNative.AssignComposition(theComposition, composition);
            GC.KeepAlive(this);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FirstComposition(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.FirstObject(DucoNative.CompositionsDatabase(database), objectId, setIndex);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LastComposition(Duco.ObjectId* objectId)
        {
            bool ret = DucoNative.LastObject(DucoNative.CompositionsDatabase(database), objectId, false);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool NextComposition(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.NextObject(DucoNative.CompositionsDatabase(database), objectId, forwards, setIndex);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ForwardMultipleCompositions(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards)
        {
            bool ret = DucoNative.ForwardMultipleObjects(DucoNative.CompositionsDatabase(database), objectId, forwards, MAX_ENTRIES);
            GC.KeepAlive(this);
            return ret;
        }

        public unsafe string FindAssociationName(Duco.ObjectId* objectId)
        {
            // An id with no association gives the text "Missing Association" rather than an empty
            // string.
            Duco.Association* association = DucoNative.FindAssociation(DucoNative.AssociationsDatabase(database), objectId, false);
            if (association != null)
            {
                // This association exists on this database.
                string ret = DucoUtils.ConvertString(DucoNative.AssociationName(association));
                GC.KeepAlive(this);
                return ret;
            }
            GC.KeepAlive(this);
            return "Missing Association";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindAssociation(Duco.ObjectId* objectId, Duco.Association* theAssociation, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            Duco.Association* association = DucoNative.FindAssociation(DucoNative.AssociationsDatabase(database), objectId, setIndex);
            if (association == null)
            {
                GC.KeepAlive(this);
                return false;
            }

            DucoNative.AssignAssociation(theAssociation, association);
            GC.KeepAlive(this);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FirstAssociation(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.FirstObject(DucoNative.AssociationsDatabase(database), objectId, setIndex);
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LastAssociation(Duco.ObjectId* objectId)
        {
            bool ret = DucoNative.LastObject(DucoNative.AssociationsDatabase(database), objectId, false);
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool NextAssociation(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.NextObject(DucoNative.AssociationsDatabase(database), objectId, forwards, setIndex);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ForwardMultipleAssociation(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards)
        {
            // Associations move by 10, not by MAX_ENTRIES.
            bool ret = DucoNative.ForwardMultipleObjects(DucoNative.AssociationsDatabase(database), objectId, forwards, 10);
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FirstPicture(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.FirstObject(DucoNative.PicturesDatabase(database), objectId, setIndex);
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LastPicture(Duco.ObjectId* objectId)
        {
            bool ret = DucoNative.LastObject(DucoNative.PicturesDatabase(database), objectId, false);
            GC.KeepAlive(this);
            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool NextPicture(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards, [MarshalAs(UnmanagedType.U1)] bool setIndex)
        {
            bool ret = DucoNative.NextObject(DucoNative.PicturesDatabase(database), objectId, forwards, setIndex);
            GC.KeepAlive(this);
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ForwardMultiplePictures(Duco.ObjectId* objectId, [MarshalAs(UnmanagedType.U1)] bool forwards)
        {
            bool ret = DucoNative.ForwardMultipleObjects(DucoNative.PicturesDatabase(database), objectId, forwards, MAX_ENTRIES);
            GC.KeepAlive(this);
            return ret;
        }
        public unsafe UInt64 NumberOfObjects(Duco.TObjectType objectType)
        {
            // Touches are counted from the methods store and files from the pictures store. Any
            // type not listed gives UInt64.MaxValue, which is not a count.
            switch (objectType)
            {
                case Duco.TObjectType.kPeal:
                    {
                        UInt64 ret = DucoNative.NumberOfObjects(DucoNative.PealsDatabase(database));
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kMethod:
                    {
                        UInt64 ret = DucoNative.NumberOfObjects(DucoNative.MethodsDatabase(database));
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kMethodSeries:
                    {
                        UInt64 ret = DucoNative.NumberOfObjects(DucoNative.MethodSeriesDatabase(database));
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kTower:
                    {
                        UInt64 ret = DucoNative.NumberOfObjects(DucoNative.TowersDatabase(database));
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kRinger:
                    {
                        UInt64 ret = DucoNative.NumberOfObjects(DucoNative.RingersDatabase(database));
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kTouch:
                    {
                        UInt64 ret = DucoNative.NumberOfTouches(DucoNative.MethodsDatabase(database));
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kComposition:
                    {
                        UInt64 ret = DucoNative.NumberOfObjects(DucoNative.CompositionsDatabase(database));
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kFile:
                    {
                        UInt64 ret = DucoNative.NumberOfObjects(DucoNative.PicturesDatabase(database));
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kAssociation:
                    {
                        UInt64 ret = DucoNative.NumberOfObjects(DucoNative.AssociationsDatabase(database));
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.EOrderName:
                    // Stage names are counted from the settings, which goes through Database() and
                    // so creates an empty database where none exists.
                    return (UInt64)Settings()->Data.orderNames.Count;
            }
            return UInt64.MaxValue;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ObjectExists(Duco.TObjectType objectType, Duco.ObjectId* id)
        {
            // Touches and any type not listed give false.
            switch (objectType)
            {
                case Duco.TObjectType.kPeal:
                    {
                        bool ret = DucoNative.ObjectExists(DucoNative.PealsDatabase(database), id);
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kMethod:
                    {
                        bool ret = DucoNative.ObjectExists(DucoNative.MethodsDatabase(database), id);
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kMethodSeries:
                    {
                        bool ret = DucoNative.ObjectExists(DucoNative.MethodSeriesDatabase(database), id);
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kTower:
                    {
                        bool ret = DucoNative.ObjectExists(DucoNative.TowersDatabase(database), id);
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kRinger:
                    {
                        bool ret = DucoNative.ObjectExists(DucoNative.RingersDatabase(database), id);
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kTouch:
                    break;
                case Duco.TObjectType.kComposition:
                    {
                        bool ret = DucoNative.ObjectExists(DucoNative.CompositionsDatabase(database), id);
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kFile:
                    {
                        bool ret = DucoNative.ObjectExists(DucoNative.PicturesDatabase(database), id);
                        GC.KeepAlive(this);
                        return ret;
                    }
                case Duco.TObjectType.kAssociation:
                    {
                        bool ret = DucoNative.ObjectExists(DucoNative.AssociationsDatabase(database), id);
                        GC.KeepAlive(this);
                        return ret;
                    }
            }
            GC.KeepAlive(this);
            return false;
        }
        private void DisposeAll()
        {
            // Native memory is released first; the observer list is disposed only if it implements
            // IDisposable.
            ReleaseUnmanagedResources();
            IDisposable disposable = this.observerList as IDisposable;
            if (!(disposable is null))
                disposable.Dispose();
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Runs on the worker thread. An exception is logged and reported to the caller's callback
        /// as a failure of the load or save, so the worker's completion handler sees no error in
        /// e.Error. A null or non-DatabaseCallbackArgs argument ends up in the same path.
        /// </summary>
        protected void ProcessData(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            DatabaseCallbackArgs args = e.Argument as DatabaseCallbackArgs;
            try
            {
                if (args.Internalising())
                {
                    ProcessDataInternalise(worker, e);
                }
                else
                {
                    ProcessDataExternalise(worker, e);
                }
            }
            catch (Exception ex)
            {
                DucoUILog.PrintError("DatabaseManager::ProcessData");
                DucoUILog.PrintError(ex.ToString());
                // The failure takes the import flag as its direction; the code is ErrorUnreadable
                // for a load and ErrorNotWritten for a save.
                ImportExportFailed(import, import ? Duco.RingingDatabaseData.ErrorUnreadable : Duco.RingingDatabaseData.ErrorNotWritten);
            }
            GC.KeepAlive(this);
        }
        protected void HideBackupFile()
        {
            // The backup name follows the current file, so it tracks the name Externalise stored.
            string backupFile = BackupFileName();
            if (System.IO.File.Exists(backupFile))
            {
                try
                {
                    // SetAttributes replaces all attributes, so the file ends with Hidden alone. A
                    // failure is only logged, and the save is still reported as it finished.
                    System.IO.File.SetAttributes(backupFile, System.IO.FileAttributes.Hidden);
                }
                catch (Exception ex)
                {
                    DucoUILog.PrintError("DatabaseManager::HideBackupFile");
                    DucoUILog.PrintError(ex.ToString());
                }
            }
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
        {
            // With disposing, the observer list goes too; otherwise only native memory is
            // released.
            if (disposing)
            {
                this.DisposeAll();
            }
            else
            {
                this.ReleaseUnmanagedResources();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            // SuppressFinalize tells the runtime that no finaliser need run for this object now
            // that it is disposed.
            System.GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Window that owns the message boxes; set to the main window.
        /// </summary>
        private System.Windows.Forms.IWin32Window owner;

        /// <summary>
        /// Native progress callback built around this object and passed to every native load and
        /// save.
        /// </summary>
        private unsafe ImportExportProgressWrapper* progressWrapper;

        /// <summary>
        /// Managed settings over the configuration's data.
        /// </summary>
        private WindowsSettings settings;

        private unsafe Duco.DucoConfiguration* config;

        private Form1 mainForm;

        /// <summary>
        /// Observers told of every change by CallObservers, in the order they were added.
        /// </summary>
        private ArrayList observerList;

        /// <summary>
        /// Native database; null until CreateDatabase, Database() or Internalise makes it, and
        /// again after DeleteDatabase or release.
        /// </summary>
        private unsafe Duco.RingingDatabase* database;

        /// <summary>
        /// Path of the current file; "" when none has been chosen.
        /// </summary>
        private string databaseFilename;

        /// <summary>
        /// Runs one load or save at a time; IsBusy is the lock that every load, save and edit entry
        /// point checks.
        /// </summary>
        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Caller's callback from the latest Internalise or Externalise; reports are passed on to
        /// it and dropped while it is null.
        /// </summary>
        private unsafe Duco.ImportExportProgressCallback* importExportCallback;

        /// <summary>
        /// True for a load and false for a save, set before each worker run and left as it was once
        /// the run ends.
        /// </summary>
        private bool import;

        /// <summary>
        /// Set by ConvertStarted and cleared by ConvertComplete; while set, edits are refused.
        /// </summary>
        private bool importFromOtherFormatInProgress;

        /// <summary>
        /// Id of the performance in edit, or cleared when none; the six fields below do the same
        /// for their own types.
        /// </summary>
        private unsafe Duco.ObjectId* editingPealNo;

        private unsafe Duco.ObjectId* editingMethodNo;

        private unsafe Duco.ObjectId* editingMethodSeriesNo;

        private unsafe Duco.ObjectId* editingTowerNo;

        private unsafe Duco.ObjectId* editingRingerNo;

        private unsafe Duco.ObjectId* editingCompositionNo;

        private unsafe Duco.ObjectId* editingAssociationNo;
    }
}
