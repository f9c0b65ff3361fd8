/*
 * Derives the graph lookups that Graph's constructor stores: an undirected adjacency map and a
 * per-pair pathogen map, then plain and weighted degrees built from them. The per-node maps are
 * keyed by EID2ID and the pair map by Helper.GetKey, so every node's EID2ID has to be distinct.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetworkBuilder
{
    public class NetworkProperties
    {
        /// <summary>
        /// Adds each edge in both directions and skips repeats, so every adjacency list holds
        /// distinct EID2IDs. An edge whose index lies outside Nodes is printed and skipped.
        /// </summary>
        public static IDictionary<long, IList<long>> Neighbours(IList<Edge> Edges, IList<Node> Nodes)
        {
            IDictionary<long, IList<long>> Neighbours = new Dictionary<long, IList<long>>();
            foreach (Edge e in Edges)
            {                
                try
                {
                    long Source = Nodes[e.SourceIndex].EID2ID;
                    long Target = Nodes[e.TargetIndex].EID2ID;
                    if (!Neighbours.ContainsKey(Source))
                    {
                        Neighbours.Add(Source, new List<long>());
                    }
                    if (!Neighbours.ContainsKey(Target))
                    {
                        Neighbours.Add(Target, new List<long>());
                    }
                    if (Neighbours[Source].Contains(Target) == false)
                        Neighbours[Source].Add(Target);
                    if (Neighbours[Target].Contains(Source) == false)
                        Neighbours[Target].Add(Source);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            return Neighbours;
        }


        /// <summary>
        /// When two edges map to the same pair key, only the first one's pathogens are kept.
        /// </summary>
        public static IDictionary<string, IList<long>> EdgePathogens(IList<Edge> Edges, IList<Node> Nodes)
        {
            IDictionary<string, IList<long>> EdgePathogens = new Dictionary<string, IList<long>>();
            foreach (Edge e in Edges)
            {
                string key = Helper.GetKey(Nodes[e.SourceIndex].EID2ID, Nodes[e.TargetIndex].EID2ID);
                if (!EdgePathogens.ContainsKey(key))
                {
                    EdgePathogens.Add(key, new List<long>());
                    foreach (long p in e.Pathogens)
                    {
                        EdgePathogens[key].Add(p);
                    }
                }                
            }
            return EdgePathogens;
        }

        /// <summary>
        /// Counts distinct neighbours, or 0 for a node with no edges. Dictionary.Add throws if two
        /// nodes share an EID2ID.
        /// </summary>
        public static IDictionary<long,double> Degrees(IList<Node> nodes,
            IDictionary<long,IList<long>> Neighbours,
            IDictionary<string, IList<long>> EdgePathogens)
        {
            IDictionary < long, double > Degrees = new Dictionary<long, double>();
            foreach (Node n in nodes)
            {
                if (Neighbours.ContainsKey(n.EID2ID))
                {
                    Degrees.Add(n.EID2ID,Neighbours[n.EID2ID].Count);
                }
                else Degrees.Add(n.EID2ID, 0);

            }
            return Degrees;
        }

        /// <summary>
        /// Nodes with edges get WeightedDegree; nodes with no edges get 0, not the base value of 1.
        /// </summary>
        public static IDictionary<long, double> WeightedDegrees(IList<Node> nodes, IDictionary<long, IList<long>> Neighbours, IDictionary<string, IList<long>> EdgePathogens)
        {
            IDictionary<long, double> WeightedDegrees = new Dictionary<long, double>();
            foreach (Node n in nodes)
            {
                if (Neighbours.ContainsKey(n.EID2ID))
                {
                    WeightedDegrees.Add(n.EID2ID, WeightedDegree(n.EID2ID, Neighbours[n.EID2ID], EdgePathogens));
                }
                else WeightedDegrees.Add(n.EID2ID, 0);
              
            }
            return WeightedDegrees;
        }

        /// <summary>
        /// Starts at 1 and adds the number of shared pathogens on each incident edge. Neighbours
        /// reached over edges with 2 and 3 pathogens give 1 + 2 + 3 = 6.
        /// </summary>
        public static double WeightedDegree(long n, IList<long> Neighbours, IDictionary<string, IList<long>> EdgePathogens)
        {
            double wg = 1;
            foreach (long neighbour in Neighbours)
            {
                string key = Helper.GetKey(n, neighbour);
                if (EdgePathogens.ContainsKey(key))
                {
                    wg += EdgePathogens[key].Count;
                }
            }
            return wg;
        }
    }
}
