/*
 * Gives DatabaseManager pointer-based access to the engine's ringing database: most members either
 * read a field of a RingingDatabase or forward to one of its object stores, and a few answer
 * questions by scanning a store's record bodies with LINQ. Callers first take a store pointer from
 * one of the accessors, such as PealsDatabase or MethodsDatabase, and then pass it to the Find,
 * navigation and query members. ChangeMethod and MergeTowerRings write into record bodies and then
 * set that store's DataChanged flag, so the edit counts as a change. The Find members cast
 * whatever the store returns, so each must be given the store of its own record kind.
 */
using System.Collections.Generic;
using System.Linq;
using Duco;

namespace DucoUI
{
    /// <summary>
    /// DatabaseManager's way into the engine: each member forwards to the engine object it names.
    /// </summary>
    public static unsafe class DucoNative
    {
        /// <summary>
        /// The int size is widened to the ulong that the engine's allocator takes.
        /// </summary>
        public static void* AllocateMemory(int size) => Module1.@new((ulong)size);

        public static void FreeMemory(void* p, int size) => Module1.delete(p, (ulong)size);

        public static RingingDatabase* ConstructRingingDatabase(RingingDatabase* memory)
        {
            // The database is constructed in place, and the same pointer is returned so that
            // allocation and construction can be chained in one expression.
            memory->Construct();
            return memory;
        }

        public static void DestroyRingingDatabase(RingingDatabase* database) => database->Destroy();

        /// <summary>Empties the database; the flags keep its settings and mark it as changed.</summary>
        public static void ClearDatabase(RingingDatabase* database, bool keepSettings, bool markChanged) => database->Data.Clear(keepSettings, markChanged);

        public static bool DataChanged(RingingDatabase* database) => database->Data.DataChanged;

        public static void Internalise(RingingDatabase* database, string fileName, ImportExportProgressCallback* callback) => database->Data.Internalise(fileName, callback);

        public static void Externalise(RingingDatabase* database, string fileName, ImportExportProgressCallback* callback) => database->Data.Externalise(fileName, callback);

        public static string BackupFileName(string fileName) => RingingDatabaseData.BackupFileName(fileName);

        /// <summary>A rebuild renumbers the peals in date order; it is due when they are out of it.</summary>
        public static bool RebuildRecommended(RingingDatabase* database)
        {
            // Starts from an empty PerformanceDate, so the first peal is compared against whatever
            // ToDateTime makes of an empty date.
            PerformanceDate previous = new PerformanceDate();
            // Walks the peal bodies in the store's own order and stops at the first one dated
            // before its predecessor; for example, days 1, 3, 2 return true at the third peal.
            foreach (PealData peal in database->peals.Data.Bodies<PealData>())
            {
                if (peal.date.ToDateTime() < previous.ToDateTime())
                    return true;
                // The comparison is strict, so peals that share a date are never counted as out of
                // order.
                previous = peal.date;
            }
            return false;
        }

        public static bool RebuildChecksDisabled(DucoConfiguration* config) => config->Data.RebuildChecksDisabled;

        public static string DoveDataFile(DucoConfiguration* config) => config->Data.DoveDataFile;

        public static string XmlMethodCollectionFile(DucoConfiguration* config) => config->Data.XmlMethodCollectionFile;

        public static void ClearId(ObjectId* id) => id->Clear();

        /// <summary>
        /// A null pointer counts as invalid instead of being dereferenced.
        /// </summary>
        public static bool ValidId(ObjectId* id) => id != null && id->isValid();

        public static void AssignId(ObjectId* dest, ObjectId* src) => *dest = *src;

        /// <summary>
        /// Only the numeric ids are compared.
        /// </summary>
        public static bool IdsEqual(ObjectId* first, ObjectId* second) => first->objectId == second->objectId;

        public static ObjectDatabase* PealsDatabase(RingingDatabase* database) => &database->peals;

        public static ObjectDatabase* MethodsDatabase(RingingDatabase* database) => &database->methods;

        public static ObjectDatabase* MethodSeriesDatabase(RingingDatabase* database) => &database->methodSeries;

        public static ObjectDatabase* TowersDatabase(RingingDatabase* database) => &database->towers;

        public static ObjectDatabase* RingersDatabase(RingingDatabase* database) => &database->ringers;

        public static ObjectDatabase* CompositionsDatabase(RingingDatabase* database) => &database->compositions;

        public static ObjectDatabase* AssociationsDatabase(RingingDatabase* database) => &database->associations;

        public static ObjectDatabase* PicturesDatabase(RingingDatabase* database) => &database->pictures;

        public static bool FirstObject(ObjectDatabase* store, ObjectId* id, bool setIndex) => store->Data.First(id);

        public static bool LastObject(ObjectDatabase* store, ObjectId* id, bool setIndex) => store->Data.Last(id);

        public static bool NextObject(ObjectDatabase* store, ObjectId* id, bool forwards, bool setIndex) => store->Data.Next(id, forwards);

        public static bool ForwardMultipleObjects(ObjectDatabase* store, ObjectId* id, bool forwards, ulong count) => store->Data.ForwardMultiple(id, forwards, count);

        public static ulong NumberOfObjects(ObjectDatabase* store) => store->Data.Count;

        public static bool ObjectExists(ObjectDatabase* store, ObjectId* id) => store->Data.Exists(id);

        private static T Body<T>(ObjectDatabase* store, uint id) where T : RingingObject => (T)store->Data.FindObject(id);

        /// <summary>
        /// The result is cast without any check of the record's kind, so the store must be the
        /// ringers store.
        /// </summary>
        public static Ringer* FindRinger(ObjectDatabase* store, ObjectId* id, bool setIndex) => (Ringer*)store->Data.Find(id);

        public static void AssignRinger(Ringer* dest, Ringer* src) => RingingRecord.Assign(dest, src);

        public static Tower* FindTower(ObjectDatabase* store, ObjectId* id, bool setIndex) => (Tower*)store->Data.Find(id);

        public static void AssignTower(Tower* dest, Tower* src) => RingingRecord.Assign(dest, src);

        /// <summary>The ringer's name on the date (null: now), or "" for no such ringer.</summary>
        public static string RingerName(ObjectDatabase* ringers, ObjectId* id, PerformanceDate* date, bool surnameFirst = false)
        {
            // Looks the ringer up by its raw number; a missing ringer yields "" rather than null,
            // so callers can show the result directly.
            RingerData ringer = (RingerData)ringers->Data.FindObject(id->objectId);
            return ringer == null ? "" : ringer.Name(date, surnameFirst);
        }

        public static Peal* FindPeal(ObjectDatabase* store, ObjectId* id, bool setIndex) => (Peal*)store->Data.Find(id);

        public static void AssignPeal(Peal* dest, Peal* src) => RingingRecord.Assign(dest, src);

        public static string BellBoardId(Peal* peal) => peal->Data.bellBoardId;

        public static Method* FindMethod(ObjectDatabase* store, ObjectId* id, bool setIndex) => (Method*)store->Data.Find(id);

        /// <summary>The method of this stage with this place notation, or null.</summary>
        public static Method* FindMethod(ObjectDatabase* store, uint noOfBells, NativeString* placeNotation)
        {
            // A linear scan over every record; the first method whose stage and place notation
            // both match wins.
            foreach (System.IntPtr block in store->Data.Records)
            {
                RingingRecord* record = (RingingRecord*)block;
                MethodData method = (MethodData)record->Body;
                // The notation match is an exact string comparison, so a notation written
                // differently but meaning the same method is not found.
                if (method.order == noOfBells && method.placeNotation == placeNotation->Data)
                    return (Method*)record;
            }
            return null;
        }

        public static void AssignMethod(Method* dest, Method* src) => RingingRecord.Assign(dest, src);

        public static bool UpdateNotation(ObjectDatabase* store, ObjectId* methodId, NativeString* newFullNotation)
        {
            // Returns false, with no change made, when no method has this id.
            return ChangeMethod(store, methodId, method => method.placeNotation = newFullNotation->Data);
        }

        public static bool SetNumberOfLeads(ObjectDatabase* store, ObjectId* methodId, uint noOfLeads)
        {
            return ChangeMethod(store, methodId, method => method.numberOfLeads = noOfLeads);
        }

        private static bool ChangeMethod(ObjectDatabase* store, ObjectId* methodId, System.Action<MethodData> change)
        {
            // The shared path for method edits: it finds the body, applies the change and marks
            // the store as changed. A missing id returns false and leaves the flag as it was.
            MethodData method = (MethodData)store->Data.FindObject(methodId->objectId);
            if (method == null)
                return false;
            change(method);
            store->Data.DataChanged = true;
            return true;
        }

        /// <summary>The number of methods that are themselves several methods spliced.</summary>
        public static ulong NumberOfTouches(ObjectDatabase* methods) => (ulong)methods->Data.Bodies<MethodData>().Count(method => method.Spliced());

        /// <summary>
        /// DefaultIfEmpty(0) makes an empty store give 0 rather than having Max throw on an empty
        /// sequence.
        /// </summary>
        public static uint HighestValidOrderNumber(ObjectDatabase* methods) => methods->Data.Bodies<MethodData>().Select(method => method.order).DefaultIfEmpty(0u).Max();

        /// <summary>
        /// As with the highest stage, an empty store gives 0.
        /// </summary>
        public static uint LowestValidOrderNumber(ObjectDatabase* methods) => methods->Data.Bodies<MethodData>().Select(method => method.order).DefaultIfEmpty(0u).Min();

        /// <summary>The lowest stage rung in the peals at this tower, and on this ring where one is given.</summary>
        public static uint LowestValidOrderNumber(ObjectDatabase* peals, ObjectId* towerId, ObjectId* ringId)
        {
            // The database is captured so that each peal's method can be looked up in the methods
            // store.
            RingingDatabaseData database = peals->Data.Database;
            // An invalid ringId matches any ring. Peals whose method is missing or has stage 0 are
            // dropped before Min, so stages 8, 0 and 6 give 6; with nothing left, the result is 0.
            return peals->Data.Bodies<PealData>()
                .Where(peal => peal.towerId == towerId->objectId && (!ringId->isValid() || peal.ringId == ringId->objectId))
                .Select(peal => ((MethodData)database.Methods.FindObject(peal.methodId))?.order ?? 0u)
                .Where(order => order > 0).DefaultIfEmpty(0u).Min();
        }

        public static void GetAllMethodOrders(ObjectDatabase* methods, MethodOrderList* methodOrders)
        {
            // The list is cleared first so it holds only this call's result. Stages 8, 6, 8 and 10
            // come out as 6, 8, 10.
            methodOrders->Data.Clear();
            methodOrders->Data.AddRange(methods->Data.Bodies<MethodData>().Select(method => method.order).Distinct().OrderBy(order => order));
        }

        /// <summary>Every stage the database has a name for.</summary>
        public static void GetAllOrders(ObjectDatabase* methods, OrderList* orders)
        {
            orders->Data.Clear();
            // The keys are added in the order they enumerate and are not sorted here.
            orders->Data.AddRange(methods->Data.Database.Settings.orderNames.Keys);
        }

        /// <summary>The largest number of bells rung in a peal at this tower.</summary>
        public static uint NumberOfBellsRungInTower(ObjectDatabase* peals, ObjectId* towerId)
        {
            // A missing tower gives 0.
            TowerData tower = (TowerData)peals->Data.Database.Towers.FindObject(towerId->objectId);
            if (tower == null)
                return 0;
            // Each peal's ring is looked up on the tower, and a peal whose ring is not on the
            // tower counts as 0 bells. The result is the largest count over the tower's peals.
            return peals->Data.Bodies<PealData>().Where(peal => peal.towerId == towerId->objectId)
                .Select(peal => tower.rings.FirstOrDefault(ring => ring.id == peal.ringId)?.noOfBells ?? 0u)
                .DefaultIfEmpty(0u).Max();
        }

        /// <summary>Adds to the tower every ring of the other tower that it lacks.</summary>
        public static bool MergeTowerRings(ObjectDatabase* towers, ObjectId* towerId, Tower* otherTower)
        {
            TowerData tower = (TowerData)towers->Data.FindObject(towerId->objectId);
            if (tower == null)
                return false;
            foreach (Ring ring in otherTower->Data.rings)
            {
                // A ring counts as already present when its bell list matches in order; its name
                // and tenor are not compared.
                if (!tower.rings.Any(existing => existing.bells.SequenceEqual(ring.bells)))
                {
                    // The new id is one above the highest existing id, or 0 for a tower with no
                    // rings, so ids 0 and 2 give 3. The bell list is copied so the two towers do
                    // not share it.
                    Ring copy = new Ring { id = tower.rings.Select(r => r.id + 1).DefaultIfEmpty(0u).Max(), name = ring.name, noOfBells = ring.noOfBells, bells = new List<uint>(ring.bells), tenorWeight = ring.tenorWeight, tenorKey = ring.tenorKey };
                    tower.rings.Add(copy);
                }
            }
            // The store is marked as changed even when every ring was already present and nothing
            // was added.
            towers->Data.DataChanged = true;
            return true;
        }

        /// <summary>Composers by the number of peals (that the filters include), most first.</summary>
        public static void GetAllComposersByPealCount(ObjectDatabase* peals, StatisticFilters* filters, bool ignoreBracketed, ComposerCountList* sortedComposerCounts)
        {
            // The list is cleared so it holds only this call's counts.
            sortedComposerCounts->Data.Clear();
            // Empty composers are skipped, and with ignoreBracketed so are names starting with
            // "(". Names are grouped by exact string, and ties are broken alphabetically: A 3, B
            // 5, C 3 sorts as B, A, C.
            sortedComposerCounts->Data.AddRange(peals->Data.Bodies<PealData>()
                .Where(peal => filters->Data.Includes(peal) && peal.composer.Length > 0 && !(ignoreBracketed && peal.composer.StartsWith("(")))
                .GroupBy(peal => peal.composer)
                .Select(group => new KeyValuePair<string, uint>(group.Key, (uint)group.Count()))
                .OrderByDescending(pair => pair.Value).ThenBy(pair => pair.Key));
        }

        /// <summary>
        /// The peals of that year (0: any) and association (none: any) with a bell of this fee
        /// payer (none: any) that is not paid for.
        /// </summary>
        public static bool FindPealsWithUnpaidFees(ObjectDatabase* peals, ObjectId* feePayerId, ObjectId* associationId, uint year, PealIdList* pealIds)
        {
            // The list is cleared first, so a call that finds nothing leaves it empty.
            pealIds->Data.Clear();
            foreach (System.IntPtr block in peals->Data.Records)
            {
                RingingRecord* record = (RingingRecord*)block;
                PealData peal = (PealData)record->Body;
                // All three tests must pass: year 0 matches any year, an invalid association
                // matches any association, and at least one fee must have nothing paid and a
                // matching payer, where an invalid payer matches any.
                if ((year == 0 || peal.date.year == year) &&
                    (!associationId->isValid() || peal.associationId == associationId->objectId) &&
                    peal.fees.Any(fee => fee.amountPaid == 0 && (!feePayerId->isValid() || fee.feePayerId == feePayerId->objectId)))
                {
                    // Each peal is added once, however many of its fees are unpaid.
                    pealIds->Data.Add(record->objectId.objectId);
                }
            }
            // True only when at least one peal was found.
            return pealIds->Data.Count > 0;
        }

        public static MethodSeries* FindMethodSeries(ObjectDatabase* store, ObjectId* id, bool setIndex) => (MethodSeries*)store->Data.Find(id);

        public static void AssignMethodSeries(MethodSeries* dest, MethodSeries* src) => RingingRecord.Assign(dest, src);

        public static Composition* FindComposition(ObjectDatabase* store, ObjectId* id, bool setIndex) => (Composition*)store->Data.Find(id);

        public static void AssignComposition(Composition* dest, Composition* src) => RingingRecord.Assign(dest, src);

        public static Association* FindAssociation(ObjectDatabase* store, ObjectId* id, bool setIndex) => (Association*)store->Data.Find(id);

        public static string AssociationName(Association* association) => association->Data.name;

        public static void AssignAssociation(Association* dest, Association* src) => RingingRecord.Assign(dest, src);
    }
}
