namespace DucoUI
{
    /// <summary>Another spelling of the engine's memory: it forwards to Module1.</summary>
    public static unsafe class DuIUtilities
    {
        public static void* operator_new(int size) => Module1.@new((ulong)size);

        public static void operator_delete(void* memory, int size) => Module1.delete(memory, (ulong)size);
    }
}
