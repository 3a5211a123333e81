using Duco;

namespace DucoUI
{
    /// <summary>What a search window hands its worker: the search, which the worker then owns and frees.</summary>
    public unsafe class SearchUIArgs
    {
        public DatabaseSearch* search;
    }
}
