namespace DucoUI
{
    public static class DucoUIConstants
    {
        /// <summary>The years of performances whose ringers a ringer list shows when it shows only current ringers.</summary>
        public const int DefaultYearsToCache = 5;
        public const int MaxYearsToCache = 25;
    }
}
