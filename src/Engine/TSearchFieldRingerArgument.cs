using System;
using System.Linq;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// A ringer who must have rung in a performance, on the bell given: the handle of its body,
    /// laid out as TSearchArgument.
    /// </summary>
    public unsafe struct TSearchFieldRingerArgument
    {
        private IntPtr handle;

        /// <summary>The ringer with the id, or else whose name holds the text, on the bell ("Any bell", "Treble", "3", "N-1", "Tenor").</summary>
        public TSearchFieldRingerArgument(uint ringerId, string name, string bell)
        {
            handle = NativeHandle.New(new RingerSearchArgument(ringerId, name, bell));
        }

        public RingerSearchArgument Data => NativeHandle.Get<RingerSearchArgument>(handle);

        public static implicit operator TSearchFieldRingerArgument*(TSearchFieldRingerArgument value)
        {
            TSearchFieldRingerArgument* block = (TSearchFieldRingerArgument*)Module1.@new((ulong)sizeof(TSearchFieldRingerArgument));
            *block = value;
            return block;
        }

        /// <summary>Constructs a copy of the source in place; the body never changes, so both share it.</summary>
        public static TSearchFieldRingerArgument* Copy(TSearchFieldRingerArgument* place, TSearchFieldRingerArgument* source)
        {
            place->handle = NativeHandle.New(source->Data);
            return place;
        }

        public void Destruct()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }

    /// <summary>The body of TSearchFieldRingerArgument.</summary>
    public sealed class RingerSearchArgument : SearchArgument
    {
        private readonly uint ringerId;
        private readonly string name;
        private readonly string bell;

        public RingerSearchArgument(uint ringerId, string name, string bell)
        {
            this.ringerId = ringerId;
            this.name = name.Trim();
            this.bell = bell.Trim();
        }

        /// <summary>Whether the ringer rang, or strapped, the bell asked for in the performance.</summary>
        public override bool Matches(RingingObject found, RingingDatabaseData database)
        {
            PealData peal = found as PealData;
            if (peal == null)
                return false;
            uint tenor = peal.ringers.Select(ringer => ringer.bell).DefaultIfEmpty(0u).Max();
            return peal.ringers.Any(ringer => OnBell(ringer.bell, tenor) && (Is(ringer.ringerId, peal, database) || Is(ringer.strapperId, peal, database)));
        }

        private bool Is(uint id, PealData peal, RingingDatabaseData database)
        {
            return ringerId != ObjectId.InvalidId ? id == ringerId : PealArguments.Named(id, peal, name, database);
        }

        /// <summary>
        /// Whether the bell is the one asked for: any bell, the treble, a number, the tenor, or
        /// "N-k", counted down from the tenor, the highest bell of the band.
        /// </summary>
        public bool OnBell(uint bellNumber, uint tenor)
        {
            uint number;
            if (bell.Length == 0 || bell == "Any bell")
                return true;
            if (bell == "Treble")
                return bellNumber == 1;
            if (bell == "Tenor")
                return bellNumber == tenor;
            if (bell.StartsWith("N-") && uint.TryParse(bell.Substring(2), out number))
                return bellNumber + number == tenor;
            return uint.TryParse(bell, out number) && bellNumber == number;
        }
    }
}
