/*
 * Downloads one performance's XML export and maps its elements onto a new PealData held as a
 * DownloadedPeal. It then matches the association, method, tower, ring and ringers against the
 * database by name, ignoring case and extra spaces. Whatever finds no match is kept as text in the
 * missing fields and missingRingers for the window to offer. Each Read replaces the previous
 * performance, so Performance, Peal and PossibleDuplicate always refer to the last one read. The
 * struct holds only a handle; Destruct clears the owned performance before freeing that handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// Reads performances from the performance site; the struct holds the handle of its body.
    /// </summary>
    public unsafe struct BellboardPerformanceParser
    {
        private IntPtr handle;

        public BellboardPerformanceParser()
        {
            handle = NativeHandle.New(new BellboardPerformanceParserData());
        }

        public BellboardPerformanceParserData Data => NativeHandle.Get<BellboardPerformanceParserData>(handle);

        public void Destruct()
        {
            // The body owns the DownloadedPeal block, so it must be cleared before the handle
            // goes. Destruct zeroes the handle, so a second call skips Clear.
            if (handle != IntPtr.Zero)
                Data.Clear();
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }

    /// <summary>
    /// One performance read from the site's XML export into a DownloadedPeal, with what it names
    /// that the database lacks: those texts are empty where the database holds the object.
    /// </summary>
    public sealed unsafe class BellboardPerformanceParserData
    {
        /// <summary>
        /// Allocated by RingingRecord.New in Read and released only in Clear.
        /// </summary>
        private DownloadedPeal* performance;
        public string missingAssociation = "";
        public string missingTower = "";
        public string missingRing = "";
        public string missingMethod = "";
        public string tenorWeight = "";
        public string tenorKey = "";
        public string towerbaseId = "";
        public string doveId = "";
        public List<DownloadedRinger> missingRingers = new List<DownloadedRinger>();

        /// <summary>The last performance read; the parser owns it.</summary>
        public DownloadedPeal* Performance() => performance;

        /// <summary>
        /// Casts the body of the last performance read, so it needs a Read first.
        /// </summary>
        public PealData Peal => (PealData)((RingingRecord*)performance)->Body;

        public void Clear()
        {
            if (performance != null)
            {
                // The record is destructed before its block is deleted; setting null afterwards
                // lets later Clear calls do nothing.
                RingingRecord.Destruct(performance);
                Module1.delete(performance, (ulong)sizeof(DownloadedPeal));
                performance = null;
            }
        }

        /// <summary>Downloads and reads the performance; a failure is reported to the window.</summary>
        public bool Parse(string siteAddress, string bellboardId, RingingDatabaseData database, BellboardParserWrapper callback, BellboardRingerParserWrapper ringerCallback)
        {
            try
            {
                // The id is escaped before it is added to the query. Format errors from the
                // parsing in Read are caught here together with download and XML errors.
                Read(BellboardSearchData.Download(siteAddress + "export.php?id=" + Uri.EscapeDataString(bellboardId)), database, ringerCallback);
                return true;
            }
            catch (Exception ex) when (ex is WebException || ex is XmlException || ex is FormatException)
            {
                // The window is told which id failed and why, and the method returns false.
                callback.Cancelled(bellboardId, ex.Message);
                return false;
            }
        }

        public static string Title(XElement performance) => ((string)performance.Element("title")?.Element("method") ?? "").Trim();

        /// <summary>
        /// Takes the first place-name of the given type attribute; an absent element gives an empty
        /// string.
        /// </summary>
        private static string PlaceName(XElement performance, string type) => ((string)performance.Element("place")?.Elements("place-name").FirstOrDefault(name => (string)name.Attribute("type") == type) ?? "").Trim();

        /// <summary>The place as a tower is listed: dedication, town and county.</summary>
        public static string Place(XElement performance) => string.Join(", ", new[] { "dedication", "place", "county" }.Select(type => PlaceName(performance, type)).Where(part => part.Length > 0));

        /// <summary>
        /// A missing date parses an empty string, which throws FormatException; Parse catches it.
        /// </summary>
        public static PerformanceDate Date(XElement performance) => new PerformanceDate(DateTime.Parse((string)performance.Element("date") ?? ""));

        /// <summary>
        /// Trims, collapses runs of whitespace and ignores case, so "All  Saints " matches "all
        /// saints".
        /// </summary>
        private static bool SameName(string first, string second) => string.Equals(Regex.Replace(first.Trim(), @"\s+", " "), Regex.Replace(second.Trim(), @"\s+", " "), StringComparison.CurrentCultureIgnoreCase);

        /// <summary>
        /// Reads the performance. A second ringer on a bell straps it; a handbell ringer's bells
        /// ("1-2") give the pair's number. Footnotes are kept one a line.
        /// </summary>
        public void Read(XElement xml, RingingDatabaseData database, BellboardRingerParserWrapper ringerCallback)
        {
            // Frees any previous performance so the parser owns only one at a time.
            Clear();
            PealData peal = new PealData();
            performance = (DownloadedPeal*)RingingRecord.New(peal);
            // Clears the previous read's results; towerbaseId and doveId are set again just below.
            missingAssociation = missingTower = missingRing = missingMethod = tenorWeight = tenorKey = "";
            missingRingers = new List<DownloadedRinger>();
            XElement place = xml.Element("place") ?? new XElement("place");
            XElement ring = place.Element("ring") ?? new XElement("ring");
            towerbaseId = (string)place.Attribute("towerbase-id") ?? "";
            doveId = (string)place.Attribute("dove-id") ?? "";

            peal.bellBoardId = (string)xml.Attribute("id") ?? "";
            peal.date = Date(xml);
            peal.handbell = (string)ring.Attribute("type") == "hand";
            peal.changes = uint.Parse((string)xml.Element("title")?.Element("changes") ?? "0");
            string duration = (string)xml.Element("duration") ?? "";
            // A duration of "3h 5m" gives 3 * 60 + 5 = 185 minutes, "45 m" gives 45, and neither
            // part gives 0.
            Match hours = Regex.Match(duration, @"(\d+)\s*h"), minutes = Regex.Match(duration, @"(\d+)\s*m");
            peal.time = (hours.Success ? uint.Parse(hours.Groups[1].Value) * 60 : 0) + (minutes.Success ? uint.Parse(minutes.Groups[1].Value) : 0);
            peal.composer = ((string)xml.Element("composer") ?? "").Trim();
            peal.footnotes = string.Join("\r\n", xml.Elements("footnote").Select(footnote => footnote.Value.Trim()));
            peal.ringingWorldReference = ((string)xml.Element("rwref") ?? "").Trim();
            // A tenor of "24-1-3 in D" splits into weight "24-1-3" and key "D"; without " in " the
            // key is empty.
            string[] tenor = Regex.Split((string)ring.Attribute("tenor") ?? "", @"\s+in\s+");
            tenorWeight = tenor[0].Trim();
            tenorKey = tenor.Length > 1 ? tenor[1].Trim() : "";

            string association = ((string)xml.Element("association") ?? "").Trim();
            // An empty name never matches in FindId, so the id stays invalid and the missing text
            // is empty as well.
            peal.associationId = FindId(database.Associations, association, (AssociationData found) => found.name);
            missingAssociation = peal.associationId == ObjectId.InvalidId ? association : "";
            string method = Title(xml);
            peal.methodId = FindId(database.Methods, method, (MethodData found) => found.FullName(database.Settings));
            missingMethod = peal.methodId == ObjectId.InvalidId ? method : "";

            string town = PlaceName(xml, "place"), dedication = PlaceName(xml, "dedication");
            TowerData tower = null;
            foreach (IntPtr record in database.Towers.Records)
            {
                TowerData candidate = (TowerData)((RingingRecord*)record)->Body;
                // The first tower in store order wins if its towerbase id, its location reference,
                // or its town matches. When the performance gives a dedication, a town match also
                // needs the tower's name to match it.
                if ((towerbaseId.Length > 0 && candidate.towerbaseId == towerbaseId) || (doveId.Length > 0 && candidate.doveReference == doveId) ||
                    (SameName(candidate.city, town) && (dedication.Length == 0 || SameName(candidate.name, dedication))))
                {
                    tower = candidate;
                    peal.towerId = ((RingingRecord*)record)->objectId.objectId;
                    break;
                }
            }
            missingTower = tower == null ? Place(xml) : "";

            uint noOfBells = 0;
            int conductors = 0;
            Dictionary<uint, PealRinger> bells = new Dictionary<uint, PealRinger>();
            foreach (XElement ringer in xml.Element("ringers")?.Elements("ringer") ?? Enumerable.Empty<XElement>())
            {
                // Every number in the bell attribute: "3" gives [3], and a handbell pair "5-6"
                // gives [5, 6].
                uint[] numbers = Regex.Matches((string)ringer.Attribute("bell") ?? "", @"\d+").Cast<Match>().Select(number => uint.Parse(number.Value)).ToArray();
                if (numbers.Length == 0)
                    continue;
                // Takes the highest bell number, so handbells count single bells: a last pair of
                // "7-8" gives 8.
                noOfBells = Math.Max(noOfBells, numbers.Max());
                // Handbell pairs are numbered from their first bell: "5-6" gives (5 + 1) / 2 = 3.
                uint bell = peal.handbell ? (numbers[0] + 1) / 2 : numbers[0];
                bool conductor = (string)ringer.Attribute("conductor") == "true";
                // An entry is made even for an unmatched ringer, so any later element on the same
                // bell counts as its strapper.
                bool strapper = bells.ContainsKey(bell);
                if (!strapper)
                    bells[bell] = new PealRinger { bell = bell };
                uint ringerId = FindRinger(ringer.Value, peal.date, database, ringerCallback);
                if (ringerId == ObjectId.InvalidId)
                    missingRingers.Add(new DownloadedRinger { bell = bell, name = ringer.Value.Trim(), strapper = strapper, conductor = conductor });
                else if (strapper)
                {
                    bells[bell].strapperId = ringerId;
                    bells[bell].strapperConductor = conductor;
                }
                else
                {
                    bells[bell].ringerId = ringerId;
                    bells[bell].conductor = conductor;
                }
                conductors += conductor ? 1 : 0;
            }
            // Counts conductor flags of matched and unmatched ringers alike; more than one makes
            // it joint.
            peal.conductedType = conductors > 1 ? TConductorType.JOINT : TConductorType.NORMAL;
            // Bells with no matched ringer or strapper are dropped, and the rest are put in bell
            // order.
            peal.ringers.AddRange(bells.Values.Where(known => known.ringerId != ObjectId.InvalidId || known.strapperId != ObjectId.InvalidId).OrderBy(known => known.bell));
            // The ring is chosen by its number of bells. When no tower or ring matches,
            // missingRing reads, for example, "8 bells"; it stays empty if no bell numbers were
            // read.
            Ring found = tower?.rings.FirstOrDefault(candidate => candidate.noOfBells == noOfBells);
            peal.ringId = found?.id ?? ObjectId.InvalidId;
            missingRing = found == null && noOfBells > 0 ? noOfBells + " bells" : "";
        }

        /// <summary>The id of the stored object with this name, or InvalidId.</summary>
        private static uint FindId<T>(ObjectDatabaseData store, string name, Func<T, string> nameOf) where T : RingingObject
        {
            // Returns the first match in store order.
            foreach (IntPtr record in store.Records)
            {
                if (name.Length > 0 && SameName(nameOf((T)((RingingRecord*)record)->Body), name))
                    return ((RingingRecord*)record)->objectId.objectId;
            }
            return ObjectId.InvalidId;
        }

        /// <summary>
        /// The ringer with this name on the date; else, once the window confirms it, the ringer
        /// known by it at another time or as another name.
        /// </summary>
        private static uint FindRinger(string name, PerformanceDate date, RingingDatabaseData database, BellboardRingerParserWrapper ringerCallback)
        {
            // An exact match on the name in use on the date returns at once. Otherwise the first
            // ringer whose later names, own name or alsoKnownAs match becomes the candidate. Its
            // name on the date is what the window is shown.
            uint other = ObjectId.InvalidId;
            string otherName = "";
            foreach (IntPtr record in database.Ringers.Records)
            {
                RingerData ringer = (RingerData)((RingingRecord*)record)->Body;
                string onDate = ringer.Name(&date);
                if (SameName(onDate, name))
                    return ((RingingRecord*)record)->objectId.objectId;
                IEnumerable<string> otherNames = ringer.names.Select(later => later.forename + " " + later.surname).Concat(new[] { ringer.forename + " " + ringer.surname, ringer.alsoKnownAs });
                // Blank names are skipped so an empty alsoKnownAs cannot match.
                if (other == ObjectId.InvalidId && otherNames.Any(otherNameOf => otherNameOf.Trim().Length > 0 && SameName(otherNameOf, name)))
                {
                    other = ((RingingRecord*)record)->objectId.objectId;
                    otherName = onDate;
                }
            }
            // The candidate is used only if the window confirms it; otherwise the ringer is
            // treated as missing.
            return other != ObjectId.InvalidId && ringerCallback.ConfirmRinger(name.Trim(), otherName) ? other : ObjectId.InvalidId;
        }

        /// <summary>The stored peal with the site id of the last performance read, else one on its date at its tower; null for none.</summary>
        public RingingRecord* PossibleDuplicate(RingingDatabaseData database)
        {
            PealData download = Peal;
            RingingRecord* sameDay = null;
            foreach (IntPtr record in database.Peals.Records)
            {
                PealData peal = (PealData)((RingingRecord*)record)->Body;
                // A site id match returns at once, even when an earlier record matched on the same
                // day.
                if (download.bellBoardId.Length > 0 && peal.bellBoardId == download.bellBoardId)
                    return (RingingRecord*)record;
                // Date matching needs a known tower. The earliest such record in store order is
                // kept.
                if (sameDay == null && download.towerId != ObjectId.InvalidId && peal.towerId == download.towerId && peal.date.ToDateTime() == download.date.ToDateTime())
                    sameDay = (RingingRecord*)record;
            }
            return sameDay;
        }
    }
}
