/*
 * Randomly permutes the first column of a jagged array in place with a Fisher–Yates pass. Only
 * element [0] of each row moves, so the remaining columns stay where they are.
 */
using System;
using System.Linq;

namespace NetworkBuilder
{
    public class Enumerator
    {
        static Random random { get; set; }
        public static void Shuffle(Random random, long[][] array)
        {
            // Walks i from the end down to 1 and swaps with a random index in 0..i, which gives
            // every permutation of the first column equal chance.
            for (int i = array.Length - 1; i > 0; i--)
            {
                int rnd = random.Next(i + 1);
                long temp = array[i][0];
                array[i][0] = array[rnd][0];
                array[rnd][0] = temp;
            }
        }


        /// <summary>
        /// Shuffles with a freshly seeded Random and returns the same array instance it was given,
        /// now modified.
        /// </summary>
        public static long[][] Enumerate(long[][] interactions)
        {
            Random rand = new Random();
            Enumerator.Shuffle(rand, interactions);
            return interactions;
        }
    }
}
