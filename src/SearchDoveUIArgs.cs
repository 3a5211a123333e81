/*
 * Carries tower search options as plain public fields: a search string, a stage number, and
 * yes-or-no filter flags, with no logic of its own.
 */
using System.Windows.Forms;

namespace DucoUI
{
    internal class SearchDoveUIArgs
    {
        public string searchString;
        public uint stage;
        public bool atLeastStage;
        public bool ignoreTowersAlreadyRung;
        public bool onlyIgnoreTowersWhereAllBellsRung;
        public bool ukOnly;
        public bool cathedrals;
        public bool ignoreUnringable;
        public bool antiClockwise;
    }
}
