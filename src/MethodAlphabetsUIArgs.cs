/*
 * Bundles two option flags with a native AlphabetData pointer in one object.
 */
using Duco;

namespace DucoUI
{
    class MethodAlphabetsUIArgs
    {
        public bool uniqueMethods;
        public bool insideOnly;
        public unsafe AlphabetData* alphabets;
    }
}
