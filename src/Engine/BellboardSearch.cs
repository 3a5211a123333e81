using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// A search of the performance web site; the struct holds the handle of its body.
    /// </summary>
    public unsafe struct BellboardSearch
    {
        private IntPtr handle;

        public BellboardSearch()
        {
            handle = NativeHandle.New(new BellboardSearchData());
        }

        public BellboardSearchData Data => NativeHandle.Get<BellboardSearchData>(handle);

        public void Destruct()
        {
            NativeHandle.Free(handle);
            handle = IntPtr.Zero;
        }
    }

    /// <summary>
    /// The criteria of a search of the performance site, the request built from them, and the
    /// performances the site lists in its XML export (one &lt;performance&gt; each).
    /// </summary>
    public sealed class BellboardSearchData
    {
        public string association = "";
        public string ringer = "";
        public string place = "";
        public string dedication = "";
        public string county = "";
        public string method = "";
        public DateTime from;
        public DateTime to;
        /// <summary>True for handbells only, false for tower bells only, null for both.</summary>
        public bool? handbells;
        /// <summary>True for peals only, false for quarter peals only, null for every length.</summary>
        public bool? peals;

        /// <summary>The address a performance is shown at, less its id: the setting the peal editor opens it with.</summary>
        public static string ViewAddress(DatabaseSettingsData settings) => settings.Get("BellBoardURL", "https://bb.ringingworld.co.uk/view.php?id=");

        /// <summary>The site's address: the view address less its "view.php?id=".</summary>
        public static string SiteAddress(DatabaseSettingsData settings)
        {
            string view = ViewAddress(settings);
            int end = view.IndexOf("view.php", StringComparison.OrdinalIgnoreCase);
            string site = end >= 0 ? view.Substring(0, end) : view;
            return site.EndsWith("/") ? site : site + "/";
        }

        /// <summary>The search request: each criterion given, as a query parameter.</summary>
        public string Request(string siteAddress)
        {
            List<string> query = new List<string>();
            foreach (KeyValuePair<string, string> criterion in new Dictionary<string, string> {
                { "association", association }, { "ringer", ringer }, { "place", place }, { "dedication", dedication }, { "county", county }, { "method", method },
                { "date_from", from == DateTime.MinValue ? "" : from.ToString("yyyy-MM-dd") }, { "date_to", to == DateTime.MinValue ? "" : to.ToString("yyyy-MM-dd") },
                { "bells", handbells == null ? "" : handbells.Value ? "hand" : "tower" }, { "length", peals == null ? "" : peals.Value ? "peal" : "quarter" } })
            {
                if (criterion.Value.Trim().Length > 0)
                    query.Add(criterion.Key + "=" + Uri.EscapeDataString(criterion.Value.Trim()));
            }
            return siteAddress + "search.php?" + string.Join("&", query);
        }

        /// <summary>The performances the site finds for the criteria.</summary>
        public List<XElement> Search(string siteAddress)
        {
            return Download(Request(siteAddress)).Elements("performance").ToList();
        }

        public static XElement Download(string address)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                return XElement.Parse(client.DownloadString(address));
        }

        /// <summary>
        /// Fills the site id and the Ringing World reference of each performance (only those with
        /// no reference, if asked) from the site: a performance with an id is read by its id, one
        /// without is looked for on its date at its tower. Returns how many changed; stops when
        /// the flag is set or the site cannot be read.
        /// </summary>
        public static unsafe ulong UpdateReferences(RingingDatabaseData database, ProgressCallback* progress, bool rwPagesOnly, bool* cancel)
        {
            string site = SiteAddress(database.Settings);
            List<PealData> peals = database.Peals.Bodies<PealData>().Where(peal => !rwPagesOnly || peal.ringingWorldReference.Length == 0).ToList();
            ulong updated = 0;
            progress->Initialised();
            try
            {
                for (int i = 0; i < peals.Count && !*cancel; ++i)
                {
                    PealData peal = peals[i];
                    XElement found = peal.bellBoardId.Length > 0 ? Download(site + "export.php?id=" + Uri.EscapeDataString(peal.bellBoardId)) : FindOnSite(site, peal, database);
                    string rwReference = (string)found?.Element("rwref") ?? "";
                    if (found != null && (peal.bellBoardId != (string)found.Attribute("id") || (rwReference.Length > 0 && rwReference != peal.ringingWorldReference)))
                    {
                        peal.bellBoardId = (string)found.Attribute("id");
                        peal.ringingWorldReference = rwReference.Length > 0 ? rwReference : peal.ringingWorldReference;
                        database.Peals.DataChanged = true;
                        ++updated;
                    }
                    progress->Step((i + 1) * 100 / peals.Count);
                }
            }
            catch (Exception ex) when (ex is WebException || ex is XmlException)
            {
                DucoUILog.PrintError(ex.Message);
            }
            progress->Complete();
            return updated;
        }

        /// <summary>The site's performance on the peal's date at its tower: the only one, or the one in its method.</summary>
        private static XElement FindOnSite(string site, PealData peal, RingingDatabaseData database)
        {
            TowerData tower = database.Towers.FindObject(peal.towerId) as TowerData;
            if (tower == null || !peal.date.Valid())
                return null;
            BellboardSearchData search = new BellboardSearchData { place = tower.city, dedication = tower.name, from = peal.date.ToDateTime(), to = peal.date.ToDateTime(), handbells = peal.handbell };
            List<XElement> found = search.Search(site).Where(performance => BellboardPerformanceParserData.Date(performance).ToDateTime() == peal.date.ToDateTime()).ToList();
            string methodName = (database.Methods.FindObject(peal.methodId) as MethodData)?.FullName(database.Settings) ?? "";
            return found.Count == 1 ? found[0] : found.FirstOrDefault(performance => string.Equals(BellboardPerformanceParserData.Title(performance), methodName, StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
