using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace NetworkBuilder
{
    /// <summary>
    /// A host with the pathogens it carries and the figures written to nodes.csv.
    /// </summary>
    public class Node
    {
        public string Name { get; set; }
        public long EID2ID { get; set; }
        public long TaxID { get; set; }
        public string Order { get; set; }
        public IList<long> Pathogens { get; set; }
        public int SharedCount { get; set; }
        public double TaxonomicDistinctness { get; set; }
        public double FurtherTaxonomicDistinctness { get; set; }
        public double IndirectInfluence { get; set; }
        public double SharedWithHuman { get; set; }

        /// <summary>
        /// Folds a line "eid2id,name,taxid,group,pathogens" into nodes. A line of another group, a
        /// human line unless includeHumans, and a line with no pathogen in pathogensFilter change
        /// nothing. Lines of one host add their filtered pathogens, without repeats, to one node. A
        /// malformed line throws.
        /// </summary>
        public static IList<Node> Update(IList<Node> nodes, string group, bool includeHumans, string line, IList<long> pathogensFilter)
        {
            string[] items = line.Split(new char[] { ',' });
            long eid2id = Convert.ToInt64(items[0].Trim());
            long taxid = Convert.ToInt64(items[2].Trim());
            if (items[3].Trim() != group)
                return nodes;
            if (taxid == Globals.HumanTaxID && !includeHumans)
                return nodes;
            IList<long> pathogens = Helper.GetPathogens(items[4].Trim()).Where(p => pathogensFilter.Contains(p)).ToList();
            if (pathogens.Count == 0)
                return nodes;

            int index = Helper.IndexOfNode(nodes, eid2id);
            if (index < 0)
            {
                nodes.Add(new Node { Name = items[1].Trim(), EID2ID = eid2id, TaxID = taxid, Pathogens = new List<long>() });
                index = nodes.Count - 1;
            }
            foreach (long p in pathogens)
            {
                if (!nodes[index].Pathogens.Contains(p))
                    nodes[index].Pathogens.Add(p);
            }
            return nodes;
        }

        public IList<long> SharedInteractions(Node other)
        {
            return Pathogens.Intersect(other.Pathogens).ToList();
        }

        public void SharedWithHumans(IList<long> humanPathogens, IList<long> allPathogens)
        {
            SharedWithHuman = Calculator.PearsonCorrelation(Calculator.Vectorise(allPathogens, Pathogens), Calculator.Vectorise(allPathogens, humanPathogens));
        }

        /// <summary>
        /// Mean and variance of the distances over all pairs of the node's pathogens, by the rule of
        /// NeighbourHelper.Betadiversity: a pair missing from distances counts 0.
        /// </summary>
        public void BetaDiversity(IDictionary<string, int> distances)
        {
            IDictionary<string, double> pairs = new Dictionary<string, double>();
            foreach (long p1 in Pathogens)
            {
                foreach (long p2 in Pathogens)
                {
                    string key = Helper.GetKey(p1, p2);
                    if (distances.ContainsKey(key))
                        pairs[key] = distances[key];
                }
            }
            double[] res = NeighbourHelper.Betadiversity(EID2ID, Pathogens, pairs);
            TaxonomicDistinctness = res[0];
            FurtherTaxonomicDistinctness = res[1];
        }

        /// <summary>
        /// Indirect influence: over the neighbours j, the hosts that j reaches and this node does not,
        /// degree(j) - 1 - shared neighbours. A node without edges gets 0.
        /// </summary>
        public void Centrality(Graph g)
        {
            IndirectInfluence = 0;
            if (!g.Neighbours.ContainsKey(EID2ID))
                return;
            foreach (long j in g.Neighbours[EID2ID])
            {
                IndirectInfluence += g.Degrees[j] - 1 - g.SharedNeighbours(EID2ID, j).Count;
            }
        }

        /// <summary>
        /// Counts the distinct pathogens on the node's edges; 0 without edges.
        /// </summary>
        public void PrepareSharedPathogens(Graph g)
        {
            SharedCount = 0;
            if (g.Neighbours.ContainsKey(EID2ID))
                SharedCount = g.Neighbours[EID2ID].SelectMany(j => g.EdgePathogens[Helper.GetKey(EID2ID, j)]).Distinct().Count();
        }

        public void WriteFullNode(TextWriter tw)
        {
            tw.WriteLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", Name, EID2ID, TaxID, Order, Pathogens.Count,
                SharedCount, TaxonomicDistinctness, FurtherTaxonomicDistinctness, IndirectInfluence, SharedWithHuman));
            tw.Flush();
        }
    }
}
