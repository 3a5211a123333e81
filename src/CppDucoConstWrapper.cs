namespace DucoUI
{
    /// <summary>
    /// The engine's constants. They are ready from the start, so touching them, as a screen does
    /// before it first uses them, has nothing to do.
    /// </summary>
    public static class CppDucoConstWrapper
    {
        public static void STouchProperty()
        {
        }
    }
}
