using System;
using System.Collections.Generic;
using System.Linq;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>The method series and composition screens, driven through their controls as a user drives them, and the rules they rest on.</summary>
    [Collection("Forms")]
    public unsafe class SeriesTests
    {
        /// <summary>
        /// Ann, Bob, Cat and Dan; Cambridge, Yorkshire and Bristol Surprise Major and Plain Bob
        /// Minor; four peals of the three Major methods, and compositions by Ann and Dan and one
        /// with errors. With series, "Standard three" of the Major methods and "Mixed" of
        /// Cambridge and Plain Bob, which it says has three methods.
        /// </summary>
        internal static DatabaseManager Database(bool withSeries)
        {
            DatabaseManager database = new DatabaseManager(null);
            RingingDatabase* db = database.Database();
            foreach (string name in new[] { "Ann", "Bob", "Cat", "Dan" })
                DatabaseManagerTests.Add(&db->ringers, new RingerData { forename = name, surname = "Smith" });
            foreach (string name in new[] { "Cambridge", "Yorkshire", "Bristol" })
                DatabaseManagerTests.Add(&db->methods, new MethodData { name = name, type = "Surprise", order = 8 });
            DatabaseManagerTests.Add(&db->methods, new MethodData { name = "Plain", type = "Bob", order = 6 });
            Peal(db, new DateTime(2020, 1, 10), 1, 1, 2);
            Peal(db, new DateTime(2020, 5, 2), 2, 1, 2);
            Peal(db, new DateTime(2021, 3, 15), 3, 1, 3);
            Peal(db, new DateTime(2022, 6, 1), 1, 4, 2);
            DatabaseManagerTests.Add(&db->compositions, new CompositionData { name = "Middleton's", composerId = 1, methodId = 1, length = 5056 });
            DatabaseManagerTests.Add(&db->compositions, new CompositionData { name = "Pitman's No. 1", composerId = 4, methodId = 3, length = 5088, snapStart = true });
            DatabaseManagerTests.Add(&db->compositions, new CompositionData { name = "Unnamed", methodId = 2, length = 5024 });
            if (withSeries)
            {
                DatabaseManagerTests.Add(&db->methodSeries, new MethodSeriesData { name = "Standard three", noOfMethods = 3, singleOrder = true, methodIds = { 1, 2, 3 } });
                DatabaseManagerTests.Add(&db->methodSeries, new MethodSeriesData { name = "Mixed", noOfMethods = 3, methodIds = { 1, 4 } });
            }
            return database;
        }

        /// <summary>A peal of the method, conducted by the first ringer.</summary>
        private static void Peal(RingingDatabase* db, DateTime date, uint methodId, uint conductor, uint other)
        {
            DatabaseManagerTests.Add(&db->peals, new PealData { date = new PerformanceDate(date), methodId = methodId, changes = 5056, time = 180,
                ringers = { new PealRinger { bell = 1, ringerId = conductor, conductor = true }, new PealRinger { bell = 2, ringerId = other } } });
        }

        private static MethodSeriesData Series(DatabaseManager database, uint id) => (MethodSeriesData)database.Database()->methodSeries.Data.FindObject(id);

        /// <summary>
        /// A series is completed on the day the last of its methods is first rung; it is not while
        /// it lacks any of its number of methods or one is not rung. A performance rung as the
        /// series rings all its methods, and with a ringer only their performances count.
        /// </summary>
        [Fact]
        public void SeriesIsCompletedWhenEachOfItsMethodsIsRung()
        {
            using (DatabaseManager database = Database(true))
            {
                RingingDatabaseData data = database.Database()->Data;
                MethodSeriesData series = Series(database, 1);
                Func<uint, PerformanceDate> completed = ringerId => series.CompletedDate(series.PerformancesOfMethods(data, 1, ringerId));
                Assert.Equal(new DateTime(2021, 3, 15), completed(ObjectId.InvalidId).ToDateTime());
                Assert.Equal(new DateTime(2021, 3, 15), completed(1).ToDateTime());
                Assert.False(completed(2).Valid());
                Assert.Equal(1u, series.Remaining(series.PerformancesOfMethods(data, 1, 2)));

                series.noOfMethods = 4;
                Assert.False(completed(ObjectId.InvalidId).Valid());
                Assert.Equal(1u, series.Remaining(series.PerformancesOfMethods(data, 1, ObjectId.InvalidId)));
                series.noOfMethods = 3;

                DatabaseManagerTests.Add(&database.Database()->peals, new PealData { date = new PerformanceDate(new DateTime(2020, 2, 1)), methodSeriesId = 1, ringers = { new PealRinger { bell = 1, ringerId = 2 } } });
                Assert.Equal(new DateTime(2020, 2, 1), completed(ObjectId.InvalidId).ToDateTime());
                Assert.Equal(new DateTime(2020, 2, 1), completed(2).ToDateTime());
                Assert.False(Series(database, 2).CompletedDate(Series(database, 2).PerformancesOfMethods(data, 2, ObjectId.InvalidId)).Valid());
            }
        }

        [Fact]
        public void SingleStageSeriesTakesMethodsOfOneStageOnly()
        {
            using (DatabaseManager database = Database(true))
            {
                RingingDatabaseData data = database.Database()->Data;
                MethodSeries series = new MethodSeries();
                ObjectId id = new ObjectId(1);
                Assert.True(database.FindMethodSeries(&id, &series, false));
                Assert.False(series.Data.AddMethod(4, data));
                Assert.False(series.Data.AddMethod(2, data));
                Assert.True(series.setSingleOrder(false, database.Database()));
                Assert.True(series.Data.AddMethod(4, data));
                Assert.False(series.setSingleOrder(true, database.Database()));
                Assert.Equal("4 of 3 methods", series.Data.ErrorString(data));
                series.Destruct();
            }
        }
    }
}
