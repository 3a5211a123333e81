using System;
using System.Collections.Generic;
using System.Linq;

namespace Duco
{
    /// <summary>
    /// How many times a ringer rang each bell of a tower or method, over performances added
    /// oldest first, and when the circle of its bells first closed.
    /// </summary>
    public sealed class BellCircle
    {
        /// <summary>Per bell, the first bell first.</summary>
        public readonly uint[] counts;
        /// <summary>The bells a circle rings, numbered from 1.</summary>
        private readonly uint[] circleBells;
        public uint performances;
        public PerformanceDate firstPerformance;
        public PerformanceDate circledDate;

        public BellCircle(uint noOfBells, IEnumerable<uint> bellsOfTheCircle)
        {
            counts = new uint[noOfBells];
            circleBells = bellsOfTheCircle.ToArray();
        }

        /// <summary>A circle of every bell, 1 to noOfBells.</summary>
        public static BellCircle OfBells(uint noOfBells) => new BellCircle(noOfBells, Enumerable.Range(1, (int)noOfBells).Select(bell => (uint)bell));

        /// <summary>Adds a performance, rung no earlier than those added before, on these bells.</summary>
        public void Add(PealData peal, IEnumerable<uint> bells)
        {
            if (performances++ == 0)
                firstPerformance = peal.date;
            foreach (uint bell in bells.Distinct().Where(bell => bell >= 1 && bell <= counts.Length))
                ++counts[bell - 1];
            if (!circledDate.Valid() && TimesCircled() > 0)
                circledDate = peal.date;
        }

        /// <summary>How many times every bell of the circle has been rung: the least of their counts; none for a circle of no bells.</summary>
        public uint TimesCircled() => circleBells.Length == 0 ? 0 : circleBells.Min(bell => bell >= 1 && bell <= counts.Length ? counts[bell - 1] : 0);

        /// <summary>The count of each bell, then blanks up to the columns given.</summary>
        public object[] BellCounts(int noOfColumns) => counts.Cast<object>().Concat(Enumerable.Repeat((object)"", Math.Max(0, noOfColumns - counts.Length))).Take(noOfColumns).ToArray();

        /// <summary>The days from the first performance to the one that closed the circle.</summary>
        public ulong DaysToCircle() => (ulong)(circledDate.ToDateTime() - firstPerformance.ToDateTime()).Days;
    }
}
