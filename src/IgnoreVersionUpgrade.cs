using Duco;

namespace DucoUI
{
    /// <summary>The user's choice to be offered no new versions, kept in the program's configuration.</summary>
    public static unsafe class IgnoreVersionUpgrade
    {
        private const string Setting = "IgnoreVersionUpgrade";

        public static void Ignore(DucoConfiguration* config) => config->Data.Set(Setting, "True");

        public static bool Ignored(DucoConfiguration* config) => config->Data.Get(Setting, "False") == "True";
    }
}
