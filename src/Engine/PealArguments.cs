using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Duco
{
    /// <summary>The rules by which the arguments of a performance search match a performance.</summary>
    public static unsafe class PealArguments
    {
        /// <summary>Whether the value is less than (comparison below 0), equal to (0) or more than (above 0) the target.</summary>
        public static bool Compare(uint value, uint target, int comparison) => comparison < 0 ? value < target : comparison > 0 ? value > target : value == target;

        /// <summary>A time typed as hours and minutes ("3:02") or as minutes.</summary>
        public static bool ParseTime(string text, out uint minutes)
        {
            string[] parts = text.Trim().Split(':');
            uint hours = 0, rest = 0;
            bool valid = parts.Length <= 2 && uint.TryParse(parts[parts.Length - 1], out rest) && (parts.Length == 1 || uint.TryParse(parts[0], out hours));
            minutes = valid ? hours * 60 + rest : 0;
            return valid;
        }

        /// <summary>The bells of the ring rung; without a ring, of the tower; without a tower, the band's highest bell.</summary>
        public static uint NumberOfBells(PealData peal, RingingDatabaseData database)
        {
            TowerData tower = database.Towers.FindObject(peal.towerId) as TowerData;
            Ring ring = tower?.FindRing(peal.ringId);
            return ring != null ? ring.noOfBells : tower != null && tower.noOfBells > 0 ? tower.noOfBells : peal.ringers.Select(ringer => ringer.bell).DefaultIfEmpty(0u).Max();
        }

        /// <summary>Whether the performance was rung in the tower, or, with linked, in a tower linked to it either way.</summary>
        public static bool InTower(PealData peal, uint towerId, bool linked, RingingDatabaseData database)
        {
            if (peal.towerId == towerId)
                return true;
            TowerData rungIn = database.Towers.FindObject(peal.towerId) as TowerData, asked = database.Towers.FindObject(towerId) as TowerData;
            return linked && rungIn != null && asked != null && (rungIn.linkedTowerId == towerId || asked.linkedTowerId == peal.towerId);
        }

        /// <summary>Whether a ringer who passes the test rang a bell or strapped it; as strapper, only strapped it.</summary>
        public static bool Rang(PealData peal, Func<uint, bool> isRinger, bool asStrapper)
        {
            return peal.ringers.Any(ringer => isRinger(ringer.strapperId) || (!asStrapper && isRinger(ringer.ringerId)));
        }

        /// <summary>Whether the ringer's name on the day of the performance holds the text, whatever its case.</summary>
        public static bool Named(uint ringerId, PealData peal, string text, RingingDatabaseData database)
        {
            RingerData ringer = database.Ringers.FindObject(ringerId) as RingerData;
            PerformanceDate date = peal.date;
            return ringer != null && DatabaseSearchData.Contains(ringer.Name(&date), text);
        }

        public static bool ConductedBy(PealData peal, uint ringerId)
        {
            return peal.ringers.Any(ringer => (ringer.conductor && ringer.ringerId == ringerId) || (ringer.strapperConductor && ringer.strapperId == ringerId));
        }

        /// <summary>Whether another performance was rung on the same day in the same tower.</summary>
        public static bool Duplicate(PealData peal, RingingDatabaseData database)
        {
            return peal.date.Valid() && database.Peals.Bodies<PealData>().Any(other => other != peal && other.towerId == peal.towerId && other.date.ToDateTime() == peal.date.ToDateTime());
        }

        /// <summary>A full Ringing World reference: the issue and the page, as "5012.1234".</summary>
        public static bool FullRingingWorldReference(string reference) => Regex.IsMatch(reference.Trim(), @"^\d+\.\d+$");

        /// <summary>A spliced performance: of a method that stands for several, or with the methods rung listed.</summary>
        public static bool Spliced(PealData peal, RingingDatabaseData database)
        {
            return peal.multiMethods.Trim().Length > 0 || ((database.Methods.FindObject(peal.methodId) as MethodData)?.Spliced() ?? false);
        }

        /// <summary>
        /// Whether the performance was of the method; also spliced, whether the method is in its
        /// series or among the methods listed.
        /// </summary>
        public static bool OfMethod(PealData peal, uint methodId, bool alsoSpliced, RingingDatabaseData database)
        {
            MethodData method = database.Methods.FindObject(methodId) as MethodData;
            MethodSeriesData series = database.MethodSeries.FindObject(peal.methodSeriesId) as MethodSeriesData;
            return peal.methodId == methodId || (alsoSpliced && method != null && ((series?.methodIds.Contains(methodId) ?? false) || DatabaseSearchData.Contains(peal.multiMethods, method.name)));
        }

        public static uint TotalPaid(PealData peal) => (uint)peal.fees.Sum(fee => fee.amountPaid);

        /// <summary>
        /// The association's performances whose fees paid in all differ from what most of its
        /// performances with fees paid in that year.
        /// </summary>
        public static Func<PealData, bool> InconsistentFees(RingingDatabaseData database, uint associationId)
        {
            Dictionary<int, uint> usual = database.Peals.Bodies<PealData>().Where(peal => peal.associationId == associationId && peal.fees.Count > 0)
                .GroupBy(peal => peal.date.year).ToDictionary(year => year.Key, year => year.GroupBy(TotalPaid).OrderByDescending(total => total.Count()).First().Key);
            uint paid;
            return peal => peal.associationId == associationId && usual.TryGetValue(peal.date.year, out paid) && TotalPaid(peal) != paid;
        }
    }
}
