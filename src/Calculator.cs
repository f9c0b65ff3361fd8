/*
 * Provides the numeric helpers used to compare and summarise pathogen sets: presence vectors,
 * Pearson correlation, base-10 logarithm, sums and Shannon entropy. Vectorise turns a set of ids
 * into a 0/1 vector aligned to a reference id list, so that two such vectors can be passed to
 * PearsonCorrelation. Entropy builds on Sum and Log and normalises the dictionary values before
 * combining them. All members are static and keep no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetworkBuilder
{
    public class Calculator
    {
        /// <summary>
        /// Builds a presence vector in the order of m: each entry is 1 if that id occurs in l and 0
        /// otherwise, so m = {5,7,9} and l = {7} give {0,1,0}. Contains on an IList is a linear
        /// scan, so the cost grows with the size of m times the size of l.
        /// </summary>
        public static IList<long> Vectorise(IList<long> m, IList<long> l)
        {
            IList<long> V = new List<long>();
            foreach (long k in m)
            {
                if (l.Contains(k))
                    V.Add(1);
                else
                    V.Add(0);
            }
            return V;
        }


        /// <summary>
        /// Same as the list overload, except an id counts as present only when l has it as a key
        /// with a value above zero; a key with value 0 or below gives 0.
        /// </summary>
        public static IList<long> Vectorise(IList<long> m, IDictionary<long,double> l)
        {
            IList<long> V = new List<long>();
            foreach (long k in m)
            {
                if (l.ContainsKey(k))
                {
                    if (l[k] > 0) V.Add(1);
                    else V.Add(0);
                }
                else
                    V.Add(0);
            }
            return V;
        }

        /// <summary>
        /// Computes the population Pearson coefficient as covariance divided by both standard
        /// deviations, all taken from running sums in a single pass. Pairing stops at the end of
        /// the shorter list. For example, xs = {1,1,0} and ys = {1,0,0} give nr = 1/9 and dr1 = dr2
        /// = sqrt(2/9), so the result is 0.5.
        /// </summary>
        public static double PearsonCorrelation(IList<long> xs, IList<long> ys)
        {
            // sums of x, y, x squared, y squared, and x * y
            double sum_x = 0, sum_y = 0, sum_xSq = 0, sum_ySq = 0, sum_xy = 0;
            int count = 0;
            using (IEnumerator<long> enX = xs.GetEnumerator(), enY = ys.GetEnumerator())
            {
                for (; ; )
                {
                    // MoveNext on enY is skipped once enX is exhausted, so surplus items in either
                    // list are ignored.
                    if (!enX.MoveNext() || !enY.MoveNext())
                        break;
                    count++;
                    double x = enX.Current;
                    double y = enY.Current;
                    sum_x += x;
                    sum_y += y;
                    sum_xSq += x * x;
                    sum_ySq += y * y;
                    sum_xy += x * y;
                }
            }
            // Sxy / Sx / Sy
            double nr = sum_xy / count - sum_x * sum_y / count / count;
            double dr1 = Math.Sqrt(sum_xSq / count - sum_x * sum_x / count / count);
            double dr2 = Math.Sqrt(sum_ySq / count - sum_y * sum_y / count / count);
            return (nr / dr1) / dr2;
        }

        /// <summary>
        /// Integer version of the long overload above, with the same single-pass sums and the same
        /// stop at the shorter list.
        /// </summary>
        public static double PearsonCorrelation(IList<int> xs, IList<int> ys)
        {
            // sums of x, y, x squared, y squared, and x * y
            double sum_x = 0, sum_y = 0, sum_xSq = 0, sum_ySq = 0, sum_xy = 0;
            int count = 0;
            using (IEnumerator<int> enX = xs.GetEnumerator(), enY = ys.GetEnumerator())
            {
                for (; ; )
                {
                    if (!enX.MoveNext() || !enY.MoveNext())
                        break;
                    count++;
                    double x = enX.Current;
                    double y = enY.Current;
                    sum_x += x;
                    sum_y += y;
                    sum_xSq += x * x;
                    sum_ySq += y * y;
                    sum_xy += x * y;
                }
            }
            // Sxy / Sx / Sy
            double nr = sum_xy / count - sum_x * sum_y / count / count;
            double dr1 = Math.Sqrt(sum_xSq / count - sum_x * sum_x / count / count);
            double dr2 = Math.Sqrt(sum_ySq / count - sum_y * sum_y / count / count);
            return (nr / dr1) / dr2;
        }

        /// <summary>
        /// Base-10 logarithm that returns 0 both for an input of 0 and for any input where Math.Log
        /// gives NaN, such as negative numbers. This keeps the terms in Entropy finite.
        /// </summary>
        public static double Log(double x)
        {
            if (x == 0) return 0;
            double res = Math.Log(x, 10);
            if (Double.IsNaN(res))
                return 0;
            return res;
        }

        public static double Sum(IDictionary<long, double> P)
        {
            double sum = 0;
            foreach (long k in P.Keys)
                sum += P[k];
            return sum;
        }


        /// <summary>
        /// Shannon entropy in base 10 of the dictionary values after scaling them to sum to 1. For
        /// example, {a:1, b:1} gives pk = 0.5 for each key and about 0.301, which is log10(2). An
        /// empty dictionary, or one whose values sum to zero, returns 0.
        /// </summary>
        public static double Entropy(IDictionary<long, double> P)
        {
            double Sum1 = Sum(P);
            if (Sum1 == 0) return 0;
            double Entropy = 0;
            foreach (long k in P.Keys)
            {
                double pk = P[k] / Sum1;
                double h = -1 * pk * Log(pk);

                if (!Double.IsNaN(h))
                    Entropy += h;
            }
            return Entropy;
        }

    }
}
