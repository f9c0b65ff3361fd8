/*
 * Holds the shared input and output paths and the CSV header rows used by the network writers. The
 * paths are relative to the process working directory.
 */
namespace NetworkBuilder
{
    public class Globals
    {
        public static string OutputFolder = "../../output/main networks/";
        public static string PathogensTaxDistancesDataset = "../../data/PathogensTaxDistances.txt";
        public static string PathogensClassification = "../../data/PathogensClassification.txt";
        public static string VertebratesDataSet = "../../data/interactions.txt";
        public static string OrdersFamilies = "../../data/OrdersFamilies.txt";
        /// <summary>
        /// NCBI taxonomy id of Homo sapiens, the host whose pathogens the others are compared with.
        /// </summary>
        public static long HumanTaxID = 9606;
        /// <summary>
        /// Five columns, matching the row format that Edge.Write produces: the endpoint with the
        /// larger EID2ID first, then the weight, which is the number of shared pathogens.
        /// </summary>
        public static string EdgesHeader = string.Format("{0},{1},{2},{3},{4}", "source", "target", "source_eideid", "target_eid2id", "weight");
        /// <summary>
        /// Ten columns; NetworkBuilder.GenerateNetwork writes this header before the node rows.
        /// </summary>
        public static string NodesHeader = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}"
                ,"id","eid2id","taxid" ,"order" ,"size" ,"sharedcount",
                "taxonomicDistinctness","furtherTaxonomicDistinctness" ,"indirectInfluence" ,"sharedWithHuman");
    }
}
