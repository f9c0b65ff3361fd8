/*
 * Represents an undirected link between two nodes that share pathogens, and writes it out as a CSV
 * row or a tab-separated row. The endpoints are stored as positions in the node list, so each
 * write needs that same list to resolve names and EID2IDs. Both writers put the endpoint with the
 * larger EID2ID first, the same ordering Helper.GetKey uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace NetworkBuilder
{
    public class Edge
    {

        public int SourceIndex { get; set; }
        public int TargetIndex { get; set; }
        public IList<long> Pathogens { get; set; }

        /// <summary>
        /// Copies P into a new list, dropping repeated ids while keeping the order in which each id
        /// first appears. Later changes to P therefore do not affect this edge.
        /// </summary>
        public Edge(int Source, int Target, IList<long> P)
        {
            SourceIndex = Source;
            TargetIndex = Target;
            Pathogens = new List<long>();
            foreach (long k in P)
            {
                if (!Pathogens.Contains(k))
                    Pathogens.Add(k);
            }
        }

        /// <summary>
        /// Joins the pathogen ids with ';' into a single field, so they do not clash with the
        /// commas of the CSV output.
        /// </summary>
        public string PathogensList()
        {
            if (Pathogens == null) return "";
            if (Pathogens.Count == 0) return "";
            StringBuilder sb = new StringBuilder();
            sb.Append(Pathogens[0]);
            for (int i = 1; i < Pathogens.Count; ++i)
            {
                sb.Append(";");
                sb.Append(Pathogens[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes name, name, EID2ID, EID2ID and pathogen count, in the column order of
        /// Globals.EdgesHeader. Edges with no pathogens are skipped.
        /// </summary>
        public void Write(TextWriter tw, IList<Node> Nodes)
        {

            if (Pathogens.Count > 0)
            {
                int TI = SourceIndex;
                int SI = TargetIndex;

                // Swaps the endpoints so the larger EID2ID comes first. With ties, the source is
                // written first.
                if (Nodes[SourceIndex].EID2ID < Nodes[TargetIndex].EID2ID)
                {
                    SI = SourceIndex;
                    TI = TargetIndex;
                }

                tw.WriteLine(string.Format("{0},{1},{2},{3},{4}", Nodes[TI].Name, Nodes[SI].Name, Nodes[TI].EID2ID, Nodes[SI].EID2ID, Pathogens.Count));
                tw.Flush();
            }
        }

        /// <summary>
        /// Writes both EID2IDs and the ';'-joined pathogen list, separated by tabs, using the same
        /// larger-id-first order as Write.
        /// </summary>
        public void WritePathogens(TextWriter tw, IList<Node> Nodes)
        {
            int TI = SourceIndex;
            int SI = TargetIndex;

            if (Nodes[SourceIndex].EID2ID < Nodes[TargetIndex].EID2ID)
            {
                SI = SourceIndex;
                TI = TargetIndex;
            }
            
            if (Pathogens.Count > 0)
            {
                tw.WriteLine(string.Format("{0}\t{1}\t{2}", Nodes[TI].EID2ID, Nodes[SI].EID2ID, this.PathogensList()));
                tw.Flush();
            }
        }
    }
}
