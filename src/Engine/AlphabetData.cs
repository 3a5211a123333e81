using System;
using System.Collections.Generic;
using System.Linq;
using DucoUI;

namespace Duco
{
    /// <summary>The alphabets an AlphabetGenerator fills; the struct holds the handle of its body.</summary>
    public unsafe struct AlphabetData
    {
        private IntPtr handle;

        public AlphabetResult Data => NativeHandle.Get<AlphabetResult>(handle);

        /// <summary>Constructs no alphabets in this block and returns it.</summary>
        public AlphabetData* Construct()
        {
            handle = NativeHandle.New(new AlphabetResult());
            fixed (AlphabetData* self = &this)
                return self;
        }

        public void Destruct()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }

        public static IntPtr Create() => (IntPtr)((AlphabetData*)Module1.@new((ulong)sizeof(AlphabetData)))->Construct();

        /// <summary>Destroys the alphabets and frees their block.</summary>
        public static void Delete(AlphabetData* alphabets)
        {
            if (alphabets != null)
                alphabets->Destruct();
            Module1.delete(alphabets, (ulong)sizeof(AlphabetData));
        }
    }

    /// <summary>A letter of an alphabet: the method or tower whose name gave it, and the performance that rang it.</summary>
    public sealed class AlphabetLetter
    {
        public uint objectId;
        public string name;
        public uint pealId;
    }

    /// <summary>The body of AlphabetData: alphabets filled letter by letter, oldest performance first.</summary>
    public sealed class AlphabetResult
    {
        /// <summary>Each alphabet: per letter, A first, what filled it, or null.</summary>
        public readonly List<AlphabetLetter[]> alphabets = new List<AlphabetLetter[]>();

        /// <summary>The alphabets with every letter filled.</summary>
        public int Complete() => alphabets.Count(alphabet => alphabet.All(letter => letter != null));

        /// <summary>
        /// Puts the object, by the first letter of its name (A to Z, else nothing), into the first
        /// alphabet where that letter is open. Where each object counts once, one already in an
        /// alphabet is left out.
        /// </summary>
        public void Add(uint objectId, string letterName, string name, uint pealId, bool unique)
        {
            char letter = char.ToUpperInvariant(letterName.Trim().FirstOrDefault());
            if (letter < 'A' || letter > 'Z' || (unique && alphabets.Any(alphabet => alphabet.Any(filled => filled?.objectId == objectId))))
                return;
            AlphabetLetter[] open = alphabets.FirstOrDefault(alphabet => alphabet[letter - 'A'] == null);
            if (open == null)
                alphabets.Add(open = new AlphabetLetter[26]);
            open[letter - 'A'] = new AlphabetLetter { objectId = objectId, name = name, pealId = pealId };
        }
    }
}
