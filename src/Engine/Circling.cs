using System;
using System.Collections.Generic;
using System.Linq;

namespace Duco
{
    /// <summary>
    /// Circling: how many times the filters' ringer rang each bell of each tower or method, and
    /// when the circle closed. Where the filters pick no ringer, every ringer's bells count.
    /// </summary>
    public static class Circling
    {
        /// <summary>The performances that pass the filters, oldest first; those of one day in id order.</summary>
        public static List<(uint id, PealData peal)> InDateOrder(StatisticFiltersData filters) => filters.Performances().OrderBy(entry => entry.peal.date.ToDateTime()).ToList();

        public static uint Ringer(StatisticFiltersData filters) => filters.ringerEnabled ? filters.ringerId : ObjectId.InvalidId;

        /// <summary>The bells of the performance's ring that the ringer rang or strapped; every bell rung for no ringer.</summary>
        public static IEnumerable<uint> BellsRung(PealData peal, uint ringerId) => peal.ringers.Where(ringer => ringerId == ObjectId.InvalidId || ringer.Rang(ringerId)).Select(ringer => ringer.bell);

        /// <summary>The tower's bell (1 = its lightest) that a bell of the performance's ring is; the same number where the ring is not known.</summary>
        public static uint TowerBell(TowerData tower, PealData peal, uint bell)
        {
            List<uint> bells = tower.FindRing(peal.ringId)?.bells.OrderBy(towerBell => towerBell).ToList();
            return bells != null && bell >= 1 && bell <= bells.Count ? bells[(int)bell - 1] : bell;
        }

        /// <summary>Each tower the ringer rang in, by id, with the count of each of its bells.</summary>
        public static SortedDictionary<uint, BellCircle> Towers(StatisticFiltersData filters)
        {
            SortedDictionary<uint, BellCircle> circles = new SortedDictionary<uint, BellCircle>();
            uint ringer = Ringer(filters);
            foreach ((uint id, PealData peal) in InDateOrder(filters))
            {
                TowerData tower = filters.Database.Towers.FindObject(peal.towerId) as TowerData;
                if (tower != null)
                    Add(circles, peal.towerId, peal, BellsRung(peal, ringer).Select(bell => TowerBell(tower, peal, bell)), () => BellCircle.OfBells(tower.noOfBells));
            }
            return circles;
        }

        /// <summary>Each method the ringer rang, by id, with the count of each of its working bells.</summary>
        public static SortedDictionary<uint, BellCircle> Methods(StatisticFiltersData filters)
        {
            SortedDictionary<uint, BellCircle> circles = new SortedDictionary<uint, BellCircle>();
            uint ringer = Ringer(filters);
            foreach ((uint id, PealData peal) in InDateOrder(filters))
            {
                MethodData method = filters.Method(peal);
                if (method != null)
                    Add(circles, peal.methodId, peal, BellsRung(peal, ringer), () => BellCircle.OfBells(method.order));
            }
            return circles;
        }

        /// <summary>
        /// Each ringer of the performances (oldest first), by id, with the count of each bell of
        /// their towers; newCircle gives the bells to circle. With conductedOnly, a performance
        /// counts only for whoever conducted it.
        /// </summary>
        public static SortedDictionary<uint, BellCircle> Ringers(RingingDatabaseData database, IEnumerable<PealData> peals, bool conductedOnly, Func<BellCircle> newCircle)
        {
            SortedDictionary<uint, BellCircle> circles = new SortedDictionary<uint, BellCircle>();
            foreach (PealData peal in peals)
            {
                TowerData tower = database.Towers.FindObject(peal.towerId) as TowerData;
                foreach (uint ringer in peal.ringers.SelectMany(ringer => new[] { ringer.ringerId, ringer.strapperId }).Where(id => id != ObjectId.InvalidId).Distinct().ToList())
                {
                    if (!conductedOnly || peal.ringers.Exists(rung => (rung.conductor && rung.ringerId == ringer) || (rung.strapperConductor && rung.strapperId == ringer)))
                        Add(circles, ringer, peal, BellsRung(peal, ringer).Select(bell => tower == null ? bell : TowerBell(tower, peal, bell)), newCircle);
                }
            }
            return circles;
        }

        /// <summary>Each day of the year (month * 100 + day) that performances passing the filters were rung on, in any year: how many, and the year of the first.</summary>
        public static SortedDictionary<int, (uint count, int firstYear)> Days(StatisticFiltersData filters)
        {
            SortedDictionary<int, (uint count, int firstYear)> days = new SortedDictionary<int, (uint, int)>();
            foreach ((uint id, PealData peal) in InDateOrder(filters).Where(entry => entry.peal.date.Valid()))
            {
                int day = peal.date.month * 100 + peal.date.day;
                (uint count, int firstYear) rung;
                days[day] = days.TryGetValue(day, out rung) ? (rung.count + 1, rung.firstYear) : (1u, peal.date.year);
            }
            return days;
        }

        private static void Add(SortedDictionary<uint, BellCircle> circles, uint key, PealData peal, IEnumerable<uint> bells, Func<BellCircle> newCircle)
        {
            List<uint> rung = bells.ToList();
            if (rung.Count > 0)
            {
                BellCircle circle;
                if (!circles.TryGetValue(key, out circle))
                    circles[key] = circle = newCircle();
                circle.Add(peal, rung);
            }
        }
    }
}
