using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// A ringer: the handle of its body, then its id, as every record starts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Ringer
    {
        private IntPtr handle;
        public ObjectId objectId;

        public Ringer()
        {
            handle = NativeHandle.New(new RingerData());
            objectId = new ObjectId();
        }

        public RingerData Data => NativeHandle.Get<RingerData>(handle);

        public static implicit operator Ringer*(Ringer value) => (Ringer*)RingingRecord.Allocate(&value, (ulong)sizeof(Ringer));

        public void Destruct()
        {
            fixed (Ringer* self = &this)
                RingingRecord.Destruct(self);
        }

        /// <summary>The number of names the ringer took after the first.</summary>
        public uint NumNames() => (uint)Data.names.Count;

        public void SetMale() => Data.gender = TGender.Male;

        public void SetFemale() => Data.gender = TGender.Female;

        public void SetNonHuman(bool nonHuman) => Data.nonHuman = nonHuman;

        public void SetDeceased(bool deceased) => Data.deceased = deceased;
    }

    public enum TGender
    {
        Unknown,
        Male,
        Female,
    }

    /// <summary>A name a ringer took from a date on.</summary>
    public sealed class RingerName
    {
        public string forename = "";
        public string surname = "";
        public PerformanceDate fromDate;
    }

    /// <summary>The body of a Ringer.</summary>
    public sealed class RingerData : RingingObject
    {
        public string forename = "";
        public string surname = "";
        /// <summary>Later names, each from its date on, oldest first.</summary>
        public List<RingerName> names = new List<RingerName>();
        public string alsoKnownAs = "";
        public TGender gender;
        public bool nonHuman;
        public bool deceased;
        public PerformanceDate deceasedDate;
        public string pealbaseReference = "";
        public string notes = "";
        public List<uint> linkedRingerIds = new List<uint>();

        /// <summary>
        /// The name in use on the date: the latest later name taken by then, else the first
        /// name. With no date, the name in use now. Surname first, it reads "Surname, Forename".
        /// </summary>
        public unsafe string Name(PerformanceDate* date, bool surnameFirst = false)
        {
            string first = forename, last = surname;
            foreach (RingerName name in names)
            {
                if (date == null || !date->Valid() || name.fromDate.ToDateTime() <= date->ToDateTime())
                {
                    first = name.forename;
                    last = name.surname;
                }
            }
            return surnameFirst && first.Length > 0 && last.Length > 0 ? last + ", " + first : (first + " " + last).Trim();
        }

        /// <summary>
        /// Sets the first name from one written as Name shows it: surname first before a comma,
        /// else (as the performance site writes names) the surname last.
        /// </summary>
        public void SetName(string name, bool surnameFirst)
        {
            bool reversed = surnameFirst && name.Contains(",");
            int split = reversed ? name.IndexOf(',') : name.LastIndexOf(' ');
            string before = split > 0 ? name.Substring(0, split).Trim() : "", after = name.Substring(split + 1).Trim();
            forename = reversed ? after : before;
            surname = reversed ? before : after;
        }

        /// <summary>What is missing from the ringer's record: its names, and the gender of a person; "" for nothing.</summary>
        public string ErrorString()
        {
            List<string> errors = new List<string>();
            if (forename.Trim().Length == 0)
                errors.Add("No forename");
            if (surname.Trim().Length == 0)
                errors.Add("No surname");
            if (gender == TGender.Unknown && !nonHuman)
                errors.Add("No gender");
            return string.Join(", ", errors);
        }

        public override void Write(BinaryWriter writer)
        {
            writer.Write(forename);
            writer.Write(surname);
            writer.Write(names.Count);
            foreach (RingerName name in names)
            {
                writer.Write(name.forename);
                writer.Write(name.surname);
                name.fromDate.Write(writer);
            }
            writer.Write(alsoKnownAs);
            writer.Write((int)gender);
            writer.Write(nonHuman);
            writer.Write(deceased);
            deceasedDate.Write(writer);
            writer.Write(pealbaseReference);
            writer.Write(notes);
            WriteNumbers(writer, linkedRingerIds);
        }

        public override void Read(BinaryReader reader)
        {
            forename = reader.ReadString();
            surname = reader.ReadString();
            names = new List<RingerName>();
            for (int count = reader.ReadInt32(); count > 0; --count)
            {
                names.Add(new RingerName { forename = reader.ReadString(), surname = reader.ReadString(), fromDate = PerformanceDate.Read(reader) });
            }
            alsoKnownAs = reader.ReadString();
            gender = (TGender)reader.ReadInt32();
            nonHuman = reader.ReadBoolean();
            deceased = reader.ReadBoolean();
            deceasedDate = PerformanceDate.Read(reader);
            pealbaseReference = reader.ReadString();
            notes = reader.ReadString();
            linkedRingerIds = ReadNumbers(reader);
        }
    }
}
