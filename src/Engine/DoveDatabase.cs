using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DucoUI;

namespace Duco
{
    /// <summary>The towers of the public tower data file (Dove), loaded: the handle of its body.</summary>
    public unsafe struct DoveDatabase
    {
        private IntPtr handle;

        public DoveDatabaseData Data => NativeHandle.Get<DoveDatabaseData>(handle);

        /// <summary>A new block holding the towers read from the file, telling the callback how far it has got.</summary>
        public static DoveDatabase* Load(string fileName, ProgressCallback* callback)
        {
            DoveDatabaseData data = new DoveDatabaseData(fileName, callback);
            DoveDatabase* dove = (DoveDatabase*)Module1.@new((ulong)sizeof(DoveDatabase));
            dove->handle = NativeHandle.New(data);
            return dove;
        }

        public void Destruct()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }

    /// <summary>A tower of the tower data file, with the tenor of its heaviest ring.</summary>
    public sealed class DoveTower
    {
        public string reference = "", tenorKey = "";
        public uint tenorWeightInPounds;

        /// <summary>The tenor's weight in hundredweight, quarters and pounds, as the towers hold it; "" where not known.</summary>
        public string TenorWeight() => tenorWeightInPounds == 0 ? "" : tenorWeightInPounds / 112 + "-" + tenorWeightInPounds % 112 / 28 + "-" + tenorWeightInPounds % 28;
    }

    /// <summary>
    /// The body of DoveDatabase: the file's towers by their reference. The file is CSV with a
    /// header row naming its columns; those read are the tower's reference (TowerID, or DoveID
    /// in older files) and its tenor's weight in pounds (Wt) and key (Note). A tower with several
    /// rings has a row for each; the heaviest ring's is kept.
    /// </summary>
    public sealed unsafe class DoveDatabaseData
    {
        private readonly Dictionary<string, DoveTower> towers = new Dictionary<string, DoveTower>(StringComparer.OrdinalIgnoreCase);

        public DoveDatabaseData(string fileName, ProgressCallback* callback)
        {
            callback->Initialised();
            string[] lines = File.ReadAllLines(fileName);
            List<string> header = lines.Length == 0 ? new List<string>() : Fields(lines[0]);
            Func<string[], int> column = names => names.Select(name => header.FindIndex(heading => string.Equals(heading.Trim(), name, StringComparison.OrdinalIgnoreCase))).Where(index => index >= 0).DefaultIfEmpty(-1).First();
            int reference = column(new[] { "TowerID", "DoveID" }), weight = column(new[] { "Wt" }), key = column(new[] { "Note" });
            for (int line = 1; line < lines.Length; ++line)
            {
                List<string> fields = Fields(lines[line]);
                Func<int, string> at = index => index >= 0 && index < fields.Count ? fields[index].Trim() : "";
                DoveTower tower = new DoveTower { reference = at(reference), tenorKey = at(key) };
                uint.TryParse(at(weight), out tower.tenorWeightInPounds);
                DoveTower known;
                if (tower.reference.Length > 0 && (!towers.TryGetValue(tower.reference, out known) || known.tenorWeightInPounds < tower.tenorWeightInPounds))
                    towers[tower.reference] = tower;
                callback->Step(line * 100 / lines.Length);
            }
            callback->Complete();
        }

        /// <summary>The tower with this reference, or null.</summary>
        public DoveTower Find(string reference)
        {
            DoveTower tower;
            return towers.TryGetValue(reference.Trim(), out tower) ? tower : null;
        }

        /// <summary>The fields of a CSV line: separated by commas, and in double quotes where they hold one, a quote doubled.</summary>
        private static List<string> Fields(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; ++i)
            {
                if (line[i] == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
                    current.Append(line[++i]);
                else if (line[i] == '"')
                    quoted = !quoted;
                else if (line[i] == ',' && !quoted)
                {
                    fields.Add(current.ToString());
                    current.Clear();
                }
                else
                    current.Append(line[i]);
            }
            fields.Add(current.ToString());
            return fields;
        }
    }
}
