using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NetworkBuilder
{
    public class Helper
    {

        /// <summary>
        /// Trims whitespace and double quotes from each item and joins them with ';'. Later items
        /// that end up empty are dropped, but the first is kept even when empty. For example, {"
        /// \"a\" ", "", "b"} gives "a;b".
        /// </summary>
        public static string ListToString(IList<string> l)
        {
            if (l == null) return "";
            if (l.Count == 0) return "";
            StringBuilder sb = new StringBuilder();
            sb.Append(l[0].Trim().Trim(new char[] { '"' }).Trim());
            for (int i = 1; i < l.Count; ++i)
            {
                if ((l[i].Trim().Trim(new char[] { '"' }).Trim()) != "")
                {
                    sb.Append(";");
                    sb.Append(l[i].Trim().Trim(new char[] { '"' }).Trim());
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Puts the larger id first, so (3,7) and (7,3) both give "7-3". Equal ids give "n-n".
        /// </summary>
        public static string GetKey(long id1, long id2)
        {
            string key = string.Format("{0}-{1}", id1, id2);
            if (id1 < id2)
            {
                key = string.Format("{0}-{1}", id2, id1);
            }
            return key;
        }

        /// <summary>
        /// Distinct pathogen ids over all nodes, in the order they are first met.
        /// </summary>
        public static IList<long> AllPathogens(IList<Node> nodes)
        {
            IList<long> V = new List<long>();
            foreach (Node n in nodes)
            {
                foreach (long k in n.Pathogens)
                {
                    if (V.Contains(k) == false)
                        V.Add(k);
                }
            }
            return V;
        }

        public static IList<long> AllNodes(IList<Node> nodes)
        {
            IList<long> V = new List<long>();
            foreach (Node n in nodes)
            {
                if (V.Contains(n.EID2ID) == false)
                    V.Add(n.EID2ID);
            }
            return V;
        }

        /// <summary>
        /// Distinct pathogen ids over all edges; Graph takes its S count from this.
        /// </summary>
        public static IList<long> SharedPathogens(IList<Edge> edges)
        {
            IList<long> V = new List<long>();
            foreach (Edge n in edges)
            {
                foreach (long k in n.Pathogens)
                {
                    if (V.Contains(k) == false)
                        V.Add(k);
                }
            }
            return V;
        }

        /// <summary>
        /// Parses ';'-separated integers and skips empty pieces, so "1;;2;" gives {1,2}. Any
        /// non-numeric piece makes Convert.ToInt64 throw.
        /// </summary>
        public static IList<long> GetPathogens(string s)
        {
            IList<long> Pathogens = new List<long>();

            string[] items = s.Split(new char[] { ';' });
            foreach (string item in items)
            {
                if (item != "")
                {
                    Pathogens.Add(Convert.ToInt64(item));
                }
            }
            return Pathogens;
        }

        /// <summary>
        /// Linear search that returns the first position with this EID2ID, or -1 when none matches.
        /// </summary>
        public static int IndexOfNode(IList<Node> nodes, long id)
        {
            for (int i = 0; i < nodes.Count; ++i)
            {
                if (nodes[i].EID2ID == id)
                    return i;
            }
            return -1;
        }
     }

}
