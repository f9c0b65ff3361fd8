using System;
using System.Collections.Generic;
using System.IO;

namespace NetworkBuilder
{
    /// <summary>
    /// Reads the pathogen classification and the pathogens' taxonomic distances.
    /// </summary>
    public class PathogensExtractor
    {
        /// <summary>
        /// Ids of the pathogens whose type is P and subtype is PT; an empty P or PT matches any.
        /// </summary>
        public static IList<long> ExtractSubType(string P, string PT)
        {
            IList<long> pathogens = new List<long>();
            string[] lines = File.ReadAllLines(Globals.PathogensClassification);
            IDictionary<string, int> header = IOHelper.Header_CSV(lines[0]);
            for (int i = 1; i < lines.Length; ++i)
            {
                string[] items = lines[i].Split(new char[] { ',' });
                if ((P == "" || IOHelper.Value_string(header, "type", items) == P)
                    && (PT == "" || IOHelper.Value_string(header, "subtype", items) == PT))
                {
                    long id = IOHelper.Value_long(header, "eid2id", items);
                    if (!pathogens.Contains(id))
                        pathogens.Add(id);
                }
            }
            return pathogens;
        }

        /// <summary>
        /// Reads "pathogen1,pathogen2,distance" rows after the header, keyed by GetKey; the first
        /// entry of a pair wins. Bad rows are logged and skipped.
        /// </summary>
        public static IDictionary<string, int> TaxonomicDistances()
        {
            IDictionary<string, int> distances = new Dictionary<string, int>();
            string[] lines = File.ReadAllLines(Globals.PathogensTaxDistancesDataset);
            for (int i = 1; i < lines.Length; ++i)
            {
                try
                {
                    string[] items = lines[i].Split(new char[] { ',' });
                    string key = Helper.GetKey(Convert.ToInt64(items[0].Trim()), Convert.ToInt64(items[1].Trim()));
                    int distance = Convert.ToInt32(items[2].Trim());
                    if (!distances.ContainsKey(key))
                        distances.Add(key, distance);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return distances;
        }
    }
}
