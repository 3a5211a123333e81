using Duco;

namespace DucoUI
{
    /// <summary>
    /// Engine calls that the screens make through free functions rather than through an object.
    /// </summary>
    public static unsafe class NativeMethods
    {
        /// <summary>The CSV import settings: freeing them, presets, and one column setting by its name.</summary>
        public static void DestroySettingsFile(SettingsFile* settings) => settings->Destruct();

        public static void delete(void* p, ulong size) => Module1.delete(p, size);

        public static void SetPealBookSettings(SettingsFile* settings) => settings->SetPreset(SettingsFileData.PealBookSettings);

        public static void ClearSettings(SettingsFile* settings) => settings->SetPreset("");

        public static void SetDefaultSettings(SettingsFile* settings) => settings->SetPreset(SettingsFileData.DefaultSettings);

        public static void SetSetting(SettingsFile* settings, NativeString* settingId, int value) => settings->Set(settingId->Data, value);
    }
}
