/*
 * Keeps a column of RingerObject rows in step with the ringers of one peal. SetPeal must come
 * first, because most other calls dereference peal and cache. It builds a RingerDisplayCache for
 * the peal's date, and UpdateNoOfBells then adds or removes rows and fills each one through
 * ShowRinger. Edits come back from the rows through RingerChanged, ConductorChanged and
 * StrapperStatusChanged, which write into peal->Data.ringers via Find and raise
 * dataChangedEventHandler. Names that match no ringer wait in typedNames, shown over their row,
 * until CreateNewRingers resolves them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    /// <summary>
    /// The band of a performance on the peal editor's Ringers tab: one RingerObject row per bell
    /// (per pair of bells in a handbell peal), whose changes it writes into the peal.
    /// </summary>
    public unsafe class RingerList : FlowLayoutPanel
    {
        private readonly DatabaseManager database;
        /// <summary>The window's peal, which the rows show and edit; the window owns it.</summary>
        private Peal* peal;
        /// <summary>
        /// The ringers listed for the peal's date. Each row's editor is filled from it and rows are
        /// given ringers as indexes into it, so it is only replaced together with refilling every
        /// row.
        /// </summary>
        private RingerDisplayCache cache;
        /// <summary>
        /// Row i shows bell i + 1, or pair i + 1 in a handbell peal; this list and Controls are
        /// always changed together.
        /// </summary>
        private readonly List<RingerObject> rows = new List<RingerObject>();
        /// <summary>Names typed on a row that match no ringer, by bell and strapper, for "Create".</summary>
        private readonly Dictionary<KeyValuePair<uint, bool>, string> typedNames = new Dictionary<KeyValuePair<uint, bool>, string>();
        private DucoWindowState state = DucoWindowState.VIEW;
        /// <summary>
        /// A count of bells, not rows: in a handbell peal one row covers two bells, so 8 bells give
        /// 4 rows and 7 bells give 4 as well.
        /// </summary>
        private uint noOfBells;

        public event EventHandler dataChangedEventHandler;

        public RingerList(DatabaseManager theDatabase)
        {
            database = theDatabase;
            // Rows stack top to bottom in a single column, with wrapping turned off.
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
        }

        /// <summary>Shows the band of this peal, with the names its ringers had on its date.</summary>
        public void SetPeal(Peal* thePeal, uint noOfBellsInPeal)
        {
            peal = thePeal;
            // Typed names belong to the previous peal's rows, so they are dropped before the new
            // peal is shown.
            typedNames.Clear();
            PerformanceDate date = peal->Data.date;
            // The old cache is disposed and one is built for the new date; every existing row is
            // refilled from it before the row count is adjusted.
            cache?.Dispose();
            cache = RingerDisplayCache.CreateDisplayCacheWithRingers(database, &date, true, true);
            foreach (RingerObject row in rows)
            {
                row.BeginUpdate(false);
                row.EndUpdate(cache);
            }
            UpdateNoOfBells(noOfBellsInPeal);
        }

        /// <summary>Lists the ringers of the peal's new date, where that changes who is current.</summary>
        public void DateChanged()
        {
            PerformanceDate date = peal->Data.date;
            // A new cache is built only when the cache reports that it needs regenerating for the
            // new date; otherwise the rows stay as they are.
            if (cache.NeedRegeneration(&date))
            {
                // The old cache stays alive until every row has been refilled from the new one,
                // and is disposed only then.
                RingerDisplayCache oldCache = cache;
                cache = RingerDisplayCache.CreateDisplayCacheWithRingers(database, &date, true, true);
                foreach (RingerObject row in rows)
                {
                    row.BeginUpdate(true);
                    row.EndUpdate(cache);
                }
                oldCache.Dispose();
            }
        }

        /// <summary>
        /// Shows a row for each bell (uint.MaxValue: as many as the peal has ringers for); in an
        /// editing state, ringers on bells beyond the last are dropped from the peal.
        /// </summary>
        public void UpdateNoOfBells(uint newNoOfBells)
        {
            // There is nothing to show before SetPeal has given a peal.
            if (peal == null)
            {
                return;
            }
            PealData data = peal->Data;
            // uint.MaxValue takes the count from the peal: the highest bell among its ringers,
            // doubled in a handbell peal, where a ringer's bell is a pair. Ringers on 1 to 4 of a
            // handbell peal give 8 bells; a peal with no ringers gives 0 and so no rows.
            if (newNoOfBells == uint.MaxValue)
            {
                newNoOfBells = 0;
                foreach (PealRinger ringer in data.ringers)
                {
                    newNoOfBells = Math.Max(newNoOfBells, data.handbell ? ringer.bell * 2 : ringer.bell);
                }
            }
            noOfBells = newNoOfBells;
            // Rounds up, so 7 handbells give 4 rows, the last of them for a single bell.
            uint noOfRows = data.handbell ? (noOfBells + 1) / 2 : noOfBells;
            // Ringers beyond the last row are removed from the peal only while editing.
            // ringer.bell is compared with the row count, so in a handbell peal the bell is a pair
            // number. In view they stay in the peal, but no row shows them.
            if (Editing())
            {
                data.ringers.RemoveAll(ringer => ringer.bell > noOfRows);
            }
            SuspendLayout();
            // Rows are removed and disposed from the end, so the remaining rows keep bells 1 to
            // noOfRows.
            while (rows.Count > noOfRows)
            {
                RingerObject last = rows[rows.Count - 1];
                rows.Remove(last);
                Controls.Remove(last);
                last.Dispose();
            }
            while (rows.Count < noOfRows)
            {
                // A new row takes the next bell number and its editor is filled from the cache;
                // double clicks on the row and on each of its direct child controls open its
                // ringer.
                RingerObject row = new RingerObject(this, (uint)rows.Count + 1);
                cache.PopulateControl(row.Editor(), false);
                row.DoubleClick += OpenRinger;
                foreach (Control part in row.Controls)
                    part.DoubleClick += OpenRinger;
                rows.Add(row);
                Controls.Add(row);
            }
            // Every row is shown again, not only the new ones, because each is passed the new bell
            // count.
            foreach (RingerObject row in rows)
            {
                ShowRinger(row);
            }
            ResumeLayout();
        }

        private void ShowRinger(RingerObject row)
        {
            // A bell with no ringer in the peal shows a blank PealRinger; Find is called without
            // create, so showing a row never adds to the peal.
            PealRinger ringer = Find(row.BellNumber(), false) ?? new PealRinger();
            row.SetState(DucoWindowState.VIEW);
            // Ringer and strapper are passed as indexes into the cache; an unset id gives -1.
            row.SetRinger(peal, IndexOf(ringer.ringerId), ringer.conductor, ringer.strapperId == ObjectId.InvalidId ? -1 : IndexOf(ringer.strapperId), ringer.strapperConductor, noOfBells);
            // A name typed on this bell that matched no ringer is put back over what was just set,
            // with index -1. It stays visible through refreshes until it is chosen over or
            // resolved.
            foreach (bool strapper in new[] { false, true })
            {
                string typed;
                if (typedNames.TryGetValue(new KeyValuePair<uint, bool>(row.BellNumber(), strapper), out typed))
                {
                    row.SetNameAndConductor(typed, strapper ? ringer.strapperConductor : ringer.conductor, strapper, -1);
                }
            }
            row.SetState(RowState());
            row.CheckConductor(ringer.conductor, peal->Data.conductedType == TConductorType.SILENT, ringer.strapperConductor);
        }

        /// <summary>Outside editing, a double click on a bell's row opens the ringer who rang it.</summary>
        private void OpenRinger(object sender, EventArgs e)
        {
            if (Editing())
            {
                return;
            }
            Control row = (Control)sender;
            // The sender may be a control inside the row, so parents are climbed until the row
            // itself is reached.
            while (!(row is RingerObject))
                row = row.Parent;
            ObjectId id = new ObjectId((Find(((RingerObject)row).BellNumber(), false) ?? new PealRinger()).ringerId);
            RingerUI.ShowRinger(database, FindForm().MdiParent, &id);
        }

        private int IndexOf(uint ringerId)
        {
            ObjectId id = new ObjectId(ringerId);
            // An invalid id gives -1 without touching the cache; a valid one gives the index that
            // FindIndexOrAdd returns.
            return id.isValid() ? cache.FindIndexOrAdd(&id) : -1;
        }

        /// <summary>
        /// New peals and peals from a download are edited just like existing ones.
        /// </summary>
        private bool Editing() => state == DucoWindowState.EDIT || state == DucoWindowState.NEW || state == DucoWindowState.FROMDOWNLOAD;

        /// <summary>
        /// While editing, each row gets EDIT_RINGER rather than the list's own state.
        /// </summary>
        private DucoWindowState RowState() => Editing() ? DucoWindowState.EDIT_RINGER : state;

        public void SetState(DucoWindowState newState)
        {
            state = newState;
            foreach (RingerObject row in rows)
            {
                row.SetState(RowState());
            }
        }

        /// <summary>A handbell peal has a ringer to each pair of bells, and no strappers.</summary>
        public void SetHandbell(bool handbell)
        {
            foreach (RingerObject row in rows)
            {
                // The rows are told first, then UpdateNoOfBells regroups with the same bell count.
                // Switching an 8-bell peal to handbells goes from 8 rows to 4, and while editing
                // the ringers on bells 5 to 8 are removed from the peal.
                row.SetHandbell(handbell);
            }
            UpdateNoOfBells(noOfBells);
        }

        public void RefreshConductorControls()
        {
            foreach (RingerObject row in rows)
            {
                // A bell with no ringer is checked through a blank PealRinger, as not conducting.
                PealRinger ringer = Find(row.BellNumber(), false) ?? new PealRinger();
                row.CheckConductor(ringer.conductor, peal->Data.conductedType == TConductorType.SILENT, ringer.strapperConductor);
            }
        }

        /// <summary>A typed name that matches no ringer is shown in pink, ready for "Create".</summary>
        public void AddMissingRinger(int bellNumber, string name, bool conductor, bool strapper)
        {
            // bellNumber counts rows from 1, so the list grows when it is beyond the last row. In
            // a handbell peal the bell count is doubled: bell 5 there means 10 bells and 5 rows.
            if (rows.Count < bellNumber)
            {
                UpdateNoOfBells(peal->Data.handbell ? (uint)bellNumber * 2 : (uint)bellNumber);
            }
            // The name is recorded as typed for this slot, and the slot's ringer id is cleared
            // before the row shows it.
            RingerChanged(name, conductor, (uint)bellNumber, strapper);
            rows[bellNumber - 1].SetNameAndConductor(name, conductor, strapper, -1);
        }

        /// <summary>Puts each ringer typed in into the band, creating those the database lacks.</summary>
        public void CreateNewRingers(TabControl owner)
        {
            // A copy is iterated because resolved entries are removed from typedNames inside the
            // loop.
            foreach (KeyValuePair<KeyValuePair<uint, bool>, string> typed in new List<KeyValuePair<KeyValuePair<uint, bool>, string>>(typedNames))
            {
                string name = typed.Value.Trim();
                // Blank names stay in typedNames and are skipped.
                if (name.Length == 0)
                {
                    continue;
                }
                typedNames.Remove(typed.Key);
                PerformanceDate date = peal->Data.date;
                // The name is looked up as of the peal's date, passing true where
                // RingerChangedToUnknown passes false. The id is made known to the cache before it
                // goes into the peal, so the refreshed rows can show it.
                ObjectId id = new ObjectId(database.FindRinger(name, &date, true));
                cache.FindIndexOrAdd(&id);
                SetRingerId(typed.Key.Key, typed.Key.Value, id.objectId);
            }
            // With their names gone from typedNames, the refreshed rows show the stored ringers in
            // their place.
            UpdateNoOfBells(noOfBells);
            OnDataChanged();
        }

        public bool ShowStrapperCheckBox(uint bellNumber)
        {
            // False before a peal is set and for every bell of a handbell peal, because handbell
            // peals have no strappers.
            return peal != null && !peal->Data.handbell;
        }

        public void StrapperStatusChanged(uint bellNumber, bool hasStrapper)
        {
            // Unticking clears the strapper, its conductor mark and any strapper name still typed.
            // Ticking only raises the change; the strapper is set when a name is chosen.
            if (!hasStrapper)
            {
                PealRinger ringer = Find(bellNumber, false);
                if (ringer != null)
                {
                    ringer.strapperId = ObjectId.InvalidId;
                    ringer.strapperConductor = false;
                }
                typedNames.Remove(new KeyValuePair<uint, bool>(bellNumber, true));
            }
            OnDataChanged();
        }

        public void RingerChanged(RingerItem item, bool conductor, uint bellNumber, bool strapper)
        {
            // A chosen ringer replaces any name typed in this slot, so ShowRinger no longer puts
            // the typed text back.
            typedNames.Remove(new KeyValuePair<uint, bool>(bellNumber, strapper));
            SetRingerId(bellNumber, strapper, (uint)item.Id());
            // ConductorChanged also raises dataChangedEventHandler, once for the whole change.
            ConductorChanged(conductor, bellNumber, strapper);
        }

        public void RingerChanged(string typedName, bool conductor, uint bellNumber, bool strapper)
        {
            // The slot holds no ringer id until CreateNewRingers resolves the typed name.
            typedNames[new KeyValuePair<uint, bool>(bellNumber, strapper)] = typedName;
            SetRingerId(bellNumber, strapper, ObjectId.InvalidId);
            ConductorChanged(conductor, bellNumber, strapper);
        }

        /// <summary>
        /// The index of the ringer with this name in the rows' list, where a ringer of the
        /// database not listed is added; int.MaxValue for none.
        /// </summary>
        public int RingerChangedToUnknown(string typedName, bool conductor, uint bellNumber, bool strapper)
        {
            // The name is looked up as of the peal's date, passing false where CreateNewRingers
            // passes true. A negative index, as for no match, becomes int.MaxValue.
            PerformanceDate date = peal->Data.date;
            ObjectId id = new ObjectId(database.FindRinger(typedName, &date, false));
            int index = id.isValid() ? cache.FindIndexOrAdd(&id) : -1;
            return index < 0 ? int.MaxValue : index;
        }

        public void ConductorChanged(bool conductor, uint bellNumber, bool strapper)
        {
            // Find creates an entry for the bell if it has none, so a conductor mark on an empty
            // bell adds a PealRinger with no ringer id.
            PealRinger ringer = Find(bellNumber, true);
            if (strapper)
                ringer.strapperConductor = conductor;
            else
                ringer.conductor = conductor;
            OnDataChanged();
        }

        private void SetRingerId(uint bellNumber, bool strapper, uint ringerId)
        {
            // No event is raised here; each caller raises one afterwards, through ConductorChanged
            // or OnDataChanged.
            PealRinger ringer = Find(bellNumber, true);
            if (strapper)
                ringer.strapperId = ringerId;
            else
                ringer.ringerId = ringerId;
        }

        private PealRinger Find(uint bellNumber, bool create)
        {
            PealRinger found = peal->Data.ringers.Find(ringer => ringer.bell == bellNumber);
            if (found == null && create)
            {
                // A new entry is added and the list is sorted by bell, so the ringers end up in
                // bell order.
                found = new PealRinger { bell = bellNumber };
                peal->Data.ringers.Add(found);
                peal->Data.ringers.Sort((first, second) => first.bell.CompareTo(second.bell));
            }
            return found;
        }

        protected virtual void OnDataChanged()
        {
            dataChangedEventHandler?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The cache is made by this list and disposed with it; the peal is left alone.
                cache?.Dispose();
                cache = null;
            }
            base.Dispose(disposing);
        }
    }
}
