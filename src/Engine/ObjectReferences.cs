using System;
using System.Collections.Generic;
using System.Linq;

namespace Duco
{
    /// <summary>
    /// The ids one record holds of others, and what follows from them: which records the
    /// performances use, and rewriting or dropping those ids when records are renumbered, merged
    /// or deleted.
    /// </summary>
    public static class ObjectReferences
    {
        /// <summary>
        /// Passes every id of another record that the object holds through map and keeps what it
        /// returns; an id mapped to InvalidId drops out of a list. No id stays no id.
        /// </summary>
        public static void Remap(RingingObject body, Func<TObjectType, uint, uint> map)
        {
            Func<TObjectType, uint, uint> one = (type, id) => id == ObjectId.InvalidId ? id : map(type, id);
            Func<TObjectType, List<uint>, List<uint>> many = (type, ids) => ids.Select(id => one(type, id)).Where(id => id != ObjectId.InvalidId).ToList();
            switch (body)
            {
                case PealData peal:
                    peal.associationId = one(TObjectType.kAssociation, peal.associationId);
                    peal.towerId = one(TObjectType.kTower, peal.towerId);
                    peal.methodId = one(TObjectType.kMethod, peal.methodId);
                    peal.compositionId = one(TObjectType.kComposition, peal.compositionId);
                    peal.methodSeriesId = one(TObjectType.kMethodSeries, peal.methodSeriesId);
                    peal.pictureId = one(TObjectType.EPictureObject, peal.pictureId);
                    foreach (PealRinger ringer in peal.ringers)
                    {
                        ringer.ringerId = one(TObjectType.kRinger, ringer.ringerId);
                        ringer.strapperId = one(TObjectType.kRinger, ringer.strapperId);
                    }
                    foreach (PealFee fee in peal.fees)
                        fee.feePayerId = one(TObjectType.kRinger, fee.feePayerId);
                    break;
                case TowerData tower:
                    tower.pictureId = one(TObjectType.EPictureObject, tower.pictureId);
                    tower.linkedTowerId = one(TObjectType.kTower, tower.linkedTowerId);
                    break;
                case RingerData ringer:
                    ringer.linkedRingerIds = many(TObjectType.kRinger, ringer.linkedRingerIds);
                    break;
                case MethodSeriesData series:
                    series.methodIds = many(TObjectType.kMethod, series.methodIds);
                    break;
                case CompositionData composition:
                    composition.composerId = one(TObjectType.kRinger, composition.composerId);
                    composition.methodId = one(TObjectType.kMethod, composition.methodId);
                    break;
                case AssociationData association:
                    association.linkedAssociationIds = many(TObjectType.kAssociation, association.linkedAssociationIds);
                    break;
            }
        }

        /// <summary>Passes the ids every record of the database holds, and the default ringer, through map.</summary>
        public static void RemapAll(RingingDatabaseData database, Func<TObjectType, uint, uint> map)
        {
            foreach (ObjectDatabaseData store in database.Stores)
            {
                foreach (RingingObject body in store.Bodies<RingingObject>())
                    Remap(body, map);
                store.DataChanged = true;
            }
            uint defaultRinger;
            if (uint.TryParse(database.Settings.Get("DefaultRinger", ""), out defaultRinger) && defaultRinger != ObjectId.InvalidId)
                database.Settings.Set("DefaultRinger", map(TObjectType.kRinger, defaultRinger).ToString());
        }

        public static ObjectDatabaseData Store(RingingDatabaseData database, TObjectType type) => database.Stores.First(store => store.ObjectType == type);

        /// <summary>
        /// The records the performances use, directly or through the compositions and method
        /// series they use, by kind; with towers, the pictures the towers use.
        /// </summary>
        public static HashSet<KeyValuePair<TObjectType, uint>> UsedByPerformances(RingingDatabaseData database, bool withTowerPictures)
        {
            HashSet<KeyValuePair<TObjectType, uint>> used = new HashSet<KeyValuePair<TObjectType, uint>>();
            Func<TObjectType, uint, uint> note = (type, id) => { used.Add(new KeyValuePair<TObjectType, uint>(type, id)); return id; };
            foreach (PealData peal in database.Peals.Bodies<PealData>())
                Remap(peal, note);
            foreach (ObjectDatabaseData store in new[] { database.Compositions, database.MethodSeries })
            {
                foreach (uint id in store.Ids.Where(id => used.Contains(new KeyValuePair<TObjectType, uint>(store.ObjectType, id))).ToList())
                    Remap(store.FindObject(id), note);
            }
            if (withTowerPictures)
            {
                foreach (TowerData tower in database.Towers.Bodies<TowerData>())
                    note(TObjectType.EPictureObject, tower.pictureId);
            }
            return used;
        }

        /// <summary>The ids of the records of this kind that no performance uses (pictures: nor any tower).</summary>
        public static List<uint> Unused(RingingDatabaseData database, TObjectType type)
        {
            HashSet<KeyValuePair<TObjectType, uint>> used = UsedByPerformances(database, type == TObjectType.EPictureObject);
            return Store(database, type).Ids.Where(id => !used.Contains(new KeyValuePair<TObjectType, uint>(type, id))).ToList();
        }

        /// <summary>The rings (tower id, ring id) that no performance was rung on.</summary>
        public static List<KeyValuePair<uint, uint>> UnusedRings(RingingDatabaseData database)
        {
            HashSet<KeyValuePair<uint, uint>> rung = new HashSet<KeyValuePair<uint, uint>>(database.Peals.Bodies<PealData>().Select(peal => new KeyValuePair<uint, uint>(peal.towerId, peal.ringId)));
            List<KeyValuePair<uint, uint>> unused = new List<KeyValuePair<uint, uint>>();
            foreach (uint towerId in database.Towers.Ids)
            {
                unused.AddRange(((TowerData)database.Towers.FindObject(towerId)).rings.Select(ring => new KeyValuePair<uint, uint>(towerId, ring.id)).Where(ring => !rung.Contains(ring)));
            }
            return unused;
        }

        /// <summary>The performances that show this picture.</summary>
        public static List<uint> PerformancesUsing(RingingDatabaseData database, uint pictureId)
        {
            return database.Peals.Ids.Where(id => ((PealData)database.Peals.FindObject(id)).pictureId == pictureId).ToList();
        }

        /// <summary>Deletes the records of this kind with these ids, and every reference to them.</summary>
        public static void Delete(RingingDatabaseData database, TObjectType type, ICollection<uint> ids)
        {
            foreach (uint id in ids)
                Store(database, type).Delete(id);
            RemapAll(database, (kind, id) => kind == type && ids.Contains(id) ? ObjectId.InvalidId : id);
        }

        /// <summary>Removes a ring from its tower.</summary>
        public static void DeleteRing(RingingDatabaseData database, uint towerId, uint ringId)
        {
            ((TowerData)database.Towers.FindObject(towerId)).rings.RemoveAll(ring => ring.id == ringId);
            database.Towers.DataChanged = true;
        }
    }
}
