/*
 * Holds a host–pathogen sharing network and the per-node lookups derived from it. The two-argument
 * constructor copies the node and edge lists, then fills the adjacency, edge-pathogen, degree and
 * weighted-degree maps from NetworkProperties, all keyed by EID2ID. It also fills S and N.
 */
using System.Collections.Generic;
using System.Linq;

namespace NetworkBuilder
{
    public class Graph
    {
        public IList<Node> Nodes { get; set; }
        public IList<Edge> Edges { get; set; }
        public IDictionary<long, IList<long>> Neighbours { get; set; }
        public IDictionary<string, IList<long>> EdgePathogens { get; set; }
        public IDictionary<long, double> Degrees { get; set; }
        public IDictionary<long, double> WeightedDegrees { get; set; }

        public double Entropy { get; set; }
        public double WeightedEntropy { get; set; }

        /// <summary>
        /// Number of distinct pathogens found on any edge.
        /// </summary>
        public int S { get; set; }
        public int N { get; set; }
        /// <summary>
        /// Leaves Neighbours, EdgePathogens, Degrees and WeightedDegrees null, so SharedNeighbours
        /// works only on graphs built with the other constructor.
        /// </summary>
        public Graph()
        {
            Nodes = new List<Node>();
            Edges = new List<Edge>();
        }

        public Graph(IList<Node> nodes, IList<Edge> edges)
        {

            Nodes = new List<Node>();
            foreach (Node n in nodes)
                Nodes.Add(n);
            Edges = new List<Edge>();
            foreach (Edge e in edges)
                Edges.Add(e);
            Neighbours = NetworkProperties.Neighbours(edges, nodes);
            EdgePathogens = NetworkProperties.EdgePathogens(edges, nodes);
            // The maps are built from the parameters, not the copies, so Edge indices must refer
            // to positions in nodes.
            WeightedDegrees = NetworkProperties.WeightedDegrees(nodes, Neighbours, EdgePathogens);
            Degrees = NetworkProperties.Degrees(nodes, Neighbours, EdgePathogens);

            IList<long> Sp = Helper.SharedPathogens(edges);
            S = Sp.Count;
            N = Nodes.Count;

        }


        /// <summary>
        /// Both ids must have at least one edge, because nodes without edges have no entry in
        /// Neighbours and the indexer throws KeyNotFoundException for them.
        /// </summary>
        public IList<long> SharedNeighbours(long i, long j)
        {
            return Neighbours[i].Intersect(Neighbours[j]).ToList();
        }

    }
}
