/*
 * Declares an internal class with no members besides an empty parameterless constructor.
 */
using System.Windows.Forms;

using ChangeType = Duco.ChangeType;

namespace DucoUI
{
    internal unsafe class SearchUtils
    {
        public SearchUtils()
        {
            
        }
    }
}
