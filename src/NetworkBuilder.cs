/*
 * Builds one host network for a pathogen type and subtype and writes it out as nodes.csv and
 * edges.csv. GenerateNodes reads the interactions dataset into nodes, GenerateEdges links every
 * pair of nodes that share pathogens, and a Graph is then built from both. Each node's per-node
 * statistics are computed from that graph before the rows are written. Edges refer to nodes by
 * list position, so the node list must keep its order from GenerateEdges through to the final
 * write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;


namespace NetworkBuilder
{
    public class NetworkBuilder
    {
        /// <summary>
        /// Times and logs each stage. The Graph must exist before the node loop, because Centrality
        /// and PrepareSharedPathogens take it as an argument.
        /// </summary>
        public static void GenerateNetwork(string P,string PT, IDictionary<string, int> PathogensTaxonomicDistances)
        {
            // Calling GenerateNetworkFolder twice returns the same path; the second call finds the
            // folders already there.
            string edgesFileName = string.Format("{0}/edges.csv",IOHelper.GenerateNetworkFolder(P, PT));
            string nodesFileName = string.Format("{0}/nodes.csv", IOHelper.GenerateNetworkFolder(P, PT));
            
            Console.WriteLine("generating nodes");
            Stopwatch stopWatch = Stopwatch.StartNew();
            IList<Node> nodes = GenerateNodes(P, PT);
            stopWatch.Stop();
            string ts = stopWatch.Elapsed.ToString();
            Console.WriteLine(ts);

            Console.WriteLine("generating edges");
            stopWatch = Stopwatch.StartNew();
            IList<Edge> edges = GenerateEdges(nodes);
            ts = stopWatch.Elapsed.ToString();
            Console.WriteLine(ts);

            Console.WriteLine("generating graph");
            stopWatch = Stopwatch.StartNew();
            Graph g = new Graph(nodes, edges);
            ts = stopWatch.Elapsed.ToString();
            Console.WriteLine(ts);

            Console.WriteLine("calculating diversity &centralities");
            stopWatch = Stopwatch.StartNew();
            // Collects every pathogen id carried by any node; it is passed with the human pathogen
            // list to SharedWithHumans.
            IList<long> Pathogens = Helper.AllPathogens(nodes);
            IList<long> HumanPathogens = TraitsProcessor.GetHumanPathogen(P);

            foreach (Node n in nodes)
            {
                n.SharedWithHumans(HumanPathogens, Pathogens);
                n.BetaDiversity(PathogensTaxonomicDistances);
                n.Centrality(g);
                n.PrepareSharedPathogens(g);
            }
            ts = stopWatch.Elapsed.ToString();
            Console.WriteLine(ts);
            
            Console.WriteLine("outputting nodes");
            TextWriter tw = new StreamWriter(nodesFileName, false);
            tw.WriteLine(Globals.NodesHeader);
            tw.Flush();
            foreach (Node n in nodes)
            {
                n.WriteFullNode(tw);
            }
            tw.Close();

            Console.WriteLine("outputting edges");
            TextWriter twEdges = new StreamWriter(edgesFileName, false);
            twEdges.WriteLine(Globals.EdgesHeader);
            foreach (Edge e in edges)
            {
                e.Write(twEdges, nodes);
            }
            twEdges.Close();
        }

        /// <summary>
        /// Skips the header line and folds each data line into the node list through Node.Update,
        /// using the pathogen filter for P and PT. Then each node whose EID2ID is in the
        /// TraitsProcessor.OrderFamily map gets its Order set from that map.
        /// </summary>
        public static IList<Node> GenerateNodes(string P, string PT)
        {
            IDictionary<long, string> taxMark = TraitsProcessor.OrderFamily(3);

            IList<long> PathogensFilter = PathogensExtractor.ExtractSubType(P, PT);
            

            string fileName = Globals.VertebratesDataSet;

            IList<Node> nodes = new List<Node>();

            string[] lines = File.ReadAllLines(fileName);

            int i = 1;
            while (i < lines.Length)
            {
                try
                {
                    nodes = Node.Update(nodes, "mammals", false, lines[i], PathogensFilter);
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }
                ++i;
            }
            foreach(Node n in nodes)
            {
                if (taxMark.ContainsKey(n.EID2ID))
                {
                    n.Order = taxMark[n.EID2ID];
                }
            }
            return nodes;
        }

        /// <summary>
        /// Compares every unordered pair once, so 4 nodes lead to 6 comparisons. An edge is added
        /// only when the shared list is non-null and non-empty, and it stores the positions i and
        /// j, with i always less than j.
        /// </summary>
        public static IList<Edge> GenerateEdges(IList<Node> nodes)
        {
            IList<Edge> edges = new List<Edge>();
            for (int i = 0; i < nodes.Count - 1; ++i)
            {
                for (int j = i + 1; j < nodes.Count; ++j)
                {
                    IList<long> sharedInteractions = nodes[i].SharedInteractions(nodes[j]);
                    if (sharedInteractions != null)
                        if (sharedInteractions.Count > 0)
                        {
                            Edge ed = new Edge(i, j, sharedInteractions);
                            edges.Add(ed);
                        }
                }
            }
            return edges;
        }

    }
}
