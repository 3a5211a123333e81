/*
 * Reads a CSV or tab-separated export into the open database, one performance per row.
 * FileImporter is a block allocated through Module1 that holds a handle to a FileImporterData;
 * Create makes both, Import passes the call to the body, and Delete frees both. The body loads the
 * import settings, then builds name-to-id indexes of the existing towers, methods, associations
 * and ringers. Each row is split into the shared fields array, which the Field and Column readers
 * use while ImportPeal builds a PealData. Any named record that is not in an index is added to the
 * database and to that index, so later rows reuse it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// Reads another program's export into the database: the handle of its body.
    /// </summary>
    public unsafe struct FileImporter
    {
        /// <summary>
        /// Set by Create and freed by Delete; Data must not be read after Delete.
        /// </summary>
        private IntPtr handle;

        public FileImporterData Data => NativeHandle.Get<FileImporterData>(handle);

        /// <summary>
        /// The block comes from Module1.@new, so it must be released with Delete, which frees the
        /// handle and then the block.
        /// </summary>
        public static FileImporter* Create(TFileType type, string fileName)
        {
            FileImporter* importer = (FileImporter*)Module1.@new((ulong)sizeof(FileImporter));
            importer->handle = NativeHandle.New(new FileImporterData(type, fileName));
            return importer;
        }

        public void Import(RingingDatabase* database, ProgressCallback* callback) => Data.Import(database->Data, callback);

        public static void Delete(FileImporter* importer)
        {
            if (importer != null)
            {
                NativeHandle.Free(importer->handle);
                Module1.delete(importer, (ulong)sizeof(FileImporter));
            }
        }
    }

    /// <summary>
    /// The body of FileImporter. A CSV file, or a PealBase TSV file (a tab between fields), is read
    /// a row a performance through the columns the CSV import settings name. Its tower, method,
    /// association and ringers are found by name, or created. No other format's layout is known.
    /// </summary>
    public sealed unsafe class FileImporterData
    {
        /// <summary>
        /// The fields array holds only the current row and is replaced before each ImportPeal; the
        /// four indexes live for one Import call and compare names ignoring case under the current
        /// culture.
        /// </summary>
        private readonly TFileType type;
        private readonly string fileName;
        private SettingsFileData settings;
        private RingingDatabaseData database;
        private string[] fields;
        private Dictionary<string, uint> towers, methods, associations, ringers;

        public FileImporterData(TFileType type, string fileName)
        {
            this.type = type;
            this.fileName = fileName;
        }

        public void Import(RingingDatabaseData database, ProgressCallback* callback)
        {
            // This check runs before the callback or any state is touched, so an unknown format
            // reports nothing.
            if (type != TFileType.ECSV && type != TFileType.EPealbaseTSV)
                throw new NotSupportedException("The format of " + Path.GetFileName(fileName) + " can't be read: its layout is not known.");
            this.database = database;
            settings = new SettingsFileData(SettingsFileData.DefaultFileName());
            towers = Index(database.Towers, body => ((TowerData)body).FullName());
            methods = Index(database.Methods, body => ((MethodData)body).FullName(database.Settings));
            associations = Index(database.Associations, body => ((AssociationData)body).name);
            ringers = Index(database.Ringers, body => ((RingerData)body).Name(null));
            // Uses UTF-8 when decodeCheckBox is set, otherwise the fixed code page 28591.
            string[] lines = File.ReadAllLines(fileName, settings.Flag("decodeCheckBox") ? Encoding.UTF8 : Encoding.GetEncoding(28591));
            callback->Initialised();
            // With ignoreFirstLine set, row 0 is taken as a header and skipped; a file holding
            // only that row imports nothing and reports no step.
            for (int line = settings.Flag("ignoreFirstLine") ? 1 : 0; line < lines.Length; ++line)
            {
                fields = Split(lines[line]);
                // A blank or whitespace-only row is skipped but still counts towards progress.
                if (lines[line].Trim().Length > 0)
                    ImportPeal();
                // Progress is the share of rows passed: with 200 rows, index 49 reports 50 * 100 /
                // 200 = 25, and the last row reports 100.
                callback->Step((line + 1) * 100 / lines.Length);
            }
            callback->Complete();
        }

        private static Dictionary<string, uint> Index(ObjectDatabaseData store, Func<RingingObject, string> name)
        {
            Dictionary<string, uint> index = new Dictionary<string, uint>(StringComparer.CurrentCultureIgnoreCase);
            foreach (IntPtr block in store.Records)
                index[name(((RingingRecord*)block)->Body)] = ((RingingRecord*)block)->objectId.objectId;
            return index;
        }

        /// <summary>The fields of a row. Where quotes are enforced, a separator between quotes belongs to the field.</summary>
        private string[] Split(string line)
        {
            char separator = type == TFileType.ECSV ? ',' : '\t';
            if (!settings.Flag("enforceQuotes"))
                return line.Split(separator).Select(field => field.Trim().Trim('"')).ToArray();
            List<string> result = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                // Quote characters toggle the state and are dropped: `"Smith, J",Bob` gives
                // "Smith, J" and "Bob". Fields are not trimmed here; Column trims them.
                if (c == '"')
                    quoted = !quoted;
                else if (c == separator && !quoted)
                {
                    result.Add(field.ToString());
                    field.Clear();
                }
                else
                    field.Append(c);
            }
            // The last field has no separator after it, so it is added here; an empty line gives
            // one empty field.
            result.Add(field.ToString());
            return result.ToArray();
        }

        /// <summary>The text of the column a setting names, or "" where it names none.</summary>
        private string Field(string setting) => Column(settings.Number(setting));

        /// <summary>
        /// A column outside the row, negative or past the end, reads as "" rather than throwing.
        /// </summary>
        private string Column(int column) => column >= 0 && column < fields.Length ? fields[column].Trim() : "";

        private static uint Number(string text)
        {
            uint number;
            // Takes every digit in the text and joins them: "5,040" gives 5040. Text with no
            // digits, or more digits than a uint holds, gives 0.
            return uint.TryParse(new string(text.Where(char.IsDigit).ToArray()), out number) ? number : 0;
        }

        private void ImportPeal()
        {
            PealData peal = new PealData();
            peal.date = ReadDate();
            peal.time = ReadTime();
            peal.changes = Number(Field("changes"));
            peal.composer = Field("composer");
            peal.footnotes = Field("footnotes");
            peal.multiMethods = Field("splicedMethods");
            peal.bellBoardId = Field("bellBoardReference");
            peal.ringingWorldReference = Field("ringingWorldReference");
            string handbell = settings.Text("handbellStr");
            // Handbell is set only when handbellStr is non-empty and the field equals it.
            peal.handbell = handbell.Length > 0 && string.Equals(Field("handbellField"), handbell, StringComparison.CurrentCultureIgnoreCase);
            peal.associationId = FindOrAdd(associations, database.Associations, Field("association"), name => new AssociationData { name = name });
            peal.methodId = FindOrAdd(methods, database.Methods, MethodName(), name =>
            {
                MethodData method = new MethodData();
                method.SetFullName(name, database.Settings);
                return method;
            });
            // ReadRingers must run before ReadTower, which sizes the ring from the bells that
            // ReadRingers assigns.
            ReadRingers(peal);
            ReadTower(peal);
            database.Peals.Add(peal);
        }

        private PerformanceDate ReadDate()
        {
            DateTime date;
            if (settings.Flag("singleDateField"))
                return DateTime.TryParse(Field("day"), CultureInfo.GetCultureInfo("en-GB"), DateTimeStyles.None, out date) ? new PerformanceDate(date) : new PerformanceDate();
            try
            {
                // A month of 13, a day past the month's end, or a year of 0 makes DateTime throw
                // ArgumentOutOfRangeException, which is caught below.
                return new PerformanceDate(new DateTime((int)Number(Field("year")), (int)Number(Field("month")), (int)Number(Field("day"))));
            }
            catch (ArgumentOutOfRangeException)
            {
                return new PerformanceDate();
            }
        }

        /// <summary>The time in minutes: from hours and minutes, or from one field such as "3h 2m", "3:02" or "182".</summary>
        private uint ReadTime()
        {
            if (!settings.Flag("singleTimeField"))
                return Number(Field("hours")) * 60 + Number(Field("minutes"));
            // With one time field, the "hours" column holds the whole time. The first two digit
            // runs are hours and minutes ("3:02" gives 3 * 60 + 2 = 182), a lone run is minutes,
            // and none gives 0.
            MatchCollection parts = Regex.Matches(Field("hours"), @"\d+");
            return parts.Count > 1 ? Number(parts[0].Value) * 60 + Number(parts[1].Value) : parts.Count == 1 ? Number(parts[0].Value) : 0;
        }

        /// <summary>The method's full name: from one field, or from its name, type and stage (a number of bells or a stage's name).</summary>
        private string MethodName()
        {
            if (settings.Flag("singleMethodField"))
                return Field("methodName");
            string stage = Field("methodStage");
            uint noOfBells;
            // A numeric stage becomes its order name, and other text is kept as written. Empty
            // parts are dropped, so "Cambridge", "", "8" becomes "Cambridge" plus the order name
            // for 8.
            return string.Join(" ", new[] { Field("methodName"), Field("methodType"), uint.TryParse(stage, out noOfBells) ? database.Settings.OrderName(noOfBells) : stage }.Where(part => part.Length > 0));
        }

        /// <summary>
        /// The band: a ringer a column from the first ringer's to the last's (every other column
        /// where a handbell performance lists each bell), then the conductor by name or bell number.
        /// </summary>
        private void ReadRingers(PealData peal)
        {
            int step = peal.handbell && settings.Flag("handbellAlternate") ? 2 : 1;
            uint bell = 0;
            // Bell numbers count the columns walked, so an empty column still uses up a bell. With
            // step 2 from column 10, columns 10, 12 and 14 are bells 1, 2 and 3.
            for (int column = settings.Number("firstRinger"); column >= 0 && column <= settings.Number("lastRinger"); column += step)
            {
                ++bell;
                string name = Column(column);
                if (settings.Flag("removeBellNoFromRingers"))
                    name = Regex.Replace(name, @"^\d+(\s*-\s*\d+)?[\s.):]*", "");
                if (name.Length > 0)
                    peal.ringers.Add(new PealRinger { bell = bell, ringerId = FindOrAdd(ringers, database.Ringers, name, NewRinger) });
            }
            string conductor = Field("conductor");
            uint conductorId;
            // By name, only the ringer with the conductor's indexed id is marked, and no one is
            // marked if the name is not found. By bell, each number in the field marks its bell,
            // so "1 & 5" marks two conductors.
            if (settings.Flag("conductorName") && ringers.TryGetValue(conductor, out conductorId))
                peal.ringers.ForEach(ringer => ringer.conductor = ringer.ringerId == conductorId);
            else if (!settings.Flag("conductorName"))
                foreach (Match conductorBell in Regex.Matches(conductor, @"\d+"))
                    peal.ringers.ForEach(ringer => ringer.conductor |= ringer.bell == Number(conductorBell.Value));
        }

        private static RingingObject NewRinger(string name)
        {
            RingerData ringer = new RingerData();
            ringer.SetName(name, false);
            return ringer;
        }

        /// <summary>The tower, and its ring of as many bells as the band rang, with the tenor's weight and key.</summary>
        private void ReadTower(PealData peal)
        {
            string[] parts = { Field("nameField"), Field("cityField"), Field("countyField") };
            // Existing towers are indexed by FullName, so a row finds one only when its non-empty
            // parts, joined by ", ", equal that name ignoring case.
            peal.towerId = FindOrAdd(towers, database.Towers, string.Join(", ", parts.Where(part => part.Length > 0)), name => new TowerData { name = parts[0], city = parts[1], county = parts[2], handbell = peal.handbell });
            TowerData tower = (TowerData)database.Towers.FindObject(peal.towerId);
            // Uses the highest bell number, doubled for handbells: four handbell ringers give 8.
            uint noOfBells = peal.ringers.Select(ringer => ringer.bell).DefaultIfEmpty(0u).Max() * (peal.handbell ? 2u : 1u);
            if (tower == null || noOfBells == 0)
                return;
            // An existing ring with this number of bells is reused as it is; only a new ring takes
            // the row's tenor weight and key.
            Ring ring = tower.rings.FirstOrDefault(existing => existing.noOfBells == noOfBells);
            if (ring == null)
            {
                // The new id is one past the highest existing ring id, or 0 for a tower's first
                // ring. Weight parts join as "12-1-4".
                ring = new Ring { id = tower.rings.Select(existing => existing.id + 1).DefaultIfEmpty(0u).Max(), name = noOfBells + " bells", noOfBells = noOfBells, tenorKey = Field("tenorKey") };
                ring.tenorWeight = string.Join("-", new[] { Field("cwt"), Field("quarters"), Field("lbs") }.Where(part => part.Length > 0));
                for (uint towerBell = 1; towerBell <= noOfBells; ++towerBell)
                    ring.bells.Add(towerBell);
                tower.rings.Add(ring);
                tower.noOfBells = Math.Max(tower.noOfBells, noOfBells);
            }
            peal.ringId = ring.id;
        }

        /// <summary>The id of the object with this name, added where there is none; no id for no name.</summary>
        private static uint FindOrAdd(Dictionary<string, uint> index, ObjectDatabaseData store, string name, Func<string, RingingObject> create)
        {
            uint id;
            // An empty name yields InvalidId and adds nothing, so an empty field leaves that link
            // unset.
            if (name.Length == 0)
                return ObjectId.InvalidId;
            if (!index.TryGetValue(name, out id))
                index[name] = id = store.Add(create(name));
            return id;
        }
    }
}
