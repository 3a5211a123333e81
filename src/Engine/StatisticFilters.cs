using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// Which performances a statistic counts; the struct holds the handle of its body. Copies of
    /// the struct share the body, so a screen and its filters dialog see the same filters.
    /// </summary>
    public unsafe struct StatisticFilters
    {
        private IntPtr handle;

        /// <summary>Filters that count every performance of the database but the withdrawn ones.</summary>
        public StatisticFilters(RingingDatabase* database)
        {
            handle = NativeHandle.New(new StatisticFiltersData());
            SetDatabase(database);
        }

        public StatisticFiltersData Data => NativeHandle.Get<StatisticFiltersData>(handle);

        /// <summary>Constructs default filters for the database in this block and returns it.</summary>
        public StatisticFilters* Construct(RingingDatabase* database)
        {
            this = new StatisticFilters(database);
            fixed (StatisticFilters* self = &this)
                return self;
        }

        public void SetDatabase(RingingDatabase* database) => Data.Database = database == null ? null : database->Data;

        public void Destruct()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }

        public void Dispose() => Destruct();

        /// <summary>Makes these filters a copy of the others.</summary>
        public void Assign(StatisticFilters* other) => Data.CopyFrom(other->Data);

        public void Copy(StatisticFilters* other) => Assign(other);

        /// <summary>Keeps the filters as they are now: clearing them goes back to these.</summary>
        public void CopyToArchive()
        {
            Data.archive = new StatisticFiltersData();
            Data.archive.CopyFrom(Data);
        }

        /// <summary>Whom the filters pick, for a printout's title: the ringer's name, or "".</summary>
        public string TheObjects() => Data.RingerName();

        /// <summary>A block for filters, not constructed yet.</summary>
        public static StatisticFilters* Alloc() => (StatisticFilters*)Module1.@new((ulong)sizeof(StatisticFilters));

        /// <summary>New default filters with no database yet.</summary>
        public static IntPtr Create() => (IntPtr)Alloc()->Construct(null);

        /// <summary>Destroys the filters, where they were constructed, and frees their block.</summary>
        public static void Delete(StatisticFilters* filters)
        {
            if (filters != null)
                filters->Destruct();
            Module1.delete(filters, (ulong)sizeof(StatisticFilters));
        }

        public static void Delete(IntPtr filters) => Delete((StatisticFilters*)filters);

        public static bool operator ==(StatisticFilters first, StatisticFilters second) => first.handle == second.handle;

        public static bool operator !=(StatisticFilters first, StatisticFilters second) => !(first == second);

        public override bool Equals(object other) => other is StatisticFilters && this == (StatisticFilters)other;

        public override int GetHashCode() => handle.GetHashCode();
    }

    /// <summary>How many performances were counted under one key, with their changes and time.</summary>
    public sealed class PerformanceTally
    {
        public uint count;
        public ulong changes;
        /// <summary>In minutes.</summary>
        public ulong time;

        public void Add(PealData peal)
        {
            ++count;
            changes += peal.changes;
            time += peal.time;
        }
    }

    /// <summary>
    /// The body of StatisticFilters: each filter and whether it is on. The defaults count every
    /// performance, on tower bells and handbells, but the withdrawn ones.
    /// </summary>
    public sealed unsafe class StatisticFiltersData
    {
        public bool startDateEnabled;
        public PerformanceDate startDate;
        public bool endDateEnabled;
        public PerformanceDate endDate;
        public bool associationEnabled;
        public uint associationId = ObjectId.InvalidId;
        public bool towerEnabled;
        public uint towerId = ObjectId.InvalidId;
        public bool includeLinkedTowers;
        public bool towerBells = true;
        public bool handBells = true;
        public bool methodEnabled;
        public uint methodId = ObjectId.InvalidId;
        public bool typeEnabled;
        public string type = "";
        public bool stageEnabled;
        public uint stage;
        public bool ringerEnabled;
        public uint ringerId = ObjectId.InvalidId;
        public bool includeLinkedRingers;
        public bool conductorEnabled;
        public uint conductorId = ObjectId.InvalidId;
        public bool includeWithdrawn;
        /// <summary>Leaves out the performances that are not withdrawn.</summary>
        public bool excludeValid;
        public bool excludeInvalidTimeOrChanges;
        internal StatisticFiltersData archive;

        public RingingDatabaseData Database { get; set; }

        /// <summary>Takes every filter of the others; the database stays.</summary>
        public void CopyFrom(StatisticFiltersData other)
        {
            foreach (FieldInfo field in typeof(StatisticFiltersData).GetFields())
                field.SetValue(this, field.GetValue(other));
        }

        /// <summary>Back to the kept filters, or to the defaults where none were kept.</summary>
        public void Reset() => CopyFrom(archive ?? new StatisticFiltersData());

        public MethodData Method(PealData peal) => (MethodData)Database?.Methods.FindObject(peal.methodId);

        /// <summary>Whether the performance passes every filter that is on.</summary>
        public bool Includes(PealData peal)
        {
            MethodData method = Method(peal);
            DateTime date = peal.date.ToDateTime();
            return (peal.withdrawn ? includeWithdrawn : !excludeValid)
                && !(excludeInvalidTimeOrChanges && (peal.time == 0 || peal.changes == 0))
                && (peal.handbell ? handBells : towerBells)
                && !(startDateEnabled && date < startDate.ToDateTime())
                && !(endDateEnabled && date > endDate.ToDateTime())
                && !(associationEnabled && peal.associationId != associationId && !Linked<AssociationData>(Database?.Associations, associationId, linked => linked.linkedAssociationIds.Contains(peal.associationId)))
                && !(towerEnabled && peal.towerId != towerId && !(includeLinkedTowers && (Linked<TowerData>(Database?.Towers, towerId, linked => linked.linkedTowerId == peal.towerId) || Linked<TowerData>(Database?.Towers, peal.towerId, linked => linked.linkedTowerId == towerId))))
                && !(methodEnabled && peal.methodId != methodId)
                && !(typeEnabled && method?.type != type)
                && !(stageEnabled && method?.order != stage)
                && !(ringerEnabled && !peal.Rang(ringerId) && !(includeLinkedRingers && Linked<RingerData>(Database?.Ringers, ringerId, linked => linked.linkedRingerIds.Exists(peal.Rang))))
                && !(conductorEnabled && !peal.ringers.Exists(ringer => (ringer.conductor && ringer.ringerId == conductorId) || (ringer.strapperConductor && ringer.strapperId == conductorId)));
        }

        /// <summary>Whether the object with this id is stored and answers the question.</summary>
        private static bool Linked<T>(ObjectDatabaseData store, uint id, Func<T, bool> question) where T : RingingObject
        {
            T found = store?.FindObject(id) as T;
            return found != null && question(found);
        }

        /// <summary>Whether someone conducted the performance (with a conductor filter on, Includes asks who).</summary>
        public static bool Conducted(PealData peal) => peal.ringers.Exists(ringer => ringer.conductor || ringer.strapperConductor);

        /// <summary>The ids and bodies of the performances that pass, in id order.</summary>
        public List<(uint id, PealData peal)> Performances()
        {
            return Database == null ? new List<(uint, PealData)>() : Database.Peals.Records.Select(Entry).Where(entry => Includes(entry.peal)).ToList();
        }

        private static (uint id, PealData peal) Entry(IntPtr block) => (((RingingRecord*)block)->objectId.objectId, (PealData)((RingingRecord*)block)->Body);

        /// <summary>The performances that pass, counted under each of the keys each gives, in key order.</summary>
        public SortedDictionary<TKey, PerformanceTally> TallyEach<TKey>(Func<PealData, IEnumerable<TKey>> keys)
        {
            SortedDictionary<TKey, PerformanceTally> tallies = new SortedDictionary<TKey, PerformanceTally>();
            foreach ((uint id, PealData peal) in Performances())
            {
                foreach (TKey key in keys(peal))
                {
                    PerformanceTally tally;
                    if (!tallies.TryGetValue(key, out tally))
                        tallies[key] = tally = new PerformanceTally();
                    tally.Add(peal);
                }
            }
            return tallies;
        }

        public SortedDictionary<TKey, PerformanceTally> Tally<TKey>(Func<PealData, TKey> key) => TallyEach(peal => new[] { key(peal) });

        /// <summary>The name of the ringer the filters pick, or "".</summary>
        public string RingerName()
        {
            RingerData ringer = ringerEnabled ? Database?.Ringers.FindObject(ringerId) as RingerData : null;
            return ringer == null ? "" : ringer.Name(null);
        }
    }
}
