/*
 * Builds neighbour lists for a pathogen subset and turns them into diversity statistics.
 * Neighbours runs the node, edge and graph build and writes each connected node's neighbours to a
 * CSV file. QuickNeighbours later reads that file and, for every node, computes the mean and
 * variance of pairwise distances among its neighbours. It does this with two distance tables
 * loaded by GetDistances, so Neighbours has to run for the same P and PT before QuickNeighbours
 * produces any output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.IO;

namespace NetworkBuilder
{
    public class NeighbourHelper
    {
        /// <summary>
        /// Joins ids with ';' so the whole list fits in one CSV field.
        /// </summary>
        public static string to_string(IList<long> nb)
        {
            if (nb == null) return "";
            if (nb.Count == 0) return "";
            StringBuilder sb = new StringBuilder();
            sb.Append(nb[0]);
            for (int i = 1; i < nb.Count; ++i)
            {
                sb.Append(";");
                sb.Append(nb[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes one line per node that has at least one edge. Nodes without edges are not keys of
        /// Graph.Neighbours and so are absent from the file.
        /// </summary>
        public static void Neighbours(string P, string PT)
        {
            Console.WriteLine("generating nodes - first run");
            Stopwatch stopWatch = Stopwatch.StartNew();
            IList<Node> nodes = NetworkBuilder.GenerateNodes(P, PT);
            stopWatch.Stop();
            string ts = stopWatch.Elapsed.ToString();
            Console.WriteLine(ts);

            Console.WriteLine("generating edges - first run");
            stopWatch = Stopwatch.StartNew();
            IList<Edge> edges = NetworkBuilder.GenerateEdges(nodes);
            ts = stopWatch.Elapsed.ToString();
            Console.WriteLine(ts);

            Console.WriteLine("generating graph");
            stopWatch = Stopwatch.StartNew();
            Graph g = new Graph(nodes, edges);
            ts = stopWatch.Elapsed.ToString();
            Console.WriteLine(ts);


            //write neighbours
            string neighbourFile = string.Format("../../output/neighbours/{0}_{1}_nb.csv", P, PT);
            TextWriter twNB = new StreamWriter(neighbourFile, false);
            twNB.WriteLine(string.Format("{0},{1}","node", "neighbours"));
            twNB.Flush();
            foreach (long k in g.Neighbours.Keys)
            {
                string nb = to_string(g.Neighbours[k]);
                twNB.WriteLine(string.Format("{0},{1}",k, nb));
                twNB.Flush();
            }
            twNB.Close();
        }

        /// <summary>
        /// Reads all_distances.csv, skipping the header line. It uses columns 0 and 1 as the node
        /// pair and column indx as the distance. Keys come from GetKey, so the order of a pair does
        /// not matter, and only the first row for each pair is kept. Rows that fail to parse are
        /// printed and skipped.
        /// </summary>
        public static IDictionary<string, double> GetDistances(int indx)
        {
            IDictionary<string, double> distances = new Dictionary<string, double>();
            string[] lines = File.ReadAllLines("../../data/all_distances.csv");
            int i = 1;
            while (i < lines.Length)
            {
                try
                {
                    string[] items = lines[i].Split(new char[] { ',' });
                    long node1 = Convert.ToInt64(items[0].Trim());
                    long node2 = Convert.ToInt64(items[1].Trim());

                    double distance = Convert.ToDouble(items[indx].Trim());
                    string key = Helper.GetKey(node1, node2);
                    if (!distances.ContainsKey(key))
                        distances.Add(key, distance);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                ++i;
            }
            return distances;
        }

        /// <summary>
        /// Parses a ';'-separated list, trimming each piece and skipping empty ones.
        /// </summary>
        private static IList<long> to_list(string s)
        {

            IList<long> L = new List<long>();
            if (s != "")
            {
                string[] items = s.Split(new char[] { ';' });
                foreach (string item in items)
                {
                    if (item.Trim() != "")
                    {
                        L.Add(Convert.ToInt64(item.Trim()));
                    }
                }
            }
            return L;
        }
        /// <summary>
        /// Returns {mean, variance} of the distances over all unordered neighbour pairs. A pair
        /// missing from dic adds nothing to the sums but still counts in the N(N-1)/2 divisor. With
        /// three neighbours whose pair distances are 1, 2 and 3, the mean is 2*6/6 = 2 and the
        /// variance is 2*14/6 - 4, about 0.667. Fewer than two neighbours give {0, 0}.
        /// </summary>
        public static double[] Betadiversity(long node, IList<long> neighbours, IDictionary<string, double> dic)
        {
            double[] res = new double[2];
            if (neighbours == null)
            {
                return res;
            }
            //if null or just one neighbour - return [0,0]
            if (!(neighbours.Count > 1))
            {
                return res;
            }
            else
            {
                double N = neighbours.Count;
                double sum = 0;
                double sumSq = 0;
                for (int k = 0; k < N - 1; k++)
                {
                    for (int k1 = k + 1; k1 < N; k1++)
                    {
                        if (k == k1) continue;
                        string key = Helper.GetKey(neighbours[k], neighbours[k1]);
                        if (dic.ContainsKey(key))
                        {
                            sum += dic[key];
                            sumSq += Math.Pow(dic[key], 2);
                        }
                    }
                }
                // The factor 2 turns N(N-1) into the number of unordered pairs; the variance is
                // E[d²] - mean².
                res[0] = 2 * sum / (N * (N - 1));
                res[1] = 2 * sumSq / (N * (N - 1)) - Math.Pow(res[0], 2);
                return res;
            }
        }
        /// <summary>
        /// Column 2 of the distance file feeds the pathogen statistics and column 3 the virus
        /// statistics. Each row is written as node, pathogen mean, virus mean, pathogen variance,
        /// virus variance. If the neighbour file does not exist, nothing is written.
        /// </summary>
        public static void QuickNeighbours(string P, string PT)
        {
            IDictionary<string, double> pathogens = GetDistances(2);
            IDictionary<string, double> virus = GetDistances(3);
            string outputFileName = string.Format("../../output/distances/{0}_{1}_neighbours.csv", P, PT);
            string nbFileName = string.Format("../../output/neighbours/{0}_{1}_nb.csv", P, PT);
            if (File.Exists(nbFileName))
            {
                using TextWriter tw = new StreamWriter(outputFileName, false);
                tw.WriteLine(string.Format("{0},{1},{2},{3},{4}", "node", "pv", "pp", "vpv", "vpp"));
                tw.Flush();
                string[] lines = File.ReadAllLines(nbFileName);
                for (int i = 1; i < lines.Length; ++i)
                {
                    string[] items = lines[i].Split(new char[] { ',' });
                    long node = Convert.ToInt64(items[0].Trim());
                    IList<long> nb = to_list(items[1].Trim());
                    double[] resV = Betadiversity(node, nb, virus);
                    double[] resP = Betadiversity(node, nb, pathogens);
                    tw.WriteLine(string.Format("{0},{1},{2},{3},{4}", node, resP[0], resV[0], resP[1], resV[1]));
                    tw.Flush();
                }
                tw.Close();
            }
        }

    }
}
