using System;
using System.Collections.Generic;
using System.IO;

namespace Duco
{
    /// <summary>
    /// The program's configuration, kept in a settings file in the user's application-data folder.
    /// </summary>
    public unsafe struct DucoConfiguration
    {
        private IntPtr handle;

        public DucoConfigurationData Data => NativeHandle.Get<DucoConfigurationData>(handle);

        /// <summary>Whether the configuration holds a filter set: a flag ('1' or '0') for each filter.</summary>
        public bool FilterSet() => Data.Get("FilterSet", "").Length > 0;

        public bool FilterSet(int filter) => Data.Get("FilterSet", "").Length > filter && Data.Get("FilterSet", "")[filter] == '1';

        public void Construct(string fileName) => handle = NativeHandle.New(new DucoConfigurationData(fileName));

        public void Destruct()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }

    /// <summary>
    /// The body of DucoConfiguration: named values in a text file, one "name=value" a line,
    /// written again whenever one changes.
    /// </summary>
    public sealed class DucoConfigurationData
    {
        private readonly string fileName;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public DucoConfigurationData(string fileName)
        {
            this.fileName = fileName;
            if (File.Exists(fileName))
            {
                foreach (string line in File.ReadAllLines(fileName))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                    {
                        values[line.Substring(0, separator)] = line.Substring(separator + 1);
                    }
                }
            }
        }

        /// <summary>The configuration file of the user running the program.</summary>
        public static string DefaultFileName()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DucoUI", "configuration.txt");
        }

        public string Get(string name, string defaultValue)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : defaultValue;
        }

        public void Set(string name, string value)
        {
            values[name] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(fileName, lines);
        }

        public string DoveDataFile
        {
            get { return Get(nameof(DoveDataFile), ""); }
            set { Set(nameof(DoveDataFile), value); }
        }

        public string XmlMethodCollectionFile
        {
            get { return Get(nameof(XmlMethodCollectionFile), ""); }
        }

        public bool RebuildChecksDisabled
        {
            get { return bool.Parse(Get(nameof(RebuildChecksDisabled), "false")); }
        }
    }
}
