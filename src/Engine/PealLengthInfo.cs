using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// The lengths of a set of performances: the longest and shortest by time, by changes and by
    /// changes per minute, the totals and averages, and the first and last, with the id of the
    /// performance behind each record. Only performances with a time count for time, with
    /// changes for changes, and with both for changes per minute.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct PealLengthInfo
    {
        public uint noOfPeals;
        public uint longestTime;
        public uint shortestTime;
        public ulong totalTime;
        public double averageTime;
        public uint mostChanges;
        public uint fewestChanges;
        public ulong totalChanges;
        public double averageChanges;
        public double fastestCPM;
        public double slowestCPM;
        public double averageCPM;
        public PerformanceDate firstDate;
        public PerformanceDate lastDate;
        private ObjectId longestPeal;
        private ObjectId shortestPeal;
        private ObjectId mostChangesPeal;
        private ObjectId fewestChangesPeal;
        private ObjectId fastestPeal;
        private ObjectId slowestPeal;
        private ObjectId firstPeal;
        private ObjectId lastPeal;

        public ObjectId* LongestPealId => Address(ref longestPeal);
        public ObjectId* ShortestPealId => Address(ref shortestPeal);
        public ObjectId* MostChangesPealId => Address(ref mostChangesPeal);
        public ObjectId* FewestChangesPealId => Address(ref fewestChangesPeal);
        /// <summary>The fastest: the most changes per minute.</summary>
        public ObjectId* FirstCPMId => Address(ref fastestPeal);
        public ObjectId* SlowestCPMId => Address(ref slowestPeal);
        public ObjectId* FirstPealId => Address(ref firstPeal);
        public ObjectId* LastPealId => Address(ref lastPeal);

        private static ObjectId* Address(ref ObjectId id)
        {
            fixed (ObjectId* address = &id)
                return address;
        }

        /// <summary>Works out every figure over these performances; with none, every id is none.</summary>
        public void Generate(IEnumerable<(uint id, PealData peal)> performances)
        {
            this = new PealLengthInfo();
            List<(uint id, PealData peal)> all = performances.ToList();
            noOfPeals = (uint)all.Count;
            List<(uint id, PealData peal)> timed = all.Where(entry => entry.peal.time > 0).OrderBy(entry => entry.peal.time).ToList();
            List<(uint id, PealData peal)> counted = all.Where(entry => entry.peal.changes > 0).OrderBy(entry => entry.peal.changes).ToList();
            List<(uint id, PealData peal)> paced = timed.Where(entry => entry.peal.changes > 0).OrderBy(entry => Speed(entry.peal)).ToList();
            List<(uint id, PealData peal)> dated = all.Where(entry => entry.peal.date.Valid()).OrderBy(entry => entry.peal.date.ToDateTime()).ToList();
            (uint id, PealData peal) shortest = Pick(timed, true), longest = Pick(timed, false), fewest = Pick(counted, true), most = Pick(counted, false);
            (uint id, PealData peal) slowest = Pick(paced, true), fastest = Pick(paced, false), first = Pick(dated, true), last = Pick(dated, false);
            shortestPeal = new ObjectId(shortest.id);
            longestPeal = new ObjectId(longest.id);
            fewestChangesPeal = new ObjectId(fewest.id);
            mostChangesPeal = new ObjectId(most.id);
            slowestPeal = new ObjectId(slowest.id);
            fastestPeal = new ObjectId(fastest.id);
            firstPeal = new ObjectId(first.id);
            lastPeal = new ObjectId(last.id);
            shortestTime = shortest.peal?.time ?? 0;
            longestTime = longest.peal?.time ?? 0;
            fewestChanges = fewest.peal?.changes ?? 0;
            mostChanges = most.peal?.changes ?? 0;
            slowestCPM = Speed(slowest.peal);
            fastestCPM = Speed(fastest.peal);
            firstDate = first.peal?.date ?? new PerformanceDate();
            lastDate = last.peal?.date ?? new PerformanceDate();
            totalTime = (ulong)timed.Sum(entry => (long)entry.peal.time);
            totalChanges = (ulong)counted.Sum(entry => (long)entry.peal.changes);
            averageTime = timed.Count == 0 ? 0 : (double)totalTime / timed.Count;
            averageChanges = counted.Count == 0 ? 0 : (double)totalChanges / counted.Count;
            double pacedTime = paced.Sum(entry => (double)entry.peal.time);
            averageCPM = pacedTime == 0 ? 0 : paced.Sum(entry => (double)entry.peal.changes) / pacedTime;
        }

        /// <summary>The first (or last) of the ordered list; no id and no performance for an empty list.</summary>
        private static (uint id, PealData peal) Pick(List<(uint id, PealData peal)> ordered, bool first)
        {
            return ordered.Count == 0 ? (ObjectId.InvalidId, null) : first ? ordered[0] : ordered[ordered.Count - 1];
        }

        /// <summary>Changes per minute; 0 for no performance.</summary>
        private static double Speed(PealData peal) => peal == null ? 0 : (double)peal.changes / peal.time;
    }
}
