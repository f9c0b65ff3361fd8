using System.Collections.Generic;
using System.IO;

namespace NetworkBuilder
{
    public class Program
    {
        /// <summary>
        /// Arguments: pathogen type and subtype; an empty or missing one means all. Run from a folder
        /// two levels below the project, as Globals requires.
        /// </summary>
        public static void Main(string[] args)
        {
            string type = args.Length > 0 ? args[0] : "";
            string subtype = args.Length > 1 ? args[1] : "";
            IDictionary<string, int> distances = PathogensExtractor.TaxonomicDistances();
            NetworkBuilder.GenerateNetwork(type, subtype, distances);

            Directory.CreateDirectory("../../output/neighbours");
            Directory.CreateDirectory("../../output/distances");
            NeighbourHelper.Neighbours(type, subtype);
            NeighbourHelper.QuickNeighbours(type, subtype);
        }
    }
}
