using System;
using System.Collections.Generic;
using System.Linq;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// A search of the database: the handle of its body, which holds the arguments.
    /// </summary>
    public unsafe struct DatabaseSearch
    {
        private IntPtr handle;

        public DatabaseSearch(RingingDatabase* database)
        {
            handle = NativeHandle.New(new DatabaseSearchData(database->Data));
        }

        public DatabaseSearchData Data => NativeHandle.Get<DatabaseSearchData>(handle);

        /// <summary>A new search over the database, in a block of its own that Destroy frees.</summary>
        public static DatabaseSearch* Create(RingingDatabase* database) => Methods.ConstructDatabaseSearch((DatabaseSearch*)Module1.@new((ulong)sizeof(DatabaseSearch)), database);

        public void Destroy()
        {
            Dispose();
            fixed (DatabaseSearch* self = &this)
                Module1.delete(self, (ulong)sizeof(DatabaseSearch));
        }

        public void SearchForMethodSeries(ProgressCallback* callback, AssociationIdList* foundIds, TObjectType type) => Data.Search(callback, foundIds, type);

        /// <summary>Frees the body and its arguments; the block belongs to whoever allocated it.</summary>
        public void Dispose()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }

    /// <summary>The body of a DatabaseSearch: the arguments an object must all match. With none, every object matches.</summary>
    public sealed unsafe class DatabaseSearchData
    {
        private readonly RingingDatabaseData database;
        private readonly List<Func<RingingObject, bool>> arguments = new List<Func<RingingObject, bool>>();

        public DatabaseSearchData(RingingDatabaseData database)
        {
            this.database = database;
        }

        public void AddArgument<T>(Func<T, bool> matches) where T : RingingObject
        {
            arguments.Add(found => found is T typed && matches(typed));
        }

        /// <summary>The database searched.</summary>
        public RingingDatabaseData Database => database;

        /// <summary>Takes over an argument a screen built: the search keeps its test and frees the argument's block.</summary>
        public void AddArgument(TSearchArgument* argument)
        {
            SearchArgument test = argument->Data;
            arguments.Add(found => test.Matches(found, database));
            NativeHandle.Free(argument->handle);
            DucoUI.Module1.delete(argument, (ulong)sizeof(TSearchArgument));
        }

        /// <summary>
        /// Fills the list with the id of each object of the type that matches every argument, in
        /// id order, telling the callback how far it has got.
        /// </summary>
        public void Search(ProgressCallback* callback, AssociationIdList* foundIds, TObjectType type)
        {
            ObjectDatabaseData store = database.Stores.First(candidate => candidate.ObjectType == type);
            callback->Initialised();
            foundIds->Data.Clear();
            ulong done = 0;
            int reported = 0;
            foreach (IntPtr block in store.Records)
            {
                RingingRecord* record = (RingingRecord*)block;
                if (arguments.All(matches => matches(record->Body)))
                    foundIds->Data.Add(record->objectId.objectId);
                int percent = (int)(++done * 100 / store.Count);
                if (percent != reported)
                    callback->Step(reported = percent);
            }
            callback->Complete();
        }

        /// <summary>Whether the field holds the text, whatever its case.</summary>
        public static bool Contains(string field, string text) => field.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;

        /// <summary>
        /// Whether one of the ringer's names, first or later, has a forename and a surname holding
        /// these texts; with akas, also whether the name the ringer is also known by holds both.
        /// </summary>
        public static bool RingerNameContains(RingerData ringer, string forename, string surname, bool withAkas)
        {
            IEnumerable<RingerName> names = ringer.names.Prepend(new RingerName { forename = ringer.forename, surname = ringer.surname });
            return names.Any(name => Contains(name.forename, forename) && Contains(name.surname, surname))
                || (withAkas && Contains(ringer.alsoKnownAs, forename) && Contains(ringer.alsoKnownAs, surname));
        }

        /// <summary>
        /// Whether two ringers' names now differ by so few letters changed, added or dropped that
        /// they may be one ringer entered twice: one letter in five, at least one and at most two,
        /// whatever the case.
        /// </summary>
        public static bool SimilarRingers(RingerData first, RingerData second)
        {
            string one = first.Name(null).ToLower(), other = second.Name(null).ToLower();
            return EditDistance(one, other) <= Math.Min(2, Math.Max(1, Math.Max(one.Length, other.Length) / 5));
        }

        private static int EditDistance(string one, string other)
        {
            int[] previous = Enumerable.Range(0, other.Length + 1).ToArray();
            for (int i = 1; i <= one.Length; ++i)
            {
                int[] current = new int[other.Length + 1];
                current[0] = i;
                for (int j = 1; j <= other.Length; ++j)
                    current[j] = Math.Min(Math.Min(previous[j], current[j - 1]) + 1, previous[j - 1] + (one[i - 1] == other[j - 1] ? 0 : 1));
                previous = current;
            }
            return previous[other.Length];
        }

        /// <summary>
        /// The towers linked to a tower: those it links to and those that link to it, and, unless
        /// only immediate links are asked for, all linked to those in turn. Not the tower itself.
        /// </summary>
        public HashSet<TowerData> LinkedTowers(uint towerId, bool immediateOnly)
        {
            List<RingingRecord> links = database.Towers.Records.Select(block => *(RingingRecord*)block).Where(record => ((TowerData)record.Body).linkedTowerId != ObjectId.InvalidId).ToList();
            HashSet<uint> found = new HashSet<uint> { towerId };
            int before;
            do
            {
                before = found.Count;
                uint[] reached = immediateOnly ? new[] { towerId } : found.ToArray();
                foreach (RingingRecord record in links)
                {
                    uint from = record.objectId.objectId, to = ((TowerData)record.Body).linkedTowerId;
                    if (reached.Contains(from) || reached.Contains(to))
                    {
                        found.Add(from);
                        found.Add(to);
                    }
                }
            } while (!immediateOnly && found.Count != before);
            found.Remove(towerId);
            return new HashSet<TowerData>(found.Select(id => database.Towers.FindObject(id)).OfType<TowerData>());
        }
    }
}
