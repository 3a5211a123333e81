using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// A series of methods rung spliced: the handle of its body, then its id, as every record starts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct MethodSeries
    {
        private IntPtr handle;
        public ObjectId objectId;

        public MethodSeries()
        {
            handle = NativeHandle.New(new MethodSeriesData());
            objectId = new ObjectId();
        }

        /// <summary>A new series of the given methods, of one stage where they all have one.</summary>
        public MethodSeries(AssociationIdList methodIds, RingingDatabase* database) : this()
        {
            Data.methodIds.AddRange(methodIds.Data.Distinct());
            Data.noOfMethods = (uint)Data.methodIds.Count;
            Data.singleOrder = Data.Stages(database->Data).Count() <= 1;
        }

        public MethodSeriesData Data => NativeHandle.Get<MethodSeriesData>(handle);

        public ObjectId getId() => objectId;

        /// <summary>Sets whether the series holds methods of one stage only; false where its methods have several.</summary>
        public bool setSingleOrder(bool singleOrder, RingingDatabase* database)
        {
            if (singleOrder && Data.Stages(database->Data).Count() > 1)
                return false;
            Data.singleOrder = singleOrder;
            return true;
        }

        public static implicit operator MethodSeries*(MethodSeries value) => (MethodSeries*)RingingRecord.Allocate(&value, (ulong)sizeof(MethodSeries));

        public void Destruct()
        {
            fixed (MethodSeries* self = &this)
                RingingRecord.Destruct(self);
        }
    }

    /// <summary>The body of a MethodSeries.</summary>
    public sealed class MethodSeriesData : RingingObject
    {
        public string name = "";
        /// <summary>The number of methods the series is to hold.</summary>
        public uint noOfMethods;
        public bool singleOrder;
        public List<uint> methodIds = new List<uint>();

        /// <summary>The stages of the series' methods that the database holds.</summary>
        public IEnumerable<uint> Stages(RingingDatabaseData database) => methodIds.Select(id => database.Methods.FindObject(id) as MethodData).Where(method => method != null).Select(method => method.order).Distinct();

        /// <summary>The highest stage of the series' methods; 0 for none.</summary>
        public uint NoOfBells(RingingDatabaseData database) => Stages(database).DefaultIfEmpty(0u).Max();

        /// <summary>Adds the method, unless the series holds it or keeps to one stage that the method is not of.</summary>
        public bool AddMethod(uint methodId, RingingDatabaseData database)
        {
            MethodData method = database.Methods.FindObject(methodId) as MethodData;
            if (method == null || methodIds.Contains(methodId) || (singleOrder && Stages(database).Any(stage => stage != method.order)))
                return false;
            methodIds.Add(methodId);
            return true;
        }

        /// <summary>
        /// The performances in which each method of the series was rung, in date order: those of
        /// the method, and those rung as this series, which ring all its methods. With a ringer,
        /// only the performances that ringer rang in.
        /// </summary>
        public List<PealData>[] PerformancesOfMethods(RingingDatabaseData database, uint seriesId, uint ringerId)
        {
            List<PealData> peals = database.Peals.Bodies<PealData>().Where(peal => ringerId == ObjectId.InvalidId || peal.Rang(ringerId)).OrderBy(peal => peal.date.ToDateTime()).ToList();
            return methodIds.Select(methodId => peals.Where(peal => peal.methodId == methodId || (seriesId != ObjectId.InvalidId && peal.methodSeriesId == seriesId)).ToList()).ToArray();
        }

        /// <summary>
        /// The date the series was completed: when the last of its methods was first rung. No
        /// date while it lacks any of its number of methods or one of them is not yet rung.
        /// </summary>
        public PerformanceDate CompletedDate(List<PealData>[] performances)
        {
            if (performances.Length == 0 || performances.Length < noOfMethods || performances.Any(rung => rung.Count == 0))
                return new PerformanceDate();
            return performances.Select(rung => rung[0].date).OrderBy(date => date.ToDateTime()).Last();
        }

        /// <summary>How many of its methods the series lacks or has not yet had rung.</summary>
        public uint Remaining(List<PealData>[] performances) => (uint)Math.Max(noOfMethods, performances.Length) - (uint)performances.Count(rung => rung.Count > 0);

        /// <summary>What is wrong with the series: a method it lacks or names that is gone, or stages mixed in a single stage series; "" for nothing.</summary>
        public string ErrorString(RingingDatabaseData database)
        {
            List<string> errors = new List<string>();
            if (methodIds.Count != noOfMethods)
                errors.Add(methodIds.Count + " of " + noOfMethods + " methods");
            if (methodIds.Any(id => database.Methods.FindObject(id) == null))
                errors.Add("Unknown method");
            if (singleOrder && Stages(database).Count() > 1)
                errors.Add("Methods of more than one stage");
            return string.Join(", ", errors);
        }

        public override void Write(BinaryWriter writer)
        {
            writer.Write(name);
            writer.Write(noOfMethods);
            writer.Write(singleOrder);
            WriteNumbers(writer, methodIds);
        }

        public override void Read(BinaryReader reader)
        {
            name = reader.ReadString();
            noOfMethods = reader.ReadUInt32();
            singleOrder = reader.ReadBoolean();
            methodIds = ReadNumbers(reader);
        }
    }
}
