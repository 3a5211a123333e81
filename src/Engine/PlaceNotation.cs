using System;
using System.Collections.Generic;
using System.Linq;

namespace Duco
{
    /// <summary>A method's place notation, parsed for its stage. The struct holds the handle of its body.</summary>
    public unsafe struct PlaceNotation
    {
        private IntPtr handle;

        public PlaceNotationData Data => NativeHandle.Get<PlaceNotationData>(handle);

        public static PlaceNotation* Create(string notation, uint order)
        {
            PlaceNotation* created = (PlaceNotation*)DucoUI.Module1.@new((ulong)sizeof(PlaceNotation));
            created->handle = NativeHandle.New(new PlaceNotationData(notation, order));
            return created;
        }

        public static void Delete(PlaceNotation* notation)
        {
            if (notation != null)
                NativeHandle.Free(notation->handle);
            DucoUI.Module1.delete(notation, (ulong)sizeof(PlaceNotation));
        }
    }

    /// <summary>
    /// The body of PlaceNotation: the changes of one lead. Places are written with the bell
    /// symbols (1234567890ET...), a cross as x or -, and changes apart by dots; each part of a
    /// notation with a comma (and a part after &amp;) is symmetric: it is rung forwards, then
    /// backwards without its last change, as "x16x16x16,12" for Plain Bob Minor (a part after +
    /// is rung as written). Places the
    /// stage implies may be left out: 1 where the lowest place is even, the stage where the
    /// places above the highest one are odd in number.
    /// </summary>
    public sealed class PlaceNotationData
    {
        public const string BellSymbols = "1234567890ETABCDFGHJKLMNPQRSUVWYZ";

        public readonly uint Order;
        /// <summary>The places made at each change of a lead, from 1, the implied ones included; none for a cross.</summary>
        public readonly List<uint[]> Changes = new List<uint[]>();

        public PlaceNotationData(string notation, uint order)
        {
            Order = order;
            Valid = order >= 3 && order <= BellSymbols.Length && Parse(notation.ToUpperInvariant().Replace(" ", ""));
        }

        /// <summary>False where a place is not a bell of the stage, bells cannot swap in pairs, or there are no changes.</summary>
        public bool Valid { get; }

        public int LeadLength => Changes.Count;

        private bool Parse(string notation)
        {
            string[] parts = notation.Split(',');
            foreach (string part in parts)
            {
                bool symmetric = part.StartsWith("&") || (parts.Length > 1 && !part.StartsWith("+"));
                List<uint[]> changes = new List<uint[]>();
                foreach (string change in part.TrimStart('&', '+').Replace("-", "X").Replace("X", ".X.").Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    uint[] places = Places(change);
                    if (places == null)
                        return false;
                    changes.Add(places);
                }
                Changes.AddRange(changes);
                if (symmetric)
                    Changes.AddRange(Enumerable.Reverse(changes).Skip(1));
            }
            return Changes.Count > 0;
        }

        private uint[] Places(string change)
        {
            if (change == "X")
                return Order % 2 == 0 ? new uint[0] : null;
            List<uint> places = new List<uint>();
            foreach (char symbol in change)
            {
                int place = BellSymbols.IndexOf(symbol) + 1;
                if (place < 1 || place > Order || places.Contains((uint)place))
                    return null;
                places.Add((uint)place);
            }
            places.Sort();
            if (places[0] % 2 == 0)
                places.Insert(0, 1);
            if ((Order - places[places.Count - 1]) % 2 == 1)
                places.Add(Order);
            for (int i = 1; i < places.Count; ++i)
            {
                if ((places[i] - places[i - 1]) % 2 == 0)
                    return null;
            }
            return places.ToArray();
        }

        public uint[] Rounds() => Enumerable.Range(1, (int)Order).Select(bell => (uint)bell).ToArray();

        /// <summary>The row after the change: the bells in places stay, the others swap in pairs.</summary>
        public static uint[] Apply(uint[] row, uint[] places)
        {
            uint[] next = (uint[])row.Clone();
            for (int position = 0; position < row.Length; ++position)
            {
                if (!places.Contains((uint)position + 1) && position + 1 < row.Length)
                {
                    next[position] = row[position + 1];
                    next[position + 1] = row[position];
                    ++position;
                }
            }
            return next;
        }

        /// <summary>The rows of a lead from its lead head: LeadLength + 1 rows, the last the next lead head.</summary>
        public void GenerateLead(uint[] leadHead, List<uint[]> rows)
        {
            rows.Clear();
            rows.Add(leadHead);
            foreach (uint[] places in Changes)
                rows.Add(Apply(rows[rows.Count - 1], places));
        }

        /// <summary>The row the first lead ends in (the second lead head), as "15738264".</summary>
        public string LeadEnd()
        {
            List<uint[]> rows = new List<uint[]>();
            GenerateLead(Rounds(), rows);
            return RowString(rows[rows.Count - 1]);
        }

        public static string RowString(uint[] row) => new string(row.Select(bell => BellSymbols[(int)bell - 1]).ToArray());

        /// <summary>The leads of the plain course: how often the first lead's end is rung before rounds come back.</summary>
        public uint NumberOfLeads()
        {
            if (!Valid)
                return 0;
            List<uint[]> rows = new List<uint[]>();
            uint[] leadHead = Rounds();
            uint leads = 0;
            do
            {
                GenerateLead(leadHead, rows);
                leadHead = rows[rows.Count - 1];
                ++leads;
            } while (RowString(leadHead) != RowString(Rounds()));
            return leads;
        }
    }
}
