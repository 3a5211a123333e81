namespace Duco.ObjectModel
{
    /// <summary>The engine's free functions for the tower data file.</summary>
    public static unsafe class Method
    {
        /// <summary>Frees a loaded tower data file and its block.</summary>
        public static void DestroyDoveDatabase(DoveDatabase* dove)
        {
            dove->Destruct();
            DucoUI.Module1.delete(dove, (ulong)sizeof(DoveDatabase));
        }
    }
}
