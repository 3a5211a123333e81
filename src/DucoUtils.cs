namespace DucoUI
{
    /// <summary>
    /// Conversions between the engine's values and the screens'.
    /// </summary>
    public static class DucoUtils
    {
        /// <summary>The engine hands out .NET strings; a missing one shows as empty.</summary>
        public static string ConvertString(string engineString)
        {
            return engineString ?? "";
        }
    }
}
