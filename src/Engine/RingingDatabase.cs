/*
 * Keeps a whole ringing database: a struct with a fixed layout that native-style code can hold,
 * and a managed body that owns eight object stores and the settings. Construct makes the body and
 * binds each store struct to the matching managed store, and Destroy undoes that; the struct is
 * usable only in between. The body answers queries about performances, and moves references from
 * one ringer or association id to another. It also saves to and loads from a binary file with a
 * tagged header. Both directions walk the stores in the one order Stores gives, so that the reader
 * meets records in the order the writer put them down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// The whole database: the handle of its body, then one store per kind of object and the
    /// database settings, so that a store's address can be handed out as ObjectDatabase*.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct RingingDatabase
    {
        private IntPtr handle;
        public ObjectDatabase peals;
        public ObjectDatabase methods;
        public ObjectDatabase methodSeries;
        public ObjectDatabase towers;
        public ObjectDatabase ringers;
        public ObjectDatabase compositions;
        public ObjectDatabase associations;
        public ObjectDatabase pictures;
        public DatabaseSettings settings;

        public RingingDatabaseData Data => NativeHandle.Get<RingingDatabaseData>(handle);

        /// <summary>
        /// fixed pins only for the statement, so the returned address stays usable only while this
        /// struct lives in memory that does not move, such as a block from native allocation.
        /// </summary>
        public ObjectDatabase* TowersDatabase()
        {
            fixed (ObjectDatabase* store = &towers)
                return store;
        }

        /// <summary>Constructs an empty database in this block.</summary>
        public void Construct()
        {
            // The body is made first because its constructor links every store back to it before
            // the store structs are bound to those stores.
            RingingDatabaseData data = new RingingDatabaseData();
            handle = NativeHandle.New(data);
            peals.Construct(data.Peals);
            methods.Construct(data.Methods);
            methodSeries.Construct(data.MethodSeries);
            towers.Construct(data.Towers);
            ringers.Construct(data.Ringers);
            compositions.Construct(data.Compositions);
            associations.Construct(data.Associations);
            pictures.Construct(data.Pictures);
            settings.Construct(data.Settings);
        }

        /// <summary>
        /// Each store struct is destructed before the body's handle is freed; the handle is then
        /// zeroed, so Construct must run again before Data is used.
        /// </summary>
        public void Destroy()
        {
            peals.Destruct();
            methods.Destruct();
            methodSeries.Destruct();
            towers.Destruct();
            ringers.Destruct();
            compositions.Destruct();
            associations.Destruct();
            pictures.Destruct();
            settings.Destruct();
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }

    /// <summary>
    /// The body of RingingDatabase: its stores, its settings and the database file.
    /// </summary>
    public sealed unsafe class RingingDatabaseData
    {
        /// <summary>
        /// Written into every file header; Internalise refuses a file whose version is higher, and
        /// treats version 0 as not a database.
        /// </summary>
        public const uint CurrentVersion = 1;
        /// <summary>
        /// These codes are what ImportExportFailed receives.
        /// </summary>
        public const int ErrorNotADatabase = 1;
        public const int ErrorUnreadable = 2;
        public const int ErrorNewerVersion = 3;
        public const int ErrorNotWritten = 4;
        /// <summary>
        /// The first bytes of every file Externalise writes; Internalise compares the file's first
        /// bytes with these.
        /// </summary>
        private static readonly byte[] FileTag = { (byte)'D', (byte)'U', (byte)'C', (byte)'O' };

        /// <summary>
        /// Each store gets its object type and a function that makes an empty body of that kind.
        /// </summary>
        public readonly ObjectDatabaseData Peals = new ObjectDatabaseData(TObjectType.kPeal, () => new PealData());
        public readonly ObjectDatabaseData Methods = new ObjectDatabaseData(TObjectType.kMethod, () => new MethodData());
        public readonly ObjectDatabaseData MethodSeries = new ObjectDatabaseData(TObjectType.kMethodSeries, () => new MethodSeriesData());
        public readonly ObjectDatabaseData Towers = new ObjectDatabaseData(TObjectType.kTower, () => new TowerData());
        public readonly ObjectDatabaseData Ringers = new ObjectDatabaseData(TObjectType.kRinger, () => new RingerData());
        public readonly ObjectDatabaseData Compositions = new ObjectDatabaseData(TObjectType.kComposition, () => new CompositionData());
        public readonly ObjectDatabaseData Associations = new ObjectDatabaseData(TObjectType.kAssociation, () => new AssociationData());
        public readonly ObjectDatabaseData Pictures = new ObjectDatabaseData(TObjectType.EPictureObject, () => new PictureData());
        public readonly DatabaseSettingsData Settings = new DatabaseSettingsData();

        public RingingDatabaseData()
        {
            // Stores lists every store, so each one can reach this database.
            foreach (ObjectDatabaseData store in Stores)
            {
                store.Database = this;
            }
        }

        /// <summary>The stores in the order the file holds them: what others refer to comes first.</summary>
        public ObjectDatabaseData[] Stores => new[] { Associations, Pictures, Ringers, Towers, Methods, MethodSeries, Compositions, Peals };

        public bool DataChanged
        {
            get
            {
                // |= rather than || so every store is visited; the result is true if the settings
                // or any store changed.
                bool changed = Settings.DataChanged;
                foreach (ObjectDatabaseData store in Stores)
                {
                    changed |= store.DataChanged;
                }
                return changed;
            }
        }

        /// <summary>
        /// Called only after a save or load succeeded.
        /// </summary>
        private void ChangesSaved()
        {
            Settings.DataChanged = false;
            foreach (ObjectDatabaseData store in Stores)
            {
                store.DataChanged = false;
            }
        }

        public ulong NumberOfObjects
        {
            get
            {
                // Settings are not counted. This sum is written into the file header and is the
                // denominator of progress percentages.
                ulong total = 0;
                foreach (ObjectDatabaseData store in Stores)
                {
                    total += store.Count;
                }
                return total;
            }
        }

        /// <summary>
        /// markChanged can only raise the settings' change flag; with false the flag keeps its
        /// value.
        /// </summary>
        public void Clear(bool keepSettings = false, bool markChanged = false)
        {
            foreach (ObjectDatabaseData store in Stores)
            {
                store.Clear();
            }
            if (!keepSettings)
            {
                Settings.Reset();
            }
            Settings.DataChanged |= markChanged;
        }

        /// <summary>The performances the ringer rang in, as ringer or strapper, in date order.</summary>
        public List<PealData> PerformancesOf(uint ringerId)
        {
            List<PealData> rung = Peals.Bodies<PealData>().Where(peal => peal.Rang(ringerId)).ToList();
            // List.Sort is not stable, so performances on the same date come back in no set order.
            rung.Sort((first, second) => first.date.ToDateTime().CompareTo(second.date.ToDateTime()));
            return rung;
        }

        /// <summary>The performances rung in the tower, in date order.</summary>
        public List<PealData> PerformancesIn(uint towerId) => Peals.Bodies<PealData>().Where(peal => peal.towerId == towerId).OrderBy(peal => peal.date.ToDateTime()).ToList();

        /// <summary>
        /// Puts the new ringer wherever the old one stands: on a bell or strapping it, paying a
        /// fee, as a composer, linked to another ringer or as the default ringer; then deletes the old one if asked.
        /// </summary>
        public void ReplaceRinger(uint oldId, uint newId, bool deleteOld)
        {
            // Only oldId is mapped; every other id passes through unchanged.
            Func<uint, uint> replace = id => id == oldId ? newId : id;
            foreach (PealData peal in Peals.Bodies<PealData>())
            {
                foreach (PealRinger ringer in peal.ringers)
                {
                    // Both slots are mapped, so the old ringer is replaced whether it rang or
                    // strapped.
                    ringer.ringerId = replace(ringer.ringerId);
                    ringer.strapperId = replace(ringer.strapperId);
                }
                foreach (PealFee fee in peal.fees)
                    fee.feePayerId = replace(fee.feePayerId);
            }
            foreach (CompositionData composition in Compositions.Bodies<CompositionData>())
            {
                composition.composerId = replace(composition.composerId);
            }
            // After mapping, a ringer's own id and duplicate links are dropped. For example, if
            // ringer 7 links [3, 5] and 3 is replaced by 7, [7, 5] becomes [5].
            foreach (IntPtr record in Ringers.Records)
            {
                RingerData ringer = (RingerData)((RingingRecord*)record)->Body;
                ringer.linkedRingerIds = ringer.linkedRingerIds.Select(replace).Where(id => id != ((RingingRecord*)record)->objectId.objectId).Distinct().ToList();
            }
            // The default ringer is kept as the text of its id, so the ids are compared as
            // strings.
            if (Settings.Get("DefaultRinger", "") == oldId.ToString())
                Settings.Set("DefaultRinger", newId.ToString());
            // Set even when no record held oldId.
            Peals.DataChanged = Compositions.DataChanged = Ringers.DataChanged = true;
            // Runs last, after every reference has been moved to newId.
            if (deleteOld)
                Ringers.Delete(oldId);
        }

        /// <summary>
        /// A copy of the database with its settings and every store, but of the performances only
        /// those with the ids. Clear frees its records.
        /// </summary>
        public RingingDatabaseData CopyWithPeals(ICollection<uint> pealIds)
        {
            // Round-trips through memory: the settings, then each store in Stores order, are
            // written and then read back into a fresh database. The progress actions do nothing.
            RingingDatabaseData copy = new RingingDatabaseData();
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(stream);
                Settings.Write(writer);
                foreach (ObjectDatabaseData store in Stores)
                    store.Write(writer, (record, done) => { });
                // The stream is rewound so the reader starts at the settings written first.
                stream.Position = 0;
                BinaryReader reader = new BinaryReader(stream);
                copy.Settings.Read(reader);
                foreach (ObjectDatabaseData store in copy.Stores)
                    store.Read(reader, (record, done) => { });
            }
            // ToList collects the ids first, so copy.Peals.Records is not enumerated while records
            // are being deleted from it.
            foreach (uint id in copy.Peals.Records.Select(record => ((RingingRecord*)record)->objectId.objectId).Where(id => !pealIds.Contains(id)).ToList())
                copy.Peals.Delete(id);
            return copy;
        }

        /// <summary>The performances rung for the association.</summary>
        public List<PealData> PerformancesOfAssociation(uint associationId) => Peals.Bodies<PealData>().Where(peal => peal.associationId == associationId).ToList();

        /// <summary>
        /// Puts the new association wherever the old one stands: on every performance, and in the
        /// links of every association; the old one stays, with no performances.
        /// </summary>
        public void ReplaceAssociation(uint oldId, uint newId, ProgressCallback* callback)
        {
            // Step gets (done + 1) * 100 / count; for 3 performances that is 33, 66, then 100.
            // With none, the loop never divides.
            callback->Initialised();
            List<PealData> peals = Peals.Bodies<PealData>().ToList();
            for (int done = 0; done < peals.Count; ++done)
            {
                if (peals[done].associationId == oldId)
                    peals[done].associationId = newId;
                callback->Step((done + 1) * 100 / peals.Count);
            }
            foreach (IntPtr record in Associations.Records)
            {
                AssociationData association = (AssociationData)((RingingRecord*)record)->Body;
                // Same rule as ringer links: a record's own id and duplicates are removed after
                // the mapping.
                association.linkedAssociationIds = association.linkedAssociationIds.Select(id => id == oldId ? newId : id).Where(id => id != ((RingingRecord*)record)->objectId.objectId).Distinct().ToList();
            }
            // The old association record is not deleted.
            Peals.DataChanged = Associations.DataChanged = true;
            callback->Complete();
        }

        /// <summary>The hidden copy of a database file, kept beside it.</summary>
        public static string BackupFileName(string fileName)
        {
            // For data/main.duc this gives data/.main.duc.bak, in the same directory as the file.
            return Path.Combine(Path.GetDirectoryName(fileName), "." + Path.GetFileName(fileName) + ".bak");
        }

        /// <summary>
        /// Saves every store to the file, keeping the file it replaces as the backup copy.
        /// </summary>
        public void Externalise(string fileName, ImportExportProgressCallback* callback)
        {
            // Counted once, before writing; it goes into the header and sets the percentages.
            ulong total = NumberOfObjects;
            callback->InitialisingImportExport(false, CurrentVersion, total);
            try
            {
                // The file is written under a .new name first, so a failure while writing leaves
                // the existing file untouched.
                string newFile = fileName + ".new";
                using (BinaryWriter writer = new BinaryWriter(File.Create(newFile)))
                {
                    // Header order: tag, version, object total, then settings, then the stores.
                    // Internalise reads in this same order.
                    writer.Write(FileTag);
                    writer.Write(CurrentVersion);
                    writer.Write(total);
                    Settings.Write(writer);
                    ulong done = 0;
                    foreach (ObjectDatabaseData store in Stores)
                    {
                        // done counts across every store, so the percentage climbs over the whole
                        // file and not per store.
                        store.Write(writer, (record, ofThisType) => callback->ObjectProcessed(false, store.ObjectType, &((RingingRecord*)record)->objectId, ofThisType, Percent(++done, total)));
                    }
                }
                // The old file overwrites any earlier backup before the new file is moved into its
                // place.
                if (File.Exists(fileName))
                {
                    File.Copy(fileName, BackupFileName(fileName), true);
                    File.Delete(fileName);
                }
                File.Move(newFile, fileName);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                DucoUILog.PrintError(ex.ToString());
                callback->ImportExportFailed(false, ErrorNotWritten);
                return;
            }
            // Flags are cleared only once the new file is in place.
            ChangesSaved();
            callback->ImportExportComplete(false);
        }

        /// <summary>
        /// Loads the stores from the file into this empty database. A file that is not a
        /// database, or is damaged, fails the load and leaves the database empty.
        /// </summary>
        public void Internalise(string fileName, ImportExportProgressCallback* callback)
        {
            // 0 means no error so far.
            int error = 0;
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
                {
                    byte[] tag = reader.ReadBytes(FileTag.Length);
                    // At end of file ReadBytes returns fewer bytes; then version stays 0 and the
                    // file counts as not a database. A full tag followed by a missing version
                    // throws instead and is counted as unreadable.
                    uint version = tag.Length == FileTag.Length ? reader.ReadUInt32() : 0;
                    // Comparing the Base64 text is equal exactly when the bytes are equal.
                    if (version == 0 || Convert.ToBase64String(tag) != Convert.ToBase64String(FileTag))
                    {
                        error = ErrorNotADatabase;
                    }
                    else if (version > CurrentVersion)
                    {
                        error = ErrorNewerVersion;
                    }
                    else
                    {
                        // The total comes from the header rather than being counted, so
                        // percentages rest on what the file claims.
                        ulong total = reader.ReadUInt64();
                        callback->InitialisingImportExport(true, version, total);
                        Settings.Read(reader);
                        ulong done = 0;
                        foreach (ObjectDatabaseData store in Stores)
                        {
                            store.Read(reader, (record, ofThisType) => callback->ObjectProcessed(true, store.ObjectType, &((RingingRecord*)record)->objectId, ofThisType, Percent(++done, total)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DucoUILog.PrintError(ex.ToString());
                error = ErrorUnreadable;
            }
            if (error != 0)
            {
                // Settings are reset too, so a partly loaded database ends empty. For header
                // errors, InitialisingImportExport was never called before the failure is
                // reported.
                Clear();
                callback->ImportExportFailed(true, error);
                return;
            }
            ChangesSaved();
            callback->ImportExportComplete(true);
        }

        /// <summary>
        /// A total of 0 gives 100 and avoids a division by zero; otherwise integer division, so 3
        /// of 8 gives 37.
        /// </summary>
        private static int Percent(ulong done, ulong total) => total == 0 ? 100 : (int)(done * 100 / total);
    }
}
