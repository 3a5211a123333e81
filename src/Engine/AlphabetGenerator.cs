using System;
using DucoUI;

namespace Duco
{
    /// <summary>Fills alphabets from the performances that pass statistic filters, oldest first.</summary>
    public unsafe struct AlphabetGenerator
    {
        private RingingDatabase* database;

        public static IntPtr Create(RingingDatabase* database)
        {
            AlphabetGenerator* generator = (AlphabetGenerator*)Module1.@new((ulong)sizeof(AlphabetGenerator));
            generator->database = database;
            return (IntPtr)generator;
        }

        /// <summary>
        /// Alphabets of the methods' names. With insideOnly, a performance where the filters'
        /// ringer rang the treble is left out, unless the method's treble is no hunt bell (a principle).
        /// </summary>
        public void Query(StatisticFilters* filters, bool uniqueMethods, bool insideOnly, AlphabetData* alphabets)
        {
            StatisticFiltersData data = filters->Data;
            uint ringer = Circling.Ringer(data);
            foreach ((uint id, PealData peal) in Circling.InDateOrder(data))
            {
                MethodData method = data.Method(peal);
                bool onTheTreble = ringer != ObjectId.InvalidId && peal.ringers.Exists(rung => rung.bell == 1 && rung.Rang(ringer));
                if (method != null && !(insideOnly && onTheTreble && new PlaceNotationData(method.placeNotation, method.order).LeadEnd().StartsWith("1")))
                    alphabets->Data.Add(peal.methodId, method.name, method.FullName(database->Data.Settings), id, uniqueMethods);
            }
        }

        /// <summary>Alphabets of the towers' towns (of the tower's name where it has no town).</summary>
        public static void Towers(ObjectDatabase* towers, StatisticFilters* filters, bool uniqueTowers, AlphabetData* alphabets)
        {
            foreach ((uint id, PealData peal) in Circling.InDateOrder(filters->Data))
            {
                TowerData tower = towers->Data.FindObject(peal.towerId) as TowerData;
                if (tower != null)
                    alphabets->Data.Add(peal.towerId, tower.city.Trim().Length > 0 ? tower.city : tower.name, tower.FullName(), id, uniqueTowers);
            }
        }
    }
}
