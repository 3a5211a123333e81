using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Duco
{
    /// <summary>Changes the text of one field in many records at once.</summary>
    public static unsafe class SearchAndReplace
    {
        /// <summary>
        /// Changes the field in the records with the ids (null: in every record of its kind): to
        /// capitals, or each search text in it, or with exact match the whole field where it is
        /// the search text, whatever the case, to the replacement. A performance's association
        /// is changed in the association's own record. Returns the number of records changed.
        /// </summary>
        public static ulong Run(RingingDatabaseData database, ChangeType field, ICollection<uint> ids, string search, string replacement, bool exactMatch, bool capitalise, ProgressCallback* callback)
        {
            ObjectDatabaseData store = field <= ChangeType.PealFootnotes ? database.Peals : field <= ChangeType.MethodType ? database.Methods : database.Towers;
            List<RingingObject> records = ids == null ? store.Bodies<RingingObject>().ToList() : ids.Select(store.FindObject).Where(found => found != null).ToList();
            if (field == ChangeType.PealAssociation)
            {
                store = database.Associations;
                records = ids == null ? store.Bodies<RingingObject>().ToList() : records.Select(peal => store.FindObject(((PealData)peal).associationId)).Where(found => found != null).Distinct().ToList();
            }
            Func<RingingObject, string> get;
            Action<RingingObject, string> set;
            switch (field)
            {
                case ChangeType.PealAssociation: get = found => ((AssociationData)found).name; set = (found, text) => ((AssociationData)found).name = text; break;
                case ChangeType.PealComposer: get = found => ((PealData)found).composer; set = (found, text) => ((PealData)found).composer = text; break;
                case ChangeType.PealFootnotes: get = found => ((PealData)found).footnotes; set = (found, text) => ((PealData)found).footnotes = text; break;
                case ChangeType.MethodName: get = found => ((MethodData)found).name; set = (found, text) => ((MethodData)found).name = text; break;
                case ChangeType.MethodType: get = found => ((MethodData)found).type; set = (found, text) => ((MethodData)found).type = text; break;
                case ChangeType.TowerName: get = found => ((TowerData)found).name; set = (found, text) => ((TowerData)found).name = text; break;
                default: get = found => ((TowerData)found).city; set = (found, text) => ((TowerData)found).city = text; break;
            }
            if (callback != null)
                callback->Initialised();
            ulong changed = 0;
            for (int i = 0; i < records.Count; ++i)
            {
                string text = get(records[i]), newText = capitalise ? Capitalise(text) : Replace(text, search, replacement, exactMatch);
                if (newText != text)
                {
                    set(records[i], newText);
                    ++changed;
                }
                if (callback != null)
                    callback->Step((i + 1) * 100 / records.Count);
            }
            store.DataChanged |= changed > 0;
            if (callback != null)
                callback->Complete();
            return changed;
        }

        /// <summary>The text with each search text in it, or with exact match the whole text where it is the search text, replaced; case is ignored.</summary>
        public static string Replace(string text, string search, string replacement, bool exactMatch)
        {
            if (search.Length == 0)
                return text;
            if (exactMatch)
                return string.Equals(text.Trim(), search.Trim(), StringComparison.CurrentCultureIgnoreCase) ? replacement : text;
            return Regex.Replace(text, Regex.Escape(search), replacement.Replace("$", "$$"), RegexOptions.IgnoreCase);
        }

        /// <summary>The text with the first letter of each word a capital.</summary>
        public static string Capitalise(string text) => Regex.Replace(text, @"\b\p{Ll}", letter => letter.Value.ToUpper());
    }
}
