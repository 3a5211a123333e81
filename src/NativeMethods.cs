/*
 * Gathers free functions the screens call on the engine: search-column settings stored as "True"
 * or "False" text, wrappers and searches built in blocks from Module1, and helpers for statistic
 * filters, CSV settings presets, id lists, towers and alphabets. Each create function allocates a
 * zeroed block and assigns the object into it. Its matching delete disposes the object before
 * freeing the block, so the two must be used as a pair.
 */
using Duco;

namespace DucoUI
{
    /// <summary>
    /// Engine calls that the screens make through free functions rather than through an object.
    /// </summary>
    public static unsafe class NativeMethods
    {
        /// <summary>The treble's path is drawn where the settings ask for it and the treble is a hunt bell, home at each lead end.</summary>
        public static bool MethodShowTreble(Method* method, DatabaseSettings* settings)
        {
            // A missing setting counts as "True", so the treble shows unless turned off; when it
            // is off, the notation is not parsed at all. A lead end such as "1352746" starts with
            // "1" and shows the treble; "2143" would not.
            return settings->Data.Get("ShowTreble", "True") == "True" && new PlaceNotationData(method->Data.placeNotation, method->Data.order).LeadEnd().StartsWith("1");
        }
        /// <summary>
        /// Freed with ImportExportProgressWrapper.Delete, which also releases the window's handle.
        /// </summary>
        public static void createImportExportProgressWrapper(ImportExportProgressCallbackUI ui, out ImportExportProgressWrapper* wrapper) => wrapper = ImportExportProgressWrapper.Create(ui);

        public static void createManagedProgressCallback(ProgressCallbackUI ui, out ProgressCallbackWrapper* wrapper)
        {
            // Module1.@new zeroes the block before the wrapper is assigned over it.
            wrapper = (ProgressCallbackWrapper*)Module1.@new((ulong)sizeof(ProgressCallbackWrapper));
            *wrapper = new ProgressCallbackWrapper(ui);
        }

        public static void deleteManagedProgressCallback(ProgressCallbackWrapper* wrapper)
        {
            if (wrapper != null)
            {
                // Disposing before freeing releases the wrapper's own resources while its memory
                // is still valid; a null pointer is skipped.
                wrapper->Dispose();
                Module1.delete(wrapper, (ulong)sizeof(ProgressCallbackWrapper));
            }
        }

        public static void createDatabaseSearch(RingingDatabase* database, out DatabaseSearch* search)
        {
            search = (DatabaseSearch*)Module1.@new((ulong)sizeof(DatabaseSearch));
            *search = new DatabaseSearch(database);
        }

        /// <summary>
        /// The search must not be null here: it is disposed, then its block is freed.
        /// </summary>
        public static void deallocateDatabaseSearch(DatabaseSearch* search)
        {
            search->Dispose();
            Module1.delete(search, (ulong)sizeof(DatabaseSearch));
        }

        /// <summary>Whether the performance search shows a column, by its setting's name ("Associations", "Ring", ...); shown unless turned off.</summary>
        public static bool showsInSearch(DatabaseSettings* settings, string column) => settings->Data.Get("Shows" + column + "InSearch", "True") == "True";

        /// <summary>
        /// Stored as bool.ToString(), which gives "True" or "False", matching the "True" that
        /// showsInSearch compares against; for "Ring" the key is "ShowsRingInSearch".
        /// </summary>
        private static void setShowsInSearch(DatabaseSettings* settings, string column, bool show) => settings->Data.Set("Shows" + column + "InSearch", show.ToString());

        public static void setShowsAssociationsInSearch(DatabaseSettings* settings, bool show) => setShowsInSearch(settings, "Associations", show);

        public static void setShowsComposerInSearch(DatabaseSettings* settings, bool show) => setShowsInSearch(settings, "Composer", show);

        public static void setShowsConductorInSearch(DatabaseSettings* settings, bool show) => setShowsInSearch(settings, "Conductor", show);

        public static void setShowsRingInSearch(DatabaseSettings* settings, bool show) => setShowsInSearch(settings, "Ring", show);

        public static void setShowsBellRungAsInSearch(DatabaseSettings* settings, bool show) => setShowsInSearch(settings, "BellRungAs", show);

        public static void setShowsReferencesInSearch(DatabaseSettings* settings, bool show) => setShowsInSearch(settings, "References", show);
        /// <summary>
        /// Forwards to Module1's pair, so any of the forwarding deletes can free a block from here.
        /// </summary>
        public static void* New(ulong size) => Module1.@new(size);

        public static void Delete(void* p, ulong size) => Module1.delete(p, size);

        public static StatisticFilters* ConstructStatisticFilters(StatisticFilters* memory, RingingDatabase* database) => memory->Construct(database);

        /// <summary>Sets the filters to their defaults; nothing for no filters.</summary>
        public static void InitialiseStatisticFilters(StatisticFilters* filters)
        {
            // A null pointer is allowed here, whereas Construct and Destroy dereference theirs.
            if (filters != null)
                DucoUtils.initDefaultFilters(filters);
        }

        /// <summary>
        /// Destroys the filters only; their block stays until Delete.
        /// </summary>
        public static void DestroyStatisticFilters(StatisticFilters* filters) => filters->Destruct();
        /// <summary>The CSV import settings: freeing them, presets, and one column setting by its name.</summary>
        public static void DestroySettingsFile(SettingsFile* settings) => settings->Destruct();

        public static void delete(void* p, ulong size) => Module1.delete(p, size);

        public static void SetPealBookSettings(SettingsFile* settings) => settings->SetPreset(SettingsFileData.PealBookSettings);

        /// <summary>
        /// Differs from the two preset calls around it only in passing an empty preset name.
        /// </summary>
        public static void ClearSettings(SettingsFile* settings) => settings->SetPreset("");

        public static void SetDefaultSettings(SettingsFile* settings) => settings->SetPreset(SettingsFileData.DefaultSettings);

        /// <summary>
        /// The setting is looked up by the text the native string holds.
        /// </summary>
        public static void SetSetting(SettingsFile* settings, NativeString* settingId, int value) => settings->Set(settingId->Data, value);

        public static void DestroyNativeIdList(NativeIdList* list) => list->Destroy();

        public static string TowerFullName(Tower* tower) => tower->Data.FullName();

        /// <summary>
        /// Constructs in the caller's block, as ConstructStatisticFilters does.
        /// </summary>
        public static AlphabetData* ConstructAlphabetData(AlphabetData* memory) => memory->Construct();

        public static ObjectDatabase* GetTowersDatabase(RingingDatabase* database) => DucoNative.TowersDatabase(database);

        /// <summary>
        /// The filters and uniqueTowers are passed through, and the results go into the caller's
        /// alphabets.
        /// </summary>
        public static void GenerateTowerAlphabets(ObjectDatabase* towers, StatisticFilters* filters, bool uniqueTowers, AlphabetData* alphabets) => AlphabetGenerator.Towers(towers, filters, uniqueTowers, alphabets);
    }
}
