/*
 * Tests renumbering and merging. Stages records what the progress callbacks report. Rebuild wraps
 * a Stages in a RenumberProgressWrapper held in memory from Module1.@new, runs
 * DatabaseRebuilder.Rebuild through it, and then disposes and frees it. The first test adds
 * records out of order and checks that, after rebuilding, the records are sorted and every id
 * stored elsewhere still names the same record. The second saves one database to a temporary file,
 * reads it into a merge with another, and checks which records are matched and which are copied.
 */
using System.Collections.Generic;
using System.Linq;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>The rules the renumbering and the merge rest on.</summary>
    [Collection("Forms")]
    public unsafe class RebuildAndMergeTests
    {
        /// <summary>
        /// Renumbering calls one of these interfaces and merging calls the other. Both completion
        /// methods set Completed, so one test class serves both tests.
        /// </summary>
        private class Stages : RenumberProgressCallbackUI, ProgressCallbackUI
        {
            /// <summary>
            /// Stages are kept in the order they were reported. The test checks only the first.
            /// </summary>
            public readonly List<RenumberProgressCallback.TRenumberStage> Seen = new List<RenumberProgressCallback.TRenumberStage>();
            public bool Completed;

            public void RenumberInitialised(RenumberProgressCallback.TRenumberStage newStage) => Seen.Add(newStage);
            public void RenumberStep(ulong progress, ulong total) { }
            public void RenumberComplete() => Completed = true;
            public void Initialised() { }
            public void Step(int progressPercent) { }
            public void Complete() => Completed = true;
        }

        private static void Rebuild(RingingDatabaseData data, Stages stages)
        {
            // The wrapper is built in 16 bytes from Module1.@new, and the same size is passed to
            // Module1.delete. Rebuild calls back through the wrapper, so Dispose and delete may
            // only follow it, in that order.
            RenumberProgressWrapper* wrapper = RenumberProgressWrapper.Construct((RenumberProgressWrapper*)Module1.@new(16), stages);
            DatabaseRebuilder.Rebuild(data, (RenumberProgressCallback*)wrapper);
            wrapper->Dispose();
            Module1.delete(wrapper, 16);
        }

        private static string Name(RingingDatabaseData data, uint ringerId) => ((RingerData)data.Ringers.FindObject(ringerId)).Name(null);

        [Fact]
        public void RebuildOrdersByPerformancesOrByNameAndKeepsEveryReference()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                RingingDatabase* db = database.Database();
                RingingDatabaseData data = db->Data;
                // The ringers get ids 1 Zed, 2 Amy and 3 Bob, each linked to ringer 1. Across the
                // two peals, Bob rings in both, Amy in one and Zed in none.
                foreach (string name in new[] { "Zed", "Amy", "Bob" })
                    DatabaseManagerTests.Add(&db->ringers, new RingerData { forename = name, surname = "Smith", linkedRingerIds = { 1 } });
                // The ids are Bristol 1 and Alnwick 2. The series lists them as 1 then 2, and the
                // composition names Amy as composer and Alnwick as method.
                DatabaseManagerTests.Add(&db->methods, new MethodData { name = "Bristol", order = 8 });
                DatabaseManagerTests.Add(&db->methods, new MethodData { name = "Alnwick", order = 8 });
                DatabaseManagerTests.Add(&db->methodSeries, new MethodSeriesData { name = "Two", methodIds = { 1, 2 } });
                DatabaseManagerTests.Add(&db->compositions, new CompositionData { name = "Comp", composerId = 2, methodId = 2 });
                // The 2021 peal is added before the 2019 one, so sorting by date must swap them.
                DatabaseManagerTests.Add(&db->peals, new PealData { date = new PerformanceDate(new System.DateTime(2021, 1, 1)), methodId = 2, ringers = { new PealRinger { bell = 1, ringerId = 3 } } });
                DatabaseManagerTests.Add(&db->peals, new PealData { date = new PerformanceDate(new System.DateTime(2019, 1, 1)), methodId = 2, compositionId = 1, ringers = { new PealRinger { bell = 1, ringerId = 3 }, new PealRinger { bell = 2, ringerId = 2 } } });
                // Setting 2 names Amy before the rebuild.
                data.Settings.Set("DefaultRinger", "2");

                Stages stages = new Stages();
                Rebuild(data, stages);
                Assert.True(stages.Completed);
                Assert.Equal(RenumberProgressCallback.TRenumberStage.PealSort, stages.Seen.First());
                Assert.Equal(new[] { 2019, 2021 }, data.Peals.Bodies<PealData>().Select(peal => peal.date.year));
                // Without the alphabetical setting, ringers are ordered by number of peals. Bob
                // has 2, Amy 1 and Zed 0, giving new ids 1 Bob, 2 Amy and 3 Zed.
                Assert.Equal(new[] { "Bob Smith", "Amy Smith", "Zed Smith" }, data.Ringers.Ids.Select(id => Name(data, id)));
                // Methods come out ordered by name, so Alnwick becomes 1 and Bristol 2.
                Assert.Equal(new[] { "Alnwick", "Bristol" }, data.Methods.Bodies<MethodData>().Select(method => method.name));
                // The default ringer setting is rewritten along with the records, so it still
                // names Amy.
                Assert.Equal("Amy Smith", Name(data, uint.Parse(data.Settings.Get("DefaultRinger", ""))));
                // Bob's link pointed at old id 1. It must now point at Zed's new id 3.
                Assert.Equal("Zed Smith", Name(data, data.Ringers.Bodies<RingerData>().First().linkedRingerIds.Single()));
                CompositionData composition = data.Compositions.Bodies<CompositionData>().Single();
                Assert.Equal(new[] { "Amy Smith", "Alnwick" }, new[] { Name(data, composition.composerId), ((MethodData)data.Methods.FindObject(composition.methodId)).name });
                // The series keeps its order but maps each id. Bristol and Alnwick were 1 and 2
                // and are now 2 and 1.
                Assert.Equal(new[] { 2u, 1u }, data.MethodSeries.Bodies<MethodSeriesData>().Single().methodIds);
                // Peal 1 is now the 2019 peal, and its bells still name Bob and Amy.
                Assert.Equal(new[] { "Bob Smith", "Amy Smith" }, ((PealData)data.Peals.FindObject(1)).ringers.Select(ringer => Name(data, ringer.ringerId)));

                // A second rebuild with RenumberAlphabetically orders ringers by name instead. The
                // peal's bells must still follow the ringers.
                data.Settings.Set("RenumberAlphabetically", "True");
                Rebuild(data, new Stages());
                Assert.Equal(new[] { "Amy Smith", "Bob Smith", "Zed Smith" }, data.Ringers.Ids.Select(id => Name(data, id)));
                Assert.Equal(new[] { "Bob Smith", "Amy Smith" }, ((PealData)data.Peals.FindObject(1)).ringers.Select(ringer => Name(data, ringer.ringerId)));
            }
        }

        [Fact]
        public void MergeMatchesRecordsByKindAndNameAndCopiesTheRest()
        {
            using (DatabaseManager target = new DatabaseManager(null))
            using (DatabaseManager source = new DatabaseManager(null))
            {
                RingingDatabase* to = target.Database();
                RingingDatabase* from = source.Database();
                // The target holds Ann Smith, Cambridge Surprise on 8 bells, and St Mary with one
                // ring named "Back 8" on bells 3 to 10.
                DatabaseManagerTests.Add(&to->ringers, new RingerData { forename = "Ann", surname = "Smith" });
                DatabaseManagerTests.Add(&to->methods, new MethodData { name = "Cambridge", type = "Surprise", order = 8 });
                DatabaseManagerTests.Add(&to->towers, new TowerData { name = "St Mary", city = "Town", rings = { new Ring { id = 0, name = "Back 8", noOfBells = 8, bells = { 3, 4, 5, 6, 7, 8, 9, 10 } } } });

                // This name differs from the target's only in case and a trailing space. The test
                // expects it to match Ann Smith. The source ringers link to each other.
                DatabaseManagerTests.Add(&from->ringers, new RingerData { forename = "ANN ", surname = "smith", linkedRingerIds = { 2 } });
                DatabaseManagerTests.Add(&from->ringers, new RingerData { forename = "Bob", surname = "Smith", linkedRingerIds = { 1 } });
                // Same name and type as the target's method, but on 10 bells. The test expects no
                // match, so the method is copied.
                DatabaseManagerTests.Add(&from->methods, new MethodData { name = "Cambridge", type = "Surprise", order = 10 });
                // Same tower name and city as the target. Ring 1 has the same bells as the
                // target's "Back 8" under another name, and ring 0, "Front 6", is new.
                DatabaseManagerTests.Add(&from->towers, new TowerData { name = "St Mary", city = "Town", rings = { new Ring { id = 0, name = "Front 6", noOfBells = 6, bells = { 1, 2, 3, 4, 5, 6 } }, new Ring { id = 1, name = "Back eight", noOfBells = 8, bells = { 3, 4, 5, 6, 7, 8, 9, 10 } } } });
                // The first peal is on source ring 1 and the second on ring 0.
                DatabaseManagerTests.Add(&from->peals, new PealData { towerId = 1, ringId = 1, methodId = 1, ringers = { new PealRinger { bell = 1, ringerId = 1 }, new PealRinger { bell = 2, ringerId = 2 } } });
                DatabaseManagerTests.Add(&from->peals, new PealData { towerId = 1, ringId = 0, methodId = 1 });

                // A unique temporary file name keeps runs from colliding. Save is expected to
                // return 0.
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "duco-merge-" + System.Guid.NewGuid().ToString("N") + ".duc");
                Assert.Equal(0, DatabaseManagerTests.Save(source, file));
                Stages stages = new Stages();
                // The merge is given the address of this local wrapper, so the wrapper must stay
                // alive until merge.Destroy. It is disposed last for that reason.
                ProgressCallbackWrapper wrapper = new ProgressCallbackWrapper(stages);
                MergeDatabase merge = new MergeDatabase();
                merge.Construct((ProgressCallback*)&wrapper, to);
                MergeDatabaseData data = merge.Data;
                Assert.True(data.Read(file));
                System.IO.File.Delete(file);
                // The file that BackupFileName gives for the same path is removed as well.
                System.IO.File.Delete(RingingDatabaseData.BackupFileName(file));
                // Ringer 1 matches across case and spacing, while the method does not match
                // because its number of bells differs.
                Assert.Equal(1u, MergeDatabaseData.FindMatch(data.Other, data.Target, TObjectType.kRinger, 1));
                Assert.Equal(ObjectId.InvalidId, MergeDatabaseData.FindMatch(data.Other, data.Target, TObjectType.kMethod, 1));

                int held;
                // Every candidate returned for an invalid id and an empty string is merged.
                data.Merge(data.Candidates(ObjectId.InvalidId, "", out held));
                Assert.True(stages.Completed);
                // Counts after the merge: 2 peals, because both are copied; 2 ringers, because Ann
                // is matched and Bob added; 2 methods, because the 10-bell method is added; and 1
                // tower, because St Mary is matched.
                Assert.Equal(new[] { 2UL, 2UL, 2UL, 1UL }, new[] { TObjectType.kPeal, TObjectType.kRinger, TObjectType.kMethod, TObjectType.kTower }.Select(target.NumberOfObjects));
                Assert.Empty(((RingerData)data.Target.Ringers.FindObject(2)).linkedRingerIds);
                // Source ring 1 matches target ring 0 by its bells despite the different name.
                // Source ring 0, "Front 6", is added to the tower as ring 1, as the next line
                // checks.
                Assert.Equal(new[] { 0u, 1u }, data.Target.Peals.Bodies<PealData>().Select(peal => peal.ringId));
                Assert.Equal("Front 6", ((TowerData)data.Target.Towers.FindObject(1)).rings[1].name);
                // After the merge no candidates remain, and held is expected to be 2.
                Assert.Empty(data.Candidates(ObjectId.InvalidId, "", out held));
                Assert.Equal(2, held);
                // Destroy comes before wrapper.Dispose because the merge holds the wrapper's
                // address.
                merge.Destroy();
                wrapper.Dispose();
            }
        }
    }
}
