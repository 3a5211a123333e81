using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// A tower: the handle of its body, then its id, as every record starts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Tower
    {
        private IntPtr handle;
        public ObjectId objectId;

        public Tower()
        {
            handle = NativeHandle.New(new TowerData());
            objectId = new ObjectId();
        }

        public TowerData Data => NativeHandle.Get<TowerData>(handle);

        public static implicit operator Tower*(Tower value) => (Tower*)RingingRecord.Allocate(&value, (ulong)sizeof(Tower));

        public void Destruct()
        {
            fixed (Tower* self = &this)
                RingingRecord.Destruct(self);
        }
    }

    /// <summary>A ring of a tower: some of its bells, rung as a set.</summary>
    public sealed class Ring
    {
        public uint id;
        public string name = "";
        public uint noOfBells;
        /// <summary>The tower's bell numbers (1 = its lightest) that make up this ring.</summary>
        public List<uint> bells = new List<uint>();
        /// <summary>In hundredweight, quarters and pounds, as written.</summary>
        public string tenorWeight = "";
        public string tenorKey = "";
    }

    /// <summary>The body of a Tower.</summary>
    public sealed class TowerData : RingingObject
    {
        public string name = "";
        public string city = "";
        public string county = "";
        public string alsoKnownAs = "";
        public uint noOfBells;
        public bool handbell;
        public bool antiClockwise;
        public bool removed;
        public string notes = "";
        public string doveReference = "";
        public string towerbaseId = "";
        /// <summary>Degrees; NaN where the position is not known.</summary>
        public double latitude = double.NaN;
        public double longitude = double.NaN;
        public uint pictureId = ObjectId.InvalidId;
        public uint linkedTowerId = ObjectId.InvalidId;
        public PerformanceDate firstRungDate;
        /// <summary>Per tower bell: 0 normal, else a flat, sharp or extra treble (TRenameBellType).</summary>
        public List<uint> bellNames = new List<uint>();
        public List<Ring> rings = new List<Ring>();

        /// <summary>The name, town and county, as a tower is listed.</summary>
        public string FullName() => string.Join(", ", new[] { name, city, county }.Where(part => part.Length > 0));

        public Ring FindRing(uint ringId) => rings.FirstOrDefault(ring => ring.id == ringId);

        /// <summary>The ring whose tenor is the tower's: the one with its heaviest bell, else the one of most bells; null where it has none.</summary>
        public Ring TenorRing() => rings.FirstOrDefault(ring => ring.bells.Contains(noOfBells)) ?? rings.OrderByDescending(ring => ring.noOfBells).FirstOrDefault();

        public TRenameBellType BellType(uint bell) => bell >= 1 && bell <= bellNames.Count ? (TRenameBellType)bellNames[(int)bell - 1] : TRenameBellType.ERenameNormal;

        /// <summary>
        /// The name of a tower bell (1 = its lightest): the ordinary bells are numbered in turn, a
        /// sharp takes the number of the bell above it in weight, a flat that of the bell below.
        /// </summary>
        public string BellName(uint bell)
        {
            uint numbered = (uint)Enumerable.Range(1, (int)bell).Count(lighter => BellType((uint)lighter) == TRenameBellType.ERenameNormal);
            switch (BellType(bell))
            {
                case TRenameBellType.ERenameExtraTreble:
                    return "ET";
                case TRenameBellType.ERenameSharp:
                    return (numbered + 1) + "#";
                case TRenameBellType.ERenameFlat:
                    return numbered + "b";
                default:
                    return numbered.ToString();
            }
        }

        public bool HasPosition() => !double.IsNaN(latitude) && !double.IsNaN(longitude);

        /// <summary>The distance in miles over the earth's surface; NaN where either position is not known.</summary>
        public double DistanceTo(TowerData other)
        {
            const double radians = Math.PI / 180, earthRadiusInMiles = 3958.8;
            double a = Math.Pow(Math.Sin((other.latitude - latitude) * radians / 2), 2)
                + Math.Cos(latitude * radians) * Math.Cos(other.latitude * radians) * Math.Pow(Math.Sin((other.longitude - longitude) * radians / 2), 2);
            return 2 * earthRadiusInMiles * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        /// <summary>What is wrong with the tower, or "" where nothing is.</summary>
        public string ErrorString()
        {
            List<string> errors = new List<string>();
            if (name.Trim().Length == 0)
                errors.Add("No name");
            if (city.Trim().Length == 0)
                errors.Add("No town");
            if (noOfBells == 0)
                errors.Add("No bells");
            if (rings.Count == 0)
                errors.Add("No rings");
            foreach (Ring ring in rings.Where(ring => ring.bells.Count != ring.noOfBells || ring.bells.Any(bell => bell < 1 || bell > noOfBells)))
                errors.Add("Ring " + ring.name + " does not match its bells");
            return string.Join(", ", errors);
        }

        public override void Write(BinaryWriter writer)
        {
            foreach (string text in new[] { name, city, county, alsoKnownAs, notes, doveReference, towerbaseId })
            {
                writer.Write(text);
            }
            writer.Write(noOfBells);
            writer.Write(handbell);
            writer.Write(antiClockwise);
            writer.Write(removed);
            writer.Write(latitude);
            writer.Write(longitude);
            writer.Write(pictureId);
            writer.Write(linkedTowerId);
            firstRungDate.Write(writer);
            WriteNumbers(writer, bellNames);
            writer.Write(rings.Count);
            foreach (Ring ring in rings)
            {
                writer.Write(ring.id);
                writer.Write(ring.name);
                writer.Write(ring.noOfBells);
                WriteNumbers(writer, ring.bells);
                writer.Write(ring.tenorWeight);
                writer.Write(ring.tenorKey);
            }
        }

        public override void Read(BinaryReader reader)
        {
            name = reader.ReadString();
            city = reader.ReadString();
            county = reader.ReadString();
            alsoKnownAs = reader.ReadString();
            notes = reader.ReadString();
            doveReference = reader.ReadString();
            towerbaseId = reader.ReadString();
            noOfBells = reader.ReadUInt32();
            handbell = reader.ReadBoolean();
            antiClockwise = reader.ReadBoolean();
            removed = reader.ReadBoolean();
            latitude = reader.ReadDouble();
            longitude = reader.ReadDouble();
            pictureId = reader.ReadUInt32();
            linkedTowerId = reader.ReadUInt32();
            firstRungDate = PerformanceDate.Read(reader);
            bellNames = ReadNumbers(reader);
            rings = new List<Ring>();
            for (int count = reader.ReadInt32(); count > 0; --count)
            {
                rings.Add(new Ring { id = reader.ReadUInt32(), name = reader.ReadString(), noOfBells = reader.ReadUInt32(), bells = ReadNumbers(reader), tenorWeight = reader.ReadString(), tenorKey = reader.ReadString() });
            }
        }
    }
}
