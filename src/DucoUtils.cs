using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    /// <summary>
    /// Conversions between the engine's values and the screens', and the questions every screen asks.
    /// </summary>
    public static unsafe class DucoUtils
    {
        /// <summary>The engine hands out .NET strings; a missing one shows as empty.</summary>
        public static string ConvertString(string engineString)
        {
            return engineString ?? "";
        }

        public static string ConvertString(NativeString* engineString)
        {
            return engineString == null ? "" : ConvertString(engineString->Data);
        }

        /// <summary>Back to the filters' defaults (or the ones they keep).</summary>
        public static void initDefaultFilters(StatisticFilters* filters) => filters->Data.Reset();

        /// <summary>New default statistic filters for the database.</summary>
        public static StatisticFilters* ConvertStatisticFilter(RingingDatabase* database) => StatisticFilters.Alloc()->Construct(database);

        /// <summary>A time in minutes as hours and minutes, "3:05".</summary>
        public static string TimeString(ulong minutes) => (minutes / 60) + ":" + (minutes % 60).ToString("00");

        /// <summary>Hands a string to the engine in a native string.</summary>
        public static void ConvertString(string source, NativeString* destination)
        {
            destination->Assign(source);
        }

        /// <summary>Asks whether to lose the changes to this object: true to keep editing.</summary>
        public static bool ConfirmLooseChanges(string objectName, Form owner)
        {
            return MessageBox.Show(owner, "Do you want to lose the changes to this " + objectName.ToLower() + "?", "Unsaved changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
        }

        /// <summary>Asks whether to make changes to the database that cannot be undone: true to go on.</summary>
        public static bool ConfirmChanges(Form owner)
        {
            return MessageBox.Show(owner, "These changes cannot be undone. Do you want to continue?", "Confirm changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
