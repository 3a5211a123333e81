using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    /// <summary>
    /// Cconfigurable cache for the Ringer display
    /// </summary>
    public unsafe partial class RingerDisplayCache : IDisposable
    {
        private DatabaseManager database;
        private PerformanceDate* nameRenderingDate;
        private bool addBlank;
        private bool currentRingers;

        // cache configuration
        private int yearsToCache;
        private bool ringerSubsetDisplayEnabled;

        // display configuration
        BindingList<RingerItem> bindingList;

        /// <summary>
        /// Builds the cache and fills the ringer list at once, so the returned cache is ready to
        /// bind to a combo box.
        /// </summary>
        public static RingerDisplayCache CreateDisplayCacheWithRingers(DatabaseManager database, PerformanceDate* renderingDate, bool currentRingers, bool addBlank)
        {
            RingerDisplayCache newCache = new RingerDisplayCache(database, renderingDate, addBlank, currentRingers);
            newCache.GenerateRingerOptions(renderingDate);
            return newCache;
        }

        public static RingerDisplayCache CreateDisplayCacheWithRingers(DatabaseManager database, bool currentRingers, bool addBlank)
        {
            return CreateDisplayCacheWithRingers(database, null, currentRingers, addBlank);
        }

        /// <summary>The ringers who pay a fee for a bell of some performance, by name, after a blank if asked.</summary>
        public static RingerDisplayCache CreateDisplayCacheWithFeePayers(DatabaseManager database, bool addBlank)
        {
            RingerDisplayCache newCache = new RingerDisplayCache(database, null, addBlank, false);
            if (addBlank)
            {
                newCache.bindingList.Add(new RingerItem("", ObjectId.InvalidId));
            }
            IEnumerable<uint> payers = database.Database()->peals.Data.Bodies<PealData>().SelectMany(peal => peal.fees).Select(fee => fee.feePayerId).Distinct();
            foreach (uint payer in payers.OrderBy(id => { ObjectId ringerId = new ObjectId(id); return database.RingerName(&ringerId, null); }, StringComparer.CurrentCultureIgnoreCase))
            {
                ObjectId payerId = new ObjectId(payer);
                newCache.AddRingerOption(&payerId);
            }
            return newCache;
        }

        /// <summary>A cache of the ringers who have conducted a performance, as ringer or strapper.</summary>
        public static RingerDisplayCache CreateDisplayCacheWithConductors(DatabaseManager database, bool addBlank)
        {
            RingerDisplayCache newCache = CreateDisplayCacheWithRingers(database, false, addBlank);
            HashSet<ulong> conductors = new HashSet<ulong>(database.Database()->peals.Data.Bodies<PealData>().SelectMany(peal => peal.ringers)
                .SelectMany(ringer => new[] { ringer.conductor ? ringer.ringerId : ObjectId.InvalidId, ringer.strapperConductor ? ringer.strapperId : ObjectId.InvalidId }).Select(id => (ulong)id));
            foreach (RingerItem item in newCache.bindingList.Where(item => item.Id() != ObjectId.InvalidId && !conductors.Contains(item.Id())).ToList())
            {
                newCache.bindingList.Remove(item);
            }
            return newCache;
        }

        /// <summary>
        /// Fills the list with every ringer's name as on the date, by name. With current ringers
        /// only, a ringer is listed who has rung in the years cached before the date, or never
        /// yet; the years grow while fewer than 25 are found.
        /// </summary>
        private void GenerateRingerOptions(PerformanceDate* date)
        {
            DateTime renderingDate = nameRenderingDate != null && nameRenderingDate->Valid() ? nameRenderingDate->ToDateTime() : DateTime.Today;
            ringerSubsetDisplayEnabled = currentRingers;
            Dictionary<uint, DateTime> lastRung = ringerSubsetDisplayEnabled ? LastPerformances(renderingDate) : null;
            List<RingerItem> items = new List<RingerItem>();
            while (true)
            {
                DateTime since = renderingDate.AddYears(-yearsToCache);
                items.Clear();
                ObjectId id = new ObjectId();
                for (bool found = database.FirstRinger(&id, false); found; found = database.NextRinger(&id, true, false))
                {
                    DateTime last;
                    if (!ringerSubsetDisplayEnabled || !lastRung.TryGetValue(id.objectId, out last) || (last >= since && last <= renderingDate))
                    {
                        items.Add(new RingerItem(database.RingerName(&id, nameRenderingDate), id.objectId));
                    }
                }
                if (!ringerSubsetDisplayEnabled || items.Count >= 25 || yearsToCache >= DucoUIConstants.MaxYearsToCache)
                {
                    break;
                }
                yearsToCache += DucoUIConstants.DefaultYearsToCache;
            }

            bindingList.Clear();
            if (addBlank)
            {
                bindingList.Add(new RingerItem("", ObjectId.InvalidId));
            }
            foreach (RingerItem item in items.OrderBy(item => item.DisplayName(), StringComparer.CurrentCultureIgnoreCase))
            {
                bindingList.Add(item);
            }
        }

        /// <summary>The date each ringer last rang, as ringer or strapper, up to the rendering date.</summary>
        private Dictionary<uint, DateTime> LastPerformances(DateTime renderingDate)
        {
            Dictionary<uint, DateTime> lastRung = new Dictionary<uint, DateTime>();
            foreach (PealData peal in database.Database()->peals.Data.Bodies<PealData>().Where(peal => peal.date.ToDateTime() <= renderingDate))
            {
                foreach (PealRinger ringer in peal.ringers)
                {
                    foreach (uint ringerId in new[] { ringer.ringerId, ringer.strapperId })
                    {
                        DateTime last;
                        if (!lastRung.TryGetValue(ringerId, out last) || last < peal.date.ToDateTime())
                        {
                            lastRung[ringerId] = peal.date.ToDateTime();
                        }
                    }
                }
            }
            return lastRung;
        }

        /// <summary>Adds the ringer to the end of the list; its index, or -1 for no such ringer.</summary>
        public int AddRingerOption(ObjectId* ringerId)
        {
            if (!database.ObjectExists(TObjectType.kRinger, ringerId))
            {
                return -1;
            }
            bindingList.Add(new RingerItem(database.RingerName(ringerId, nameRenderingDate), ringerId->objectId));
            return bindingList.Count - 1;
        }

        /// <summary>Binds the control to the list, selecting the database's default ringer or nothing.</summary>
        public void PopulateControl(ListControl toControl, bool selectDefaultRinger)
        {
            BindingSource source = new BindingSource();
            source.DataSource = this.bindingList;
            toControl.DataSource = source;
            ObjectId defaultRinger = new ObjectId(uint.Parse(database.Settings()->Data.Get("DefaultRinger", ObjectId.InvalidId.ToString())));
            toControl.SelectedIndex = -1;
            toControl.SelectedIndex = selectDefaultRinger && defaultRinger.isValid() ? FindIndexOrAdd(&defaultRinger) : -1;
        }

        /// <summary>
        /// Dispose all pointers
        /// </summary>
        private void _Cleanup()
        {
            _DisposeObjects();
        }

        /// <summary>
        /// Dispose pointers
        /// </summary>
        private unsafe void _DisposeObjects()
        {
            // The date is only set when the native allocation in the constructor succeeded, so a
            // null pointer means there is nothing to free.
            if (nameRenderingDate != null)
            {
                DateUtils.delete_PerformanceDate(nameRenderingDate);
                // The size passed here must match the 12 bytes allocated in the constructor.
                DuIUtilities.operator_delete(nameRenderingDate, 12);
                nameRenderingDate = null;
            }

            // Keeps this instance reachable until the native frees have finished.
            GC.KeepAlive(this);
            return;
        }

        /// <summary>
        /// Whether better to reload or not
        /// </summary>
        /// <param name="newRenderingDate"></param>
        /// <returns></returns>
        public unsafe bool NeedRegeneration(PerformanceDate* newRenderingDate)
        {
            // With filtering off or an empty list, the method drops through to the final return
            // and always asks for a reload.
            if (ringerSubsetDisplayEnabled && bindingList.Count() > 0)
            {
                // Fewer than 25 names while the cached span is still below the maximum asks for a
                // reload, even when the date has not moved.
                if (bindingList.Count() < 25 && yearsToCache < DucoUIConstants.MaxYearsToCache)
                {
                    return true;
                }

                // Moving to a later date keeps the cached list, since an earlier date gives a
                // superset of the current ringers.
                if (DateUtils.operator_less(nameRenderingDate, newRenderingDate))
                {
                    GC.KeepAlive(this);
                    return false; // prior date will give a superset of current ringers so don't need to reload
                }

                uint diffInDays = DateUtils.DifferenceInDays(newRenderingDate, nameRenderingDate);

                // Up to 90 days later keeps the cached list, for example a move of 60 days.
                if (diffInDays < 91)
                {
                    GC.KeepAlive(this);
                    return false; // three months or less into the future won't alter the list of current ringers
                }

                // A move of a year or more restores the default span before the reload that
                // follows.
                if (diffInDays >= 365)
                {
                    yearsToCache = DucoUIConstants.DefaultYearsToCache;
                }
            }

            return true; // need to reload the cache
        }

        /// <summary>
        /// Populate the control with ringers with the selected ringer 
        /// </summary>
        /// <param name="toControl"></param>
        /// <param name="ringerId"></param>
        public void RepopulateControl(ComboBox toControl, ObjectId* ringerId)
        {
            BindingSource source = new BindingSource();
            source.DataSource = this.bindingList;

            toControl.DataSource = source;
            // The selected ringer is appended if it is missing, so the combo box can always select
            // it unless adding fails and -1 is returned.
            int index = FindIndexOrAdd(ringerId);
            toControl.SelectedIndex = index;

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Update a ringer's name option.
        /// </summary>
        public unsafe bool UpdateRingerOption(ObjectId* ringerId)
        {
            // The lookup appends a missing ringer, so an update for an unknown id adds it first
            // and then sets its name.
            int index = FindIndexOrAdd(ringerId);

            if (index != -1)
            {
                // The name is rendered for the cached date, not for today.
                string name = database.RingerName(ringerId, nameRenderingDate);
                RingerItem testOption = new RingerItem(name, (uint)(*(long*)ringerId));
                bindingList[index].SetDisplayName(name);
                GC.KeepAlive(this);
                return true;
            }

            return false;
        }

        public unsafe bool RemoveRingerOption(ObjectId* ringerId)
        {
            // The lookup appends a missing ringer, so removing an unknown id adds it and then
            // removes it again.
            int index = FindIndexOrAdd(ringerId);

            if (index != -1)
            {
                bindingList.RemoveAt(index);
                GC.KeepAlive(this);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Find index of a ringer, add missing ringers and return the index of the added ringer
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public unsafe int FindIndexOrAdd(ObjectId* id)
        {
            for (int index = 0; index < bindingList.Count; index++)
            {
                // Compares the first 8 bytes of the native id with the item's id.
                if (bindingList[index].Id() == (ulong)(*(long*)id))
                {
                    return index;
                }
            }

            if (AddRingerOption(id) != -1)
            {
                // A new ringer is appended at the end of the list, so its index is the last
                // position.
                int index = (bindingList.Count() - 1);

                GC.KeepAlive(this);
                return index;
            }

            GC.KeepAlive(this);
            return -1;
        }

        /// <summary>
        /// Return if this control is filtering ringers
        /// </summary>
        /// <returns></returns>
        public bool RingerSubsetDisplayEnabled()
        {
            return ringerSubsetDisplayEnabled;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="database"></param>
        /// <param name="perfDate"></param>
        /// <param name="addBlank"></param>
        /// <param name="currentRingers"></param>
        private unsafe RingerDisplayCache(DatabaseManager database, PerformanceDate* perfDate, bool addBlank, bool currentRingers)
        {
            this.database = database;
            this.addBlank = addBlank;
            this.currentRingers = currentRingers;

            // set up the cache configuration
            this.yearsToCache = DucoUIConstants.DefaultYearsToCache;
            this.ringerSubsetDisplayEnabled = false;

            bool constructed = false;
            PerformanceDate* memory = null;

            PerformanceDate* renderingDate;
            try
            {
                // Allocates a 12-byte native date that _DisposeObjects frees using the same size.
                memory = (PerformanceDate*)DuIUtilities.operator_new(12);

                if (memory != null)
                {
                    // Copies the caller's date so the cache owns its own copy, separate from the
                    // caller's pointer.
                    renderingDate = DateUtils.PerformanceDate(memory, perfDate);
                    constructed = true;
                }
                else
                {
                    renderingDate = null;
                    constructed = true;
                }
            }
            finally
            {
                // The flag is set only after allocation and construction both succeed, so an
                // exception in between frees the raw block.
                if (!constructed)
                // entered catch block
                {
                    DuIUtilities.operator_delete(memory, 12);
                }
            }
            this.nameRenderingDate = renderingDate;
            // The list starts empty and is filled by GenerateRingerOptions in the factory.
            this.bindingList = new BindingList<RingerItem>();
        }

        /// <summary>
        /// Dispose pattern implementation
        /// </summary>
        /// <param name="disposing"></param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both paths end up freeing the native date, because _Cleanup only calls
            // _DisposeObjects.
            if (disposing)
            {
                _Cleanup();
            }
            else
            {
                _DisposeObjects();
            }
        }

        /// <summary>
        /// Dispose of instance
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

            // The native date is already freed here, so finalization is suppressed.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
            return;
        }
    }
}
