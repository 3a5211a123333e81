using System.Collections.Generic;

namespace DucoUI
{
    /// <summary>What ImportNotationUI's worker imports: the collection file and the ids of the methods to give notation.</summary>
    internal class ImportNotationUIArgs
    {
        public string fileName;
        public List<uint> methods;
    }
}
