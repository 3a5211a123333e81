using System;
using System.Collections.Generic;
using System.Linq;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// Another database file read beside the open one, from which chosen performances are merged
    /// into the open one. The struct holds the handle of its body.
    /// </summary>
    public unsafe struct MergeDatabase
    {
        private IntPtr handle;

        public MergeDatabaseData Data => NativeHandle.Get<MergeDatabaseData>(handle);

        public void Construct(ProgressCallback* callback, RingingDatabase* database) => handle = NativeHandle.New(new MergeDatabaseData(callback, database->Data));

        public void Destroy()
        {
            Data.Other.Clear();
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }

    /// <summary>
    /// The body of MergeDatabase. A record of the other database matches one of the open database
    /// of the same kind and name (a ringer's name now; a tower's name, town and county; a
    /// method's name, type and stage; a picture's image); merging a performance reuses the
    /// matches and adds copies of the records that have none.
    /// </summary>
    public sealed unsafe class MergeDatabaseData : ImportExportProgressCallbackUI
    {
        private readonly ProgressCallback* callback;
        private int readError;

        public MergeDatabaseData(ProgressCallback* callback, RingingDatabaseData target)
        {
            this.callback = callback;
            Target = target;
        }

        public RingingDatabaseData Target { get; }

        public RingingDatabaseData Other { get; } = new RingingDatabaseData();

        /// <summary>Reads the other database from the file; false where it cannot be read.</summary>
        public bool Read(string fileName)
        {
            Other.Clear();
            ImportExportProgressWrapper* wrapper = ImportExportProgressWrapper.Create(this);
            Other.Internalise(fileName, (ImportExportProgressCallback*)wrapper);
            ImportExportProgressWrapper.Delete(wrapper);
            return readError == 0;
        }

        public void InitialisingImportExport(bool internalising, uint versionNumber, ulong totalNumberOfObjects) => callback->Initialised();

        public void ObjectProcessed(bool internalising, TObjectType objectType, ObjectId* objectId, ulong objectsOfThisType, int percentComplete) => callback->Step(percentComplete);

        public void ImportExportComplete(bool internalising) => readError = 0;

        public void ImportExportFailed(bool internalising, int errorCode) => readError = errorCode;

        /// <summary>What a record is matched by, in lower case with single spaces; null for no such record.</summary>
        private static string MatchKey(RingingDatabaseData database, TObjectType type, uint id)
        {
            string key = null;
            switch (ObjectReferences.Store(database, type).FindObject(id))
            {
                case TowerData tower: key = tower.FullName(); break;
                case MethodData method: key = method.name + " " + method.type + " " + method.order; break;
                case RingerData ringer: key = ringer.Name(null); break;
                case MethodSeriesData series: key = series.name; break;
                case CompositionData composition: key = composition.name; break;
                case AssociationData association: key = association.name; break;
                case PictureData picture: key = Convert.ToBase64String(picture.imageData); break;
            }
            return key == null ? null : string.Join(" ", key.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).ToLowerInvariant();
        }

        /// <summary>The id in one database of the record that matches a record of the other; InvalidId for none.</summary>
        public static uint FindMatch(RingingDatabaseData from, RingingDatabaseData into, TObjectType type, uint id)
        {
            string key = MatchKey(from, type, id);
            return key == null ? ObjectId.InvalidId : ObjectReferences.Store(into, type).Ids.Where(candidate => MatchKey(into, type, candidate) == key).DefaultIfEmpty(ObjectId.InvalidId).First();
        }

        /// <summary>The ring of the tower with the same bells (else the same name and number of bells); InvalidId for none.</summary>
        private static uint FindRing(TowerData tower, Ring ring)
        {
            Ring match = tower.rings.FirstOrDefault(other => ring.bells.Count > 0 ? other.bells.SequenceEqual(ring.bells) : other.noOfBells == ring.noOfBells && other.name == ring.name);
            return match?.id ?? ObjectId.InvalidId;
        }

        /// <summary>Whether the open database holds the performance: one on the same date, at the matching tower, in the matching method.</summary>
        public bool Held(uint otherPealId)
        {
            PealData peal = (PealData)Other.Peals.FindObject(otherPealId);
            uint towerId = FindMatch(Other, Target, TObjectType.kTower, peal.towerId);
            uint methodId = FindMatch(Other, Target, TObjectType.kMethod, peal.methodId);
            return Target.Peals.Bodies<PealData>().Any(held => held.date.ToDateTime() == peal.date.ToDateTime() && held.towerId == towerId && held.methodId == methodId);
        }

        /// <summary>
        /// The other database's performances that the ringer rang in (no id: any), at a tower
        /// with the towerbase id ("": any), that the open database does not hold yet.
        /// </summary>
        public List<uint> Candidates(uint otherRingerId, string towerbaseId, out int alreadyHeld)
        {
            List<uint> found = Other.Peals.Ids.Where(id =>
            {
                PealData peal = (PealData)Other.Peals.FindObject(id);
                TowerData tower = (TowerData)Other.Towers.FindObject(peal.towerId);
                return (otherRingerId == ObjectId.InvalidId || peal.Rang(otherRingerId)) && (towerbaseId.Length == 0 || tower?.towerbaseId == towerbaseId);
            }).ToList();
            alreadyHeld = found.RemoveAll(Held);
            return found;
        }

        /// <summary>Adds the performances to the open database, with the records they use that it lacks.</summary>
        public void Merge(List<uint> otherPealIds)
        {
            callback->Initialised();
            int done = 0;
            foreach (uint otherId in otherPealIds)
            {
                PealData peal = (PealData)Other.Peals.FindObject(otherId).Clone();
                uint otherTowerId = peal.towerId;
                ObjectReferences.Remap(peal, Import);
                Ring ring = ((TowerData)Other.Towers.FindObject(otherTowerId))?.FindRing(peal.ringId);
                peal.ringId = ring == null ? ObjectId.InvalidId : ImportRing((TowerData)Target.Towers.FindObject(peal.towerId), ring);
                Target.Peals.Add(peal);
                callback->Step(++done * 100 / otherPealIds.Count);
            }
            callback->Complete();
        }

        /// <summary>The open database's match of the other's record, else a copy added to it (without its links to others of its kind).</summary>
        private uint Import(TObjectType type, uint otherId)
        {
            uint id = FindMatch(Other, Target, type, otherId);
            RingingObject original = ObjectReferences.Store(Other, type).FindObject(otherId);
            if (id != ObjectId.InvalidId || original == null)
                return id;
            RingingObject copy = original.Clone();
            (copy as RingerData)?.linkedRingerIds.Clear();
            (copy as AssociationData)?.linkedAssociationIds.Clear();
            if (copy is TowerData)
                ((TowerData)copy).linkedTowerId = ObjectId.InvalidId;
            ObjectReferences.Remap(copy, Import);
            return ObjectReferences.Store(Target, type).Add(copy);
        }

        private uint ImportRing(TowerData tower, Ring ring)
        {
            uint id = FindRing(tower, ring);
            if (id == ObjectId.InvalidId)
            {
                id = tower.rings.Select(existing => existing.id + 1).DefaultIfEmpty(0u).Max();
                tower.rings.Add(new Ring { id = id, name = ring.name, noOfBells = ring.noOfBells, bells = new List<uint>(ring.bells), tenorWeight = ring.tenorWeight, tenorKey = ring.tenorKey });
                Target.Towers.DataChanged = true;
            }
            return id;
        }
    }
}
