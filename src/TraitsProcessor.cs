using System;
using System.Collections.Generic;
using System.IO;

namespace NetworkBuilder
{
    /// <summary>
    /// Reads host traits: orders and families, and the pathogens of the human host.
    /// </summary>
    public class TraitsProcessor
    {
        /// <summary>
        /// Maps each host of the file "eid2id,name,family,order" to its column indx.
        /// </summary>
        public static IDictionary<long, string> OrderFamily(int indx)
        {
            IDictionary<long, string> traits = new Dictionary<long, string>();
            string[] lines = File.ReadAllLines(Globals.OrdersFamilies);
            for (int i = 1; i < lines.Length; ++i)
            {
                string[] items = lines[i].Split(new char[] { ',' });
                traits[Convert.ToInt64(items[0].Trim())] = items[indx].Trim();
            }
            return traits;
        }

        /// <summary>
        /// The distinct pathogens of type P, any subtype, that the human host carries. Bad lines are
        /// logged and skipped.
        /// </summary>
        public static IList<long> GetHumanPathogen(string P)
        {
            IList<long> PathogensFilter = PathogensExtractor.ExtractSubType(P, "");
            IList<long> pathogens = new List<long>();
            string[] lines = File.ReadAllLines(Globals.VertebratesDataSet);
            for (int i = 1; i < lines.Length; ++i)
            {
                try
                {
                    string[] items = lines[i].Split(new char[] { ',' });
                    if (Convert.ToInt64(items[2].Trim()) != Globals.HumanTaxID)
                        continue;
                    foreach (long p in Helper.GetPathogens(items[4].Trim()))
                    {
                        if (PathogensFilter.Contains(p) && !pathogens.Contains(p))
                            pathogens.Add(p);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return pathogens;
        }
    }
}
