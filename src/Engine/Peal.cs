/*
 * Holds a performance as a fixed-layout struct whose handle leads to a PealData body, and gives
 * that body its ringers, fees, checks and binary form. The constructor creates the body and a
 * fresh id. Data looks the body up through NativeHandle on each access, so setConductedType and
 * other callers change the shared body, not a local copy. PealData.ValidationErrors checks the
 * body against the towers, rings, methods, ringers and settings of a database. Write and Read
 * store and restore every field in one fixed order, which the two must keep alike.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// A performance (peal): the handle of its body, then its id, as every record starts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Peal
    {
        private IntPtr handle;
        public ObjectId objectId;

        public Peal()
        {
            handle = NativeHandle.New(new PealData());
            objectId = new ObjectId();
        }

        public PealData Data => NativeHandle.Get<PealData>(handle);

        /// <summary>
        /// Hands the address and size of this value to RingingRecord.Allocate and casts what it
        /// returns back to Peal*.
        /// </summary>
        public static implicit operator Peal*(Peal value) => (Peal*)RingingRecord.Allocate(&value, (ulong)sizeof(Peal));

        public void Destruct()
        {
            fixed (Peal* self = &this)
                RingingRecord.Destruct(self);
        }

        /// <summary>
        /// Returns the address of objectId inside this struct's own storage. GetId returns the same
        /// pointer.
        /// </summary>
        public ObjectId* pealIdValue()
        {
            fixed (ObjectId* id = &objectId)
                return id;
        }

        public ObjectId* GetId() => pealIdValue();

        public void setConductedType(TConductorType type) => Data.conductedType = type;
    }

    /// <summary>Who rang one bell of a performance.</summary>
    public sealed class PealRinger
    {
        public uint bell;
        public uint ringerId = ObjectId.InvalidId;
        public bool conductor;
        /// <summary>A second ringer on a heavy bell; InvalidId for none.</summary>
        public uint strapperId = ObjectId.InvalidId;
        public bool strapperConductor;

        /// <summary>Whether the ringer rang this bell, or strapped it.</summary>
        public bool Rang(uint id) => ringerId == id || strapperId == id;
    }

    /// <summary>The fee paid for one bell of a performance, in pence.</summary>
    public sealed class PealFee
    {
        public uint bell;
        public uint feePayerId = ObjectId.InvalidId;
        public uint amountPaid;
    }

    /// <summary>The body of a Peal: every datum of a performance.</summary>
    public class PealData : RingingObject
    {
        public PerformanceDate date;
        /// <summary>
        /// Every link to another record starts as ObjectId.InvalidId until it is set.
        /// </summary>
        public uint associationId = ObjectId.InvalidId;
        public uint towerId = ObjectId.InvalidId;
        public uint ringId = ObjectId.InvalidId;
        public uint methodId = ObjectId.InvalidId;
        public uint compositionId = ObjectId.InvalidId;
        public uint methodSeriesId = ObjectId.InvalidId;
        public uint pictureId = ObjectId.InvalidId;
        public uint changes;
        /// <summary>The time taken, in minutes.</summary>
        public uint time;
        /// <summary>
        /// Text fields start empty rather than null, so Write always has a string to write.
        /// </summary>
        public string composer = "";
        public string footnotes = "";
        public string multiMethods = "";
        public string notes = "";
        public string ringingWorldReference = "";
        public string bellBoardId = "";
        public bool handbell;
        public bool anyStage;
        public bool doubleHanded;
        public bool withdrawn;
        public bool notable;
        public bool simulatedSound;
        public TConductorType conductedType;
        public List<PealRinger> ringers = new List<PealRinger>();
        public List<PealFee> fees = new List<PealFee>();

        /// <summary>Whether the ringer rang in this performance, as ringer or strapper.</summary>
        public bool Rang(uint ringerId) => ringers.Exists(ringer => ringer.Rang(ringerId));

        public const string NoTower = "No tower";
        public const string NoRing = "No ring";
        public const string NoMethod = "No method";

        /// <summary>
        /// What makes the performance incomplete, most important first: its date, tower, ring,
        /// method, changes and time, a ringer on every bell, and a conductor unless it was
        /// silent and non-conducted.
        /// </summary>
        public List<string> ValidationErrors(RingingDatabaseData database)
        {
            List<string> errors = new List<string>();
            // An unknown towerId leaves tower null, and so ring is null too. That case reports
            // only NoTower, never NoRing.
            TowerData tower = (TowerData)database.Towers.FindObject(towerId);
            Ring ring = tower?.FindRing(ringId);
            if (!date.Valid())
                errors.Add("No date");
            if (tower == null)
                errors.Add(NoTower);
            else if (ring == null && tower.rings.Count > 0)
                errors.Add(NoRing);
            if (database.Methods.FindObject(methodId) == null)
                errors.Add(NoMethod);
            if (changes == 0)
                errors.Add("No changes");
            // The setting must read exactly "True". A missing setting falls back to "False", so by
            // default a zero time is an error.
            if (time == 0 && database.Settings.Get("IgnoreMissingTime", "False") != "True")
                errors.Add("No time");
            // The bells that need a ringer: with no ring, as many as the entries listed. Handbells
            // take two bells per ringer, rounded up; a ring of 8 needs (8+1)/2 = 4 ringers, and a
            // ring of 7 also needs 4. Tower bells need one per bell.
            uint noOfRingers = ring == null ? (uint)ringers.Count : handbell ? (ring.noOfBells + 1) / 2 : ring.noOfBells;
            // An entry whose ringerId finds no ringer counts as no ringer. A band made only of
            // such entries gives "No ringers" and skips the per-bell errors.
            if (!ringers.Exists(ringer => database.Ringers.FindObject(ringer.ringerId) != null))
                errors.Add("No ringers");
            else
            {
                // Bells are checked from 1 up. With 4 needed and known ringers on bells 1, 2 and
                // 4, this reports "No ringer on bell 3". A strapper alone does not fill a bell.
                for (uint bell = 1; bell <= noOfRingers; ++bell)
                {
                    if (!ringers.Exists(ringer => ringer.bell == bell && database.Ringers.FindObject(ringer.ringerId) != null))
                        errors.Add("No ringer on bell " + bell);
                }
            }
            // A ringer or a strapper marked as conductor satisfies this check. Only
            // TConductorType.SILENT skips it.
            if (conductedType != TConductorType.SILENT && !ringers.Exists(ringer => ringer.conductor || ringer.strapperConductor))
                errors.Add("No conductor");
            return errors;
        }

        /// <summary>
        /// Layout: the date, then nine UInt32 values (the seven ids, then changes and time), six
        /// length-prefixed strings and six booleans. The conducted type follows as Int32, then each
        /// list after its Int32 count. Read must follow this exact order.
        /// </summary>
        public override void Write(BinaryWriter writer)
        {
            date.Write(writer);
            foreach (uint id in new[] { associationId, towerId, ringId, methodId, compositionId, methodSeriesId, pictureId, changes, time })
            {
                writer.Write(id);
            }
            foreach (string text in new[] { composer, footnotes, multiMethods, notes, ringingWorldReference, bellBoardId })
            {
                writer.Write(text);
            }
            foreach (bool flag in new[] { handbell, anyStage, doubleHanded, withdrawn, notable, simulatedSound })
            {
                writer.Write(flag);
            }
            writer.Write((int)conductedType);
            // The count comes before the entries so that Read knows how many records follow. Each
            // ringer entry is written as bell, ringer, conductor flag, strapper, strapper flag.
            writer.Write(ringers.Count);
            foreach (PealRinger ringer in ringers)
            {
                writer.Write(ringer.bell);
                writer.Write(ringer.ringerId);
                writer.Write(ringer.conductor);
                writer.Write(ringer.strapperId);
                writer.Write(ringer.strapperConductor);
            }
            writer.Write(fees.Count);
            foreach (PealFee fee in fees)
            {
                writer.Write(fee.bell);
                writer.Write(fee.feePayerId);
                writer.Write(fee.amountPaid);
            }
        }

        /// <summary>
        /// Both lists are replaced rather than added to, so earlier entries do not survive a read.
        /// A stream that ends early makes BinaryReader throw EndOfStreamException.
        /// </summary>
        public override void Read(BinaryReader reader)
        {
            date = PerformanceDate.Read(reader);
            associationId = reader.ReadUInt32();
            towerId = reader.ReadUInt32();
            ringId = reader.ReadUInt32();
            methodId = reader.ReadUInt32();
            compositionId = reader.ReadUInt32();
            methodSeriesId = reader.ReadUInt32();
            pictureId = reader.ReadUInt32();
            changes = reader.ReadUInt32();
            time = reader.ReadUInt32();
            composer = reader.ReadString();
            footnotes = reader.ReadString();
            multiMethods = reader.ReadString();
            notes = reader.ReadString();
            ringingWorldReference = reader.ReadString();
            bellBoardId = reader.ReadString();
            handbell = reader.ReadBoolean();
            anyStage = reader.ReadBoolean();
            doubleHanded = reader.ReadBoolean();
            withdrawn = reader.ReadBoolean();
            notable = reader.ReadBoolean();
            simulatedSound = reader.ReadBoolean();
            conductedType = (TConductorType)reader.ReadInt32();
            ringers = new List<PealRinger>();
            for (int count = reader.ReadInt32(); count > 0; --count)
            {
                // Object-initializer members are evaluated in the order written, so these five
                // reads match Write's order for each ringer.
                ringers.Add(new PealRinger { bell = reader.ReadUInt32(), ringerId = reader.ReadUInt32(), conductor = reader.ReadBoolean(), strapperId = reader.ReadUInt32(), strapperConductor = reader.ReadBoolean() });
            }
            fees = new List<PealFee>();
            for (int count = reader.ReadInt32(); count > 0; --count)
            {
                fees.Add(new PealFee { bell = reader.ReadUInt32(), feePayerId = reader.ReadUInt32(), amountPaid = reader.ReadUInt32() });
            }
        }
    }
}
