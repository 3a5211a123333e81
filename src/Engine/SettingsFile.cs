using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>
    /// The CSV import settings: which column of a row (from 0; -1 for none) holds each field of a
    /// performance, and how the file is read. The first byte tells whether a setting changed since
    /// the file was read or written; Save writes only then.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct SettingsFile
    {
        public bool changed;
        private IntPtr handle;

        public SettingsFileData Data => NativeHandle.Get<SettingsFileData>(handle);

        public void Construct(string fileName)
        {
            changed = false;
            handle = NativeHandle.New(new SettingsFileData(fileName));
        }

        public void Destruct()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }

        public int Number(string name) => Data.Number(name);

        public bool Flag(string name) => Data.Flag(name);

        public string Text(string name) => Data.Text(name);

        public void Set(string name, object value)
        {
            Data.values[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
            changed = true;
        }

        /// <summary>Disables every setting, then sets those the preset names.</summary>
        public void SetPreset(string preset)
        {
            Data.values.Clear();
            Data.Read(preset.Split(','));
            changed = true;
        }

        public void Save()
        {
            if (changed)
                Data.Save();
            changed = false;
        }
    }

    /// <summary>
    /// The body of SettingsFile: the settings by name, kept as "name=value" lines in a file in the
    /// user's settings folder. Where there is no file yet, the default settings hold.
    /// </summary>
    public sealed class SettingsFileData
    {
        /// <summary>The program's own layout: the date, the method and the time each in one field.</summary>
        public const string DefaultSettings = "day=0,singleDateField=True,nameField=1,cityField=2,countyField=3,changes=4,methodName=5,singleMethodField=True,hours=6,singleTimeField=True,composer=7,conductor=8,conductorName=True,association=9,footnotes=10,firstRinger=11,lastRinger=26,ignoreFirstLine=True,enforceQuotes=True";

        /// <summary>A pealbook's layout: the date, method, time and tenor in parts, and the bell number before each ringer.</summary>
        public const string PealBookSettings = "association=0,day=1,month=2,year=3,cityField=4,nameField=5,countyField=6,cwt=7,quarters=8,lbs=9,tenorKey=10,changes=11,methodName=12,methodType=13,methodStage=14,hours=15,minutes=16,composer=17,conductor=18,handbellField=19,handbellStr=H,footnotes=20,firstRinger=21,lastRinger=36,removeBellNoFromRingers=True,ignoreFirstLine=True";

        private readonly string fileName;
        public readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public SettingsFileData(string fileName)
        {
            this.fileName = fileName;
            Read(File.Exists(fileName) ? File.ReadAllLines(fileName) : DefaultSettings.Split(','));
        }

        /// <summary>The settings file of the user running the program.</summary>
        public static string DefaultFileName()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DucoUI", "csvimport.txt");
        }

        public void Read(IEnumerable<string> lines)
        {
            foreach (string line in lines)
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                    values[line.Substring(0, separator)] = line.Substring(separator + 1);
            }
        }

        /// <summary>The column of a field, or -1 where it has none.</summary>
        public int Number(string name)
        {
            int number;
            return int.TryParse(Text(name), out number) ? number : -1;
        }

        public bool Flag(string name) => Text(name) == bool.TrueString;

        public string Text(string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : "";
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(fileName, lines);
        }
    }
}
