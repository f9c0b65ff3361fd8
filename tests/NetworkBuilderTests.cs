/*
 * Tests drive the whole pipeline from a throwaway folder: each test gets a fresh temp root holding
 * the data files and a run/bin folder to work from, so the relative "../../" paths land in that
 * root. Start writes a small data set and runs Main, and the tests read back nodes, edges,
 * neighbours and distance files. Other tests call Node, Edge, IOHelper, NeighbourHelper,
 * Enumerator and Calculator directly. Dispose undoes the working-directory change before deleting
 * the root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The tests change the working directory, which the program's paths hang on.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NetworkBuilder.Tests
{
    public class NetworkBuilderTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp folder, so no test sees files left by another.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string previous = Directory.GetCurrentDirectory();

        public NetworkBuilderTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "data"));
            Directory.CreateDirectory(Path.Combine(root, "run", "bin"));
            // From root/run/bin, Main's "../../output" resolves to root/output.
            Directory.SetCurrentDirectory(Path.Combine(root, "run", "bin"));
        }

        public void Dispose()
        {
            // Restore first: the current directory must not sit inside the tree being deleted.
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(root, true);
        }

        private void Data(string name, params string[] lines)
        {
            File.WriteAllLines(Path.Combine(root, "data", name), lines);
        }

        /// <summary>
        /// Hosts A(1,2,5), B(2,3), C(3), E(2) form the viruses/RNA network: A-B, A-E, B-C, B-E. The
        /// human, the bird G, F (DNA only), the bacterium 6 and the bad lines stay out.
        /// </summary>
        private string[] Start(string output)
        {
            // Type viruses with subtype RNA keeps pathogens 1, 2, 3 and 5. So F (only 4) and A's 6
            // drop out, and C's two lines fold into {3}.
            Data("PathogensClassification.txt", "eid2id,name,type,subtype", "1,a,viruses,RNA", "2,b,viruses,RNA",
                "3,c,viruses,RNA", "4,d,viruses,DNA", "5,e,viruses,RNA", "6,f,bacteria,RNA");
            Data("interactions.txt", "eid2id,name,taxid,group,pathogens", "10,H,9606,mammals,1;4;6", "11,A,1,mammals,1;2;5;6",
                "12,B,2,mammals,2;3", "13,C,3,mammals,3", "13,C,3,mammals,3;4", "14,E,4,mammals,2", "15,F,5,mammals,4",
                "16,G,6,birds,1;2", "bad line");
            // The pair 1-2 appears twice, and 4 is the expected distance. Pair 1-5 is absent and
            // counts 0.
            Data("PathogensTaxDistances.txt", "pathogen1,pathogen2,distance", "1,2,4", "5,2,2", "2,1,9", "x,y,z");
            Data("OrdersFamilies.txt", "eid2id,name,family,order", "11,A,fa,oa", "12,B,fb,ob");
            Data("all_distances.csv", "node1,node2,pathogens,viruses", "11,13,0.5,0.25", "14,11,0.25,0.75", "x,1,2,3");
            Program.Main(new[] { "viruses", "RNA" });
            return File.ReadAllLines(Path.Combine(root, "output", output));
        }

        /// <summary>
        /// Leading columns are compared as text, and the trailing ones as numbers to six decimal
        /// places.
        /// </summary>
        private static void Row(string line, string text, params double[] figures)
        {
            string[] items = line.Split(',');
            Assert.Equal(text, string.Join(",", items.Take(items.Length - figures.Length)));
            for (int i = 0; i < figures.Length; ++i)
                Assert.Equal(figures[i], double.Parse(items[items.Length - figures.Length + i]), 6);
        }

        [Fact]
        public void StartWritesNodesAndEdges()
        {
            string[] nodes = Start("main networks/viruses/RNA/nodes.csv");
            Assert.Equal(Globals.NodesHeader, nodes[0]);
            Assert.Equal(5, nodes.Length);
            // A has pathogens {1,2,5} with pair distances 4, 0 and 2, giving mean 2 and variance
            // (4+4+0)/3 = 8/3. Its influence comes through neighbour B (degree 3, minus 1, minus
            // the shared neighbour E = 1) and E (2-1-1 = 0), so 1.
            Row(nodes[1], "A,11,1,oa,3,1", 2, 8.0 / 3, 1, 1.0 / 3);
            // B's edges carry 2 (to A and E) and 3 (to C), so SharedCount is 2.
            Row(nodes[2], "B,12,2,ob,2,2", 0, 0, 0, -1 / Math.Sqrt(3));
            Row(nodes[3], "C,13,3,,1,1", 0, 0, 2, -1.0 / 3);
            Row(nodes[4], "E,14,4,,1,1", 0, 0, 1, -1.0 / 3);
            // Opening with FileShare.None fails if any handle on nodes.csv is still open, so this
            // checks the writer released it.
            File.Open(Path.Combine(root, "output/main networks/viruses/RNA/nodes.csv"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            // Each expected row names the host with the larger EID2ID first, and ends with the
            // shared-pathogen count.
            Assert.Equal(new[] { Globals.EdgesHeader, "B,A,12,11,1", "E,A,14,11,1", "C,B,13,12,1", "E,B,14,12,1" },
                File.ReadAllLines(Path.Combine(root, "output/main networks/viruses/RNA/edges.csv")));
        }

        [Fact]
        public void StartWritesNeighbours()
        {
            Assert.Equal(new[] { "node,neighbours", "11,12;14", "12,11;13;14", "14,11;12", "13,12" },
                Start("neighbours/viruses_RNA_nb.csv"));
        }

        [Fact]
        public void StartWritesNeighbourDistances()
        {
            string[] lines = Start("distances/viruses_RNA_neighbours.csv");
            Assert.Equal("node,pv,pp,vpv,vpp", lines[0]);
            // Node 12's neighbours 11, 13 and 14 form pairs 11-13, 11-14 and 13-14, the last
            // missing and so 0. The pathogens column 0.5, 0.25, 0 gives mean 0.25 and variance
            // 0.125/3; the viruses column 0.25, 0.75, 0 gives 1/3 and 0.875/9.
            Row(lines[2], "12", 0.25, 1.0 / 3, 0.125 / 3, 0.875 / 9);
        }

        [Fact]
        public void UpdateFiltersAndFolds()
        {
            IList<long> filter = new List<long> { 1, 2 };
            IList<Node> nodes = new List<Node>();
            // Each of these three is rejected by a different rule: excluded human, wrong group,
            // and no pathogen in the filter.
            Node.Update(nodes, "mammals", false, "10,H,9606,mammals,1", filter);
            Node.Update(nodes, "birds", true, "11,A,1,mammals,1", filter);
            Node.Update(nodes, "mammals", true, "12,B,2,mammals,3", filter);
            Assert.Empty(nodes);
            Node.Update(nodes, "mammals", true, "10,H,9606,mammals,2;3", filter);
            Node.Update(nodes, "mammals", true, "10,H,9606,mammals,1;2", filter);
            // Pathogen 3 is filtered out, and 1 from the second line is appended after 2, so order
            // is first appearance.
            Assert.Equal(new long[] { 2, 1 }, Assert.Single(nodes).Pathogens);
            // Convert.ToInt64("x") throws before the group is even checked.
            Assert.Throws<FormatException>(() => Node.Update(nodes, "mammals", true, "x,y", filter));
        }

        [Fact]
        public void NodeWithoutEdgesGetsZero()
        {
            IList<Node> nodes = new List<Node>();
            foreach (string line in new[] { "1,a,1,m,1", "2,b,2,m,1", "3,c,3,m,2" })
                Node.Update(nodes, "m", true, line, new List<long> { 1, 2 });
            // Host c shares no pathogen with a or b, so it ends up with no edges.
            Graph g = new Graph(nodes, NetworkBuilder.GenerateEdges(nodes));
            nodes[2].Centrality(g);
            nodes[2].PrepareSharedPathogens(g);
            Assert.Equal(0, nodes[2].IndirectInfluence);
            Assert.Equal(0, nodes[2].SharedCount);
        }

        [Fact]
        public void EdgeWriteSkipsEmptyAndPutsSourceFirstOnTie()
        {
            IList<Node> nodes = new List<Node> { new Node { Name = "a", EID2ID = 5 }, new Node { Name = "b", EID2ID = 5 } };
            StringWriter sw = new StringWriter();
            new Edge(0, 1, new List<long>()).Write(sw, nodes);
            // The empty list writes nothing, and the repeated 7 counts once.
            new Edge(0, 1, new List<long> { 7, 7 }).Write(sw, nodes);
            Assert.Equal("a,b,5,5,1" + Environment.NewLine, sw.ToString());
        }

        [Fact]
        public void PermutationFoldersNestTypeSubtypeAndSample()
        {
            IOHelper.GenerateEnumeratorFolder("", "RNA", 3);
            IOHelper.GenerateBasicsFolder("");
            // An empty type becomes the folder "all".
            Assert.True(Directory.Exists(Path.Combine(root, "output/permutations/networks/all/RNA/3")));
            Assert.True(Directory.Exists(Path.Combine(root, "output/permutations/basics/all")));
        }

        [Fact]
        public void BetadiversityOfFewerThanTwoNeighboursIsZero()
        {
            IDictionary<string, double> distances = new Dictionary<string, double> { { "2-1", 5 } };
            Assert.Equal(new double[] { 0, 0 }, NeighbourHelper.Betadiversity(1, new List<long> { 2 }, distances));
            // A single neighbour or a null list yields zeros.
            Assert.Equal(new double[] { 0, 0 }, NeighbourHelper.Betadiversity(1, null, distances));
        }

        [Fact]
        public void EnumerateShufflesOnlyTheFirstColumn()
        {
            long[][] rows = Enumerable.Range(0, 20).Select(i => new long[] { i, 100 + i }).ToArray();
            // The shuffle happens in place, returning the same array.
            Assert.Same(rows, Enumerator.Enumerate(rows));
            Assert.Equal(Enumerable.Range(100, 20).Select(i => (long)i), rows.Select(r => r[1]));
            Assert.Equal(Enumerable.Range(0, 20).Select(i => (long)i), rows.Select(r => r[0]).OrderBy(v => v));
        }

        [Fact]
        public void Entropy()
        {
            Assert.Equal(Math.Log10(2), Calculator.Entropy(new Dictionary<long, double> { { 1, 1 }, { 2, 1 } }), 9);
            // All-zero weights give 0.
            Assert.Equal(0, Calculator.Entropy(new Dictionary<long, double> { { 1, 0 }, { 2, 0 } }));
        }
    }
}
