/*
 * Keeps WinForms list controls in step with parallel lists of 16-bit object keys, where item i of
 * a control names the object whose key sits at index i of the list. The add helpers append to
 * both, the remove helpers take the same index out of both, and the update helpers rewrite the
 * item found at the key's index. The Generate methods clear both and refill them by walking the
 * database, then select an entry through FindIndex. FindId and FindIndex convert between a control
 * index and an ObjectId, and key -1 marks a blank entry.
 */
using System;
using Duco;
using System.Windows.Forms;
using System.Collections.Generic;

namespace DucoUI
{
  public class DatabaseGenUtils
  {
    //------------------------------------------------------------------------------
    unsafe
    public static Boolean RemoveTowerOption(ComboBox control,
                                            ObjectId* towerId,
                                            List<Int16> allTowerNames)
    {
      // The key is read from the ObjectId's first eight bytes as a long and cut to its low 16
      // bits. The add, remove, update and FindIndex helpers all derive keys this way, so their
      // lookups agree; for example, a value of 5 gives key 5.
      Int16 id = (Int16)(uint)(*(long*)towerId);
      if (allTowerNames.Contains(id))
      {
        // The index is taken before Remove, which drops the first match, that same index, so the
        // control and the list stay aligned.
        int index = allTowerNames.IndexOf(id);
        allTowerNames.Remove(id);
        control.Items.RemoveAt(index);
        // True means the entry was listed and is now gone; false means it was never listed and
        // nothing changed.
        return true;
      }
      else
        return false;
    }

    //------------------------------------------------------------------------------

    public unsafe static Boolean RemoveMethodOption(ObjectId* methodId,
                                                    List<Int16> allMethodNames,
                                                    uint noOfBells,
                                                    ComboBox methodEditor)
    {
      Int16 id = (Int16)(uint)(*(long*)methodId);
      if (allMethodNames.Contains(id))
      {
        int index = allMethodNames.IndexOf(id);
        allMethodNames.Remove(id);
        methodEditor.Items.RemoveAt(index);
        return true;
      }
      else
        return false;
    }

    //------------------------------------------------------------------------------
    public unsafe static Boolean RemoveMethodSeriesOption(ObjectId* methodSeriesId,
                                                   List<Int16> allMethodSeriesNames,
                                                   uint noOfBells,
                                                   ComboBox methodSeriesEditor)
    {
      Int16 id = (Int16)(uint)(*(long*)methodSeriesId);

      if (allMethodSeriesNames.Contains(id))
      {
        int index = allMethodSeriesNames.IndexOf(id);
        allMethodSeriesNames.Remove(id);
        methodSeriesEditor.Items.RemoveAt(index);
        return true;
      }
      else
        return false;
    }

    //------------------------------------------------------------------------------
    public unsafe static Boolean RemoveCompositionOption(ObjectId* compositionId,
                                                  List<Int16> allCompositionNames,
                                                  uint noOfBells,
                                                  ComboBox compositionEditor)
    {
      Int16 id = (Int16)(uint)(*(long*)compositionId);

      if (allCompositionNames.Contains(id))
      {
        int index = allCompositionNames.IndexOf(id);
        allCompositionNames.Remove(id);
        compositionEditor.Items.RemoveAt(index);
        return true;
      }
      else
        return false;
    }



    //------------------------------------------------------------------------------
    public static unsafe void AddAssociationOption(ObjectId* associationId,
                                                    List<Int16> allAssociationIds,
                                                    DatabaseManager database,
                                                    ComboBox control)
    { 
      Int16 id = (Int16)(uint)(*(long*)associationId);
      if (!allAssociationIds.Contains(id))
      {
        // The name is appended only after the duplicate check, so an id that is already listed
        // keeps its single entry.
        control.Items.Add(database.FindAssociationName (associationId));
        allAssociationIds.Add(id);
      }
    }

    //------------------------------------------------------------------------------
    public static unsafe void UpdateAssociationOption(ObjectId* associationId,
                                                       List<Int16> allAssociationIds,
                                                       DatabaseManager database,
                                                       ComboBox control)
    {
      Int16 id = (Int16)(uint)(*(long*)associationId);
      Int32 index = allAssociationIds.IndexOf(id);
      // An id that is not listed leaves the control unchanged rather than being added.
      if (index != -1)
      {
        String name = database.FindAssociationName(associationId);

        // Replacing by index keeps the entry's position and its parallel key as they were.
        control.Items[index] = name;
      }
    }

    //------------------------------------------------------------------------------

    public static unsafe void RemoveAssociationOption(ObjectId* associationId,
                                                       List<Int16> allAssociationIds,
                               ComboBox control)
    {
      Int16 id = (Int16)(uint)(*(long*)associationId);
      if (allAssociationIds.Contains(id))
      {
        int index = allAssociationIds.IndexOf(id);
        allAssociationIds.Remove(id);
        control.Items.RemoveAt(index);
      }
    }

    //------------------------------------------------------------------------------
    // Adds the named object at the end of the items and its id at the end of the list, once.
    private static unsafe bool AddOption(System.Collections.IList items, ObjectId* id, List<Int16> allIds, string name)
    {
      Int16 key = (Int16)(uint)(*(long*)id);
      // A key that is already present leaves both lists untouched and returns false;
      // GenerateAssociationOptions relies on this so it ticks only items that were just appended.
      if (allIds.Contains(key))
        return false;
      items.Add(name);
      allIds.Add(key);
      return true;
    }

    // Replaces the name of a listed object in place.
    private static unsafe void UpdateOption(System.Collections.IList items, ObjectId* id, List<Int16> allIds, string name)
    {
      // FindIndex returns -1 for an unlisted id, so nothing is written.
      int index = FindIndex(allIds, id);
      if (index != -1)
        items[index] = name;
    }

    public static unsafe void AddTowerOption(ComboBox control, ObjectId* towerId, List<Int16> allTowerNames, DatabaseManager database)
    {
      AddOption(control.Items, towerId, allTowerNames, database.FullName(TObjectType.kTower, towerId));
    }

    public static unsafe void UpdateTowerOption(ComboBox control, ObjectId* towerId, List<Int16> allTowerNames, DatabaseManager database)
    {
      UpdateOption(control.Items, towerId, allTowerNames, database.FullName(TObjectType.kTower, towerId));
    }

    // noOfBells limits the list to methods of that stage; UInt32.MaxValue takes every stage.
    public static unsafe void AddMethodOption(ObjectId* methodId, List<Int16> allMethodNames, uint noOfBells, DatabaseManager database, ComboBox methodEditor)
    {
      // An unknown method id gives null and adds nothing; otherwise the method's order must equal
      // noOfBells, so 8 keeps only methods whose order is 8.
      MethodData method = (MethodData)database.Database()->methods.Data.FindObject(methodId->objectId);
      if (method != null && (noOfBells == UInt32.MaxValue || method.order == noOfBells))
        AddOption(methodEditor.Items, methodId, allMethodNames, database.FullName(TObjectType.kMethod, methodId));
    }

    public static unsafe void UpdateMethodOption(ObjectId* methodId, List<Int16> allMethodNames, uint noOfBells, DatabaseManager database, ComboBox methodEditor)
    {
      UpdateOption(methodEditor.Items, methodId, allMethodNames, database.FullName(TObjectType.kMethod, methodId));
    }

    public static unsafe void AddMethodSeriesOption(ObjectId* seriesId, List<Int16> allSeriesNames, uint noOfBells, DatabaseManager database, ComboBox seriesEditor)
    {
      AddOption(seriesEditor.Items, seriesId, allSeriesNames, database.FullName(TObjectType.kMethodSeries, seriesId));
    }

    public static unsafe void UpdateMethodSeriesOption(ObjectId* seriesId, List<Int16> allSeriesNames, uint noOfBells, DatabaseManager database, ComboBox seriesEditor)
    {
      UpdateOption(seriesEditor.Items, seriesId, allSeriesNames, database.FullName(TObjectType.kMethodSeries, seriesId));
    }

    public static unsafe void AddCompositionOption(ObjectId* compositionId, List<Int16> allCompositionNames, uint noOfBells, DatabaseManager database, ComboBox compositionEditor)
    {
      AddOption(compositionEditor.Items, compositionId, allCompositionNames, database.FullName(TObjectType.kComposition, compositionId));
    }

    public static unsafe void UpdateCompositionOption(ObjectId* compositionId, List<Int16> allCompositionNames, uint noOfBells, DatabaseManager database, ComboBox compositionEditor)
    {
      UpdateOption(compositionEditor.Items, compositionId, allCompositionNames, database.FullName(TObjectType.kComposition, compositionId));
    }

    //------------------------------------------------------------------------------
    // Fills the list with every tower (and a blank first, if asked), optionally only those with
    // performances or only those not removed, and selects the given one.
    public static unsafe void GenerateTowerOptions(ListBox control, List<Int16> allTowerIds, DatabaseManager database, ObjectId* selectedId,
                                                   bool addBlank, bool onlyWithPerformances, bool excludeRemoved)
    {
      // BeginUpdate holds off repainting while the list is rebuilt.
      control.BeginUpdate();
      control.Items.Clear();
      // Both lists are cleared together so that their indexes line up again from zero.
      allTowerIds.Clear();
      if (addBlank)
      {
        control.Items.Add("");
        // The blank entry takes index 0 with key -1, so FindId turns a pick of it into an invalid
        // id.
        allTowerIds.Add(-1);
      }
      ObjectId id = new ObjectId();
      // id is overwritten in place at each step of the walk, which follows the order that
      // FirstTower and NextTower give.
      for (bool found = database.FirstTower(&id, false); found; found = database.NextTower(&id, true, false))
      {
        TowerData tower = (TowerData)database.Database()->towers.Data.FindObject(id.objectId);
        // A tower is skipped when it is removed and excludeRemoved is set, or when no bells are
        // rung in it and onlyWithPerformances is set.
        if ((!excludeRemoved || !tower.removed) && (!onlyWithPerformances || database.NumberOfBellsRungInTower(&id) > 0))
          AddOption(control.Items, &id, allTowerIds, tower.FullName());
      }
      control.EndUpdate();
      // The selection is set after EndUpdate; a null or unlisted id yields -1, which clears the
      // selection.
      control.SelectedIndex = selectedId == null ? -1 : FindIndex(allTowerIds, selectedId);
    }

    //------------------------------------------------------------------------------
    // Fills the box with every method series (a blank first, if asked), only those whose highest
    // stage is noOfBells unless that is UInt32.MaxValue, and selects the given one.
    public static unsafe void GenerateMethodSeriesOptions(ComboBox control, List<Int16> allSeriesIds, DatabaseManager database, ObjectId* selectedId,
                                                          uint noOfBells, bool addBlank)
    {
      control.BeginUpdate();
      control.Items.Clear();
      allSeriesIds.Clear();
      if (addBlank)
      {
        control.Items.Add("");
        allSeriesIds.Add(-1);
      }
      ObjectId id = new ObjectId();
      for (bool found = database.FirstMethodSeries(&id, false); found; found = database.NextMethodSeries(&id, true, false))
      {
        MethodSeriesData series = (MethodSeriesData)database.Database()->methodSeries.Data.FindObject(id.objectId);
        // With noOfBells 6, a series is listed only when NoOfBells, worked out from the database
        // data, returns 6.
        if (noOfBells == UInt32.MaxValue || series.NoOfBells(database.Database()->Data) == noOfBells)
          AddMethodSeriesOption(&id, allSeriesIds, noOfBells, database, control);
      }
      control.EndUpdate();
      control.SelectedIndex = selectedId == null ? -1 : FindIndex(allSeriesIds, selectedId);
    }

    //------------------------------------------------------------------------------
    // Fills the list with every association but this one: only those it is linked to, or all
    // with those ticked.
    public static unsafe void GenerateAssociationOptions(CheckedListBox control, List<Int16> allAssociationIds, DatabaseManager database, Association* association, bool onlyLinked)
    {
      control.BeginUpdate();
      control.Items.Clear();
      allAssociationIds.Clear();
      // The linked ids are read once, and each association in the walk is checked against them.
      List<uint> linked = association->Data.linkedAssociationIds;
      ObjectId id = new ObjectId();
      for (bool found = database.FirstAssociation(&id, false); found; found = database.NextAssociation(&id, true, false))
      {
        bool isLinked = linked.Contains(id.objectId);
        // AddOption is evaluated last, so only associations that pass the self and link tests are
        // added, and the tick is set only when an item was appended, which puts it at Count - 1.
        if (!id.equals(association->id()) && (isLinked || !onlyLinked) && AddOption(control.Items, &id, allAssociationIds, database.FindAssociationName(&id)))
          control.SetItemChecked(control.Items.Count - 1, isLinked);
      }
      control.EndUpdate();
    }

    //------------------------------------------------------------------------------
    // Sets the id to that of list entry index (none where there is no entry) and returns it.
    public static unsafe ObjectId* FindId(ObjectId* id, List<Int16> allIds, int index)
    {
      // Example: index 2 with keys [-1, 5, 9] gives key 9; index -1 (nothing selected) or an index
      // past the end gives -1.
      Int16 key = index >= 0 && index < allIds.Count ? allIds[index] : (Int16)(-1);
      // Key -1 becomes ObjectId.InvalidId, and any other key is stored as its unsigned 16-bit
      // value; only the objectId field is written.
      id->objectId = key == -1 ? ObjectId.InvalidId : (ushort)key;
      return id;
    }

    //------------------------------------------------------------------------------
    //Find the Combo Box Index that relates to the Id
    public static unsafe int FindIndex(List<Int16> allIds,
                                       ObjectId* id)
    {
      // Uses the same low-16-bit key as the add helpers, so an id added through them is found; the
      // result is -1 when the id is absent.
      ulong ul = (ulong)(*(long*)id);
      return (allIds.IndexOf((Int16)ul));
    }
    //------------------------------------------------------------------------------
    //Find the indexes that relate to the Id
    public static unsafe List<int> FindIndexes(List<Int16> allIds,
                                                ObjectId* id)
    {
      Int32 index = 0;
      List<int> indexes = new List<int>();
      // Each search starts one past the previous hit. Example: keys [4, 7, 4] with id 4 give [0,
      // 2]; no match gives an empty list.
      do
      {
        ulong ul = (ulong)(*(long*)id);
        index = allIds.IndexOf((Int16)ul, index);

        if (index == -1)
          break;

        indexes.Add(index);

        ++index;

      } while (index != -1);

      return indexes;
    }

    //------------------------------------------------------------------------------
    //Fill the Combo Box with every county of the towers, in order
    public static unsafe void GetAlCountyOptions(ComboBox control, DatabaseManager database)
    {
      // The comparer ignores case under the current culture, so Kent and KENT count once, keeping
      // the first form seen, and the set stays sorted.
      SortedSet<string> counties = new SortedSet<string>(StringComparer.CurrentCultureIgnoreCase);
      foreach (TowerData tower in database.Database()->towers.Data.Bodies<TowerData>())
      {
        // Counties that are blank after trimming are skipped, and each county is stored trimmed so
        // that padded duplicates merge.
        if (tower.county.Trim().Length > 0)
          counties.Add(tower.county.Trim());
      }
      // Only the items are replaced here; no id list is paired with these entries.
      control.Items.Clear();
      control.Items.AddRange(new List<string>(counties).ToArray());
    }
  }
}
