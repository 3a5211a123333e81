/*
 * Renumbers a whole database. It first counts, for each object any performance refers to, how many
 * performances use it. It does this by running ObjectReferences.Remap with a function that records
 * each type and id and returns the id unchanged. Each store is then sorted and given ids from 1,
 * and references across the database are rewritten through RemapAll. Rings are renumbered between
 * towers and methods. The callback hears as each stage is initialised and stepped, and
 * RenumberComplete ends the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TRenumberStage = Duco.RenumberProgressCallback.TRenumberStage;

namespace Duco
{
    /// <summary>
    /// Renumbers every store of a database from 1: the performances by date, the others by
    /// name (setting "RenumberAlphabetically") or by the number of performances that use them,
    /// most first; then rewrites every reference to the new ids.
    /// </summary>
    public sealed unsafe class DatabaseRebuilder
    {
        private readonly RingingDatabaseData database;
        private readonly RenumberProgressCallback* callback;
        /// <summary>
        /// Keyed by object type and old id. The old ids stay valid for each store until that
        /// store's own turn, because each remap changes only ids of the store being renumbered.
        /// </summary>
        private readonly Dictionary<KeyValuePair<TObjectType, uint>, int> performances = new Dictionary<KeyValuePair<TObjectType, uint>, int>();

        private DatabaseRebuilder(RingingDatabaseData database, RenumberProgressCallback* callback)
        {
            this.database = database;
            this.callback = callback;
        }

        public static void Rebuild(RingingDatabaseData database, RenumberProgressCallback* callback)
        {
            new DatabaseRebuilder(database, callback).Rebuild();
        }

        private void Rebuild()
        {
            foreach (PealData peal in database.Peals.Bodies<PealData>())
            {
                // A set, so a performance naming the same ringer twice adds one, not two, to that
                // ringer's count.
                HashSet<KeyValuePair<TObjectType, uint>> uses = new HashSet<KeyValuePair<TObjectType, uint>>();
                ObjectReferences.Remap(peal, (type, id) => { uses.Add(new KeyValuePair<TObjectType, uint>(type, id)); return id; });
                foreach (KeyValuePair<TObjectType, uint> use in uses)
                    performances[use] = Count(use.Key, use.Value) + 1;
            }
            // Performances sort by date, earliest first, with ties by old id. Their rebuild stage
            // is NotStarted, so Renumber skips the remap and references to performances are not
            // rewritten.
            Renumber(database.Peals, TRenumberStage.PealSort, TRenumberStage.RenumberPeals, TRenumberStage.NotStarted, id => "",
                (first, second) => ((PealData)database.Peals.FindObject(first)).date.ToDateTime().CompareTo(((PealData)database.Peals.FindObject(second)).date.ToDateTime()));
            Renumber(database.Towers, TRenumberStage.ReIndexTowers, TRenumberStage.RenumberTowers, TRenumberStage.RebuildTowers, id => ((TowerData)database.Towers.FindObject(id)).FullName());
            // Runs after towers are renumbered, so each performance's towerId already matches the
            // tower whose rings are being numbered.
            RebuildRings();
            Renumber(database.Methods, TRenumberStage.ReindexMethods, TRenumberStage.RenumberMethods, TRenumberStage.RebuildMethods, id => ((MethodData)database.Methods.FindObject(id)).FullName(database.Settings));
            Renumber(database.MethodSeries, TRenumberStage.ReindexMethodSeries, TRenumberStage.RenumberMethodSeries, TRenumberStage.RebuildMethodSeries, id => ((MethodSeriesData)database.MethodSeries.FindObject(id)).name);
            Renumber(database.Ringers, TRenumberStage.ReindexRingers, TRenumberStage.RenumberRingers, TRenumberStage.RebuildRingers, id => RingerSortName((RingerData)database.Ringers.FindObject(id)));
            Renumber(database.Compositions, TRenumberStage.ReindexComposition, TRenumberStage.RenumberCompositions, TRenumberStage.RebuildComposition, id => ((CompositionData)database.Compositions.FindObject(id)).name);
            Renumber(database.Associations, TRenumberStage.ReindexAssociations, TRenumberStage.RenumberAssociations, TRenumberStage.RebuildAssociations, id => ((AssociationData)database.Associations.FindObject(id)).name);
            // Pictures have no name here, so they sort by performance count then old id, or by old
            // id alone when alphabetical.
            Renumber(database.Pictures, TRenumberStage.ReindexPicture, TRenumberStage.RenumberPictures, TRenumberStage.RebuildPictureLinks, id => "");
            callback->RenumberComplete();
        }

        private int Count(TObjectType type, uint id)
        {
            int count;
            return performances.TryGetValue(new KeyValuePair<TObjectType, uint>(type, id), out count) ? count : 0;
        }

        private static string RingerSortName(RingerData ringer) => ringer.surname + " " + ringer.forename;

        /// <summary>
        /// Orders the store (by the comparison given, else by performances or name, then by the
        /// old id), gives its records the ids 1, 2, ... in that order, then rewrites the references to them.
        /// </summary>
        private void Renumber(ObjectDatabaseData store, TRenumberStage reindex, TRenumberStage renumber, TRenumberStage rebuild, Func<uint, string> name, Comparison<uint> order = null)
        {
            callback->RenumberInitialised(reindex);
            // Read once per store, so one setting applies to every store in the run.
            bool alphabetical = database.Settings.Get("RenumberAlphabetically", "False") == "True";
            order = order ?? ((first, second) =>
            {
                // Compares second against first, so higher counts come first. Example: counts 5
                // for first and 2 for second give 2.CompareTo(5) = -1, which puts first ahead.
                // When alphabetical, this is always 0 and only the name decides.
                int byCount = alphabetical ? 0 : Count(store.ObjectType, second).CompareTo(Count(store.ObjectType, first));
                return byCount != 0 ? byCount : string.Compare(name(first), name(second), StringComparison.OrdinalIgnoreCase);
            });
            List<uint> ids = store.Ids.ToList();
            // Falling back on the old id makes the order total, so equal names, counts or dates
            // keep their previous relative order.
            ids.Sort((first, second) => { int result = order(first, second); return result != 0 ? result : first.CompareTo(second); });
            callback->RenumberStep(1, 1);

            callback->RenumberInitialised(renumber);
            Dictionary<uint, uint> newIds = new Dictionary<uint, uint>();
            for (int index = 0; index < ids.Count; ++index)
            {
                // Example: sorted old ids [7, 3, 9] map to 7→1, 3→2, 9→3.
                newIds[ids[index]] = (uint)index + 1;
                callback->RenumberStep((ulong)index + 1, (ulong)ids.Count);
            }
            store.Renumber(newIds);
            if (rebuild != TRenumberStage.NotStarted)
            {
                callback->RenumberInitialised(rebuild);
                // Only references of this store's type whose id is in the map are changed; every
                // other reference is returned as it was.
                ObjectReferences.RemapAll(database, (type, id) => type == store.ObjectType && newIds.ContainsKey(id) ? newIds[id] : id);
                callback->RenumberStep(1, 1);
            }
        }

        /// <summary>Numbers the rings of each tower from 0 in their order, and the performances' rings with them.</summary>
        private void RebuildRings()
        {
            callback->RenumberInitialised(TRenumberStage.RebuildRings);
            ulong done = 0;
            foreach (uint towerId in database.Towers.Ids)
            {
                TowerData tower = (TowerData)database.Towers.FindObject(towerId);
                Dictionary<uint, uint> newIds = new Dictionary<uint, uint>();
                for (int index = 0; index < tower.rings.Count; ++index)
                {
                    // Rings are numbered from 0 by their position in the tower's list, unlike
                    // records, which start at 1. The map keeps old to new for the performances
                    // below.
                    newIds[tower.rings[index].id] = (uint)index;
                    tower.rings[index].id = (uint)index;
                }
                // Only performances at this tower whose ring id was one of its rings are changed;
                // a ring id the tower did not hold is left alone.
                foreach (PealData peal in database.Peals.Bodies<PealData>().Where(peal => peal.towerId == towerId && newIds.ContainsKey(peal.ringId)))
                    peal.ringId = newIds[peal.ringId];
                // One step per tower, out of the number of towers.
                callback->RenumberStep(++done, database.Towers.Count);
            }
        }
    }
}
