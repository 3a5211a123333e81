using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Duco
{
    /// <summary>The methods of a collection file, read once for picking methods from. The struct holds the handle of its body.</summary>
    public unsafe struct MethodNotationDatabaseSingleImporter
    {
        private IntPtr handle;

        public MethodCollectionData Data => NativeHandle.Get<MethodCollectionData>(handle);

        /// <summary>Reads the file (an error reading it is thrown before anything is made).</summary>
        public static MethodNotationDatabaseSingleImporter* Create(string fileName, ProgressCallback* callback)
        {
            MethodCollectionData collection = MethodCollectionData.Read(fileName, callback);
            MethodNotationDatabaseSingleImporter* created = (MethodNotationDatabaseSingleImporter*)DucoUI.Module1.@new((ulong)sizeof(MethodNotationDatabaseSingleImporter));
            created->handle = NativeHandle.New(collection);
            return created;
        }

        public static void Delete(MethodNotationDatabaseSingleImporter* importer)
        {
            if (importer != null)
                NativeHandle.Free(importer->handle);
            DucoUI.Module1.delete(importer, (ulong)sizeof(MethodNotationDatabaseSingleImporter));
        }
    }

    /// <summary>
    /// A method collection in the public method-library XML format: methodSets, each with the
    /// properties its methods share (the stage among them), and in each its methods, with an id,
    /// a title ("Cambridge Surprise Minor"), a name ("Cambridge") and a notation.
    /// </summary>
    public sealed class MethodCollectionData
    {
        public string FileName = "";
        public readonly List<ExternalMethodData> Methods = new List<ExternalMethodData>();

        private static XElement Child(XElement element, string name) => element?.Elements().FirstOrDefault(child => child.Name.LocalName == name);

        public static unsafe MethodCollectionData Read(string fileName, ProgressCallback* callback)
        {
            if (callback != null)
                callback->Initialised();
            MethodCollectionData collection = new MethodCollectionData { FileName = fileName };
            List<XElement> methods = XDocument.Load(fileName).Descendants().Where(element => element.Name.LocalName == "method").ToList();
            foreach (XElement method in methods)
            {
                XElement stage = Child(Child(method, "properties"), "stage") ?? Child(Child(method.Parent, "properties"), "stage");
                ExternalMethodData read = new ExternalMethodData { id = (string)method.Attribute("id") ?? "", title = Child(method, "title")?.Value.Trim() ?? "", name = Child(method, "name")?.Value.Trim() ?? "", notation = Child(method, "notation")?.Value.Trim() ?? "" };
                uint.TryParse(stage?.Value, out read.stage);
                List<string> typeWords = read.title.Substring(read.title.StartsWith(read.name) ? read.name.Length : 0).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                read.type = string.Join(" ", typeWords.Take(typeWords.Count - 1));
                collection.Methods.Add(read);
                if (callback != null)
                    callback->Step(collection.Methods.Count * 100 / methods.Count);
            }
            if (callback != null)
                callback->Complete();
            return collection;
        }

        /// <summary>The method of this name, type and stage, ignoring case; null where there is none.</summary>
        public ExternalMethodData Find(string name, string type, uint stage)
        {
            return Methods.FirstOrDefault(method => method.stage == stage && string.Equals(method.name, name, StringComparison.OrdinalIgnoreCase) && string.Equals(method.type, type, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The methods of the stage whose title holds the text, ignoring case.</summary>
        public List<ExternalMethodData> Find(uint stage, string text)
        {
            return Methods.Where(method => method.stage == stage && method.title.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        public ExternalMethodData FindById(string id) => Methods.FirstOrDefault(method => method.id == id);
    }
}
