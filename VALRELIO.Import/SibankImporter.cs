using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VALRELIO.Import
{
    /// <summary>
    /// An xml file with one element per pupil, the columns as its attributes or as child elements
    /// holding text. Every element that carries one of the columns counts as a pupil; of names that
    /// repeat within one element, the first value counts.
    /// </summary>
    public class SibankImporter : AbstractImporter
    {
        protected override List<string[]> ReadTable(string fileName)
        {
            List<Dictionary<string, string>> pupils = XDocument.Load(fileName).Descendants().Select(Fields)
                .Where(fields => Columns.Any(fields.ContainsKey)).ToList();
            string[] header = pupils.SelectMany(fields => fields.Keys).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            List<string[]> table = new List<string[]> { header };
            table.AddRange(pupils.Select(fields => header.Select(name => fields.TryGetValue(name, out string value) ? value : null).ToArray()));
            return table;
        }

        private static Dictionary<string, string> Fields(XElement element)
        {
            return element.Attributes().Select(attribute => new KeyValuePair<string, string>(attribute.Name.LocalName, attribute.Value))
                .Concat(element.Elements().Where(child => !child.HasElements).Select(child => new KeyValuePair<string, string>(child.Name.LocalName, child.Value)))
                .GroupBy(field => field.Key, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(fields => fields.Key, fields => fields.First().Value, StringComparer.OrdinalIgnoreCase);
        }
    }
}
