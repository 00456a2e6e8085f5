using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using cn5apinet;
using cn5apinet.GraphML;
using ConceptNetStub;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the stand-in service on a free loopback port and points the library's settings at it.
    /// </summary>
    public class StandInService : IDisposable
    {
        /// <summary>
        /// Base address ending in /data/5.1/, to which the test class appends "c/" for concept
        /// lookups.
        /// </summary>
        public readonly string Url;
        private readonly ConceptNetServer _server;

        public StandInService()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = ConceptNetServer.Start(port);
            Url = "http://127.0.0.1:" + port + "/data/5.1/";
            Common.API_URLSEARCH = Url + "search?";
            Common.API_URLASSOCIATION = Url + "assoc";
        }

        public void Dispose()
        {
            _server.Stop();
        }
    }

    /// <summary>
    /// xUnit creates one StandInService for all tests in this class and disposes it after the last
    /// one, so only one server and port are used.
    /// </summary>
    public class ConceptNetAPITests : IClassFixture<StandInService>
    {
        private readonly ConceptNetAPI _api;

        public ConceptNetAPITests(StandInService service)
        {
            _api = new ConceptNetAPI(service.Url + "c/");
        }

        [Fact]
        public void LookupGivesTheConceptsEdges()
        {
            Lookup result = _api.Lookup(LANG.en, "dog");
            List<edgeLookup> edges = result.ToEdgeList();

            // numFound equal to the list's count means none of the 12 matching edges was cut off
            // by a limit.
            Assert.Equal(12, result.numFound);
            Assert.Equal(12, edges.Count);
            Assert.Contains(edges, e => e.rel == "/r/IsA" && e.start == "/c/en/dog" && e.end == "/c/en/animal" && e.weight == 3);
        }

        [Fact]
        public void LookupMarksAnUnknownConceptAndTakesAContributorPathAsASource()
        {
            Assert.Equal(-1, _api.Lookup(LANG.en, "zebra").numFound);

            List<edgeLookup> edges = _api.Lookup(LANG.fr, "/contributor/petlore").ToEdgeList();
            Assert.Equal(8, edges.Count);
            Assert.All(edges, e => Assert.Equal(new List<string> { "/s/contributor/petlore" }, e.sources));
        }

        [Fact]
        public void SearchGivesEdgesOfTheRelAndStartUpToTheLimit()
        {
            Search result = _api.Search(LANG.en, "IsA", "dog", "", "", 1);
            edgeSearch edge = Assert.Single(result.ToEdgeList());

            Assert.Equal(2, result.numFound);
            Assert.Equal("/r/IsA", edge.rel);
            Assert.Equal("/c/en/dog", edge.start);
            Assert.Equal("[[a dog]] is [[an animal]]", edge.surfaceText);
        }

        [Fact]
        public void SearchByTextDropsRelStartAndLimit()
        {
            // The assertions expect that, once text is given, the rel, start and limit arguments
            // are left out, so the only match is the IsA edge from puppy, and the second call
            // returns all 12 edges containing the word dog despite a limit of 1.
            List<edgeSearch> edges = _api.Search(LANG.en, "HasA", "cat", "", "puppy", 1).ToEdgeList();

            edgeSearch edge = Assert.Single(edges);
            Assert.Equal("/r/IsA", edge.rel);
            Assert.Equal("/c/en/puppy", edge.start);

            Assert.Equal(12, _api.Search(LANG.en, "", "", "", "dog", 1).ToEdgeList().Count);
        }

        [Fact]
        public void AssociationsGiveScoredPairsHighestFirstWhateverTheCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE writes decimal commas, so this checks that scores are parsed without depending
            // on the current culture; the finally block restores the culture even if the call
            // throws.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            List<pair> pairs;
            try { pairs = _api.Associations(LANG.en, "dog", "", 3, false, 0).ToEdgeList(); }
            finally { CultureInfo.CurrentCulture = culture; }

            Assert.Equal(3, pairs.Count);
            Assert.Equal("/c/en/dog", pairs[0].URIWord);
            Assert.Equal(1, pairs[0].score, 0.001);
            Assert.Equal(pairs.Select(p => p.score).OrderByDescending(s => s), pairs.Select(p => p.score));
            Assert.True(pairs[2].score > 0);
        }

        [Fact]
        public void AssociationsKeepToTheFilter()
        {
            List<pair> english = _api.Associations(LANG.en, "dog,cat", "en", 10, true, 2).ToEdgeList();
            Assert.Equal("/c/en/cat", english[0].URIWord);
            Assert.All(english, p => Assert.StartsWith("/c/en/", p.URIWord));

            pair cat = Assert.Single(_api.Associations(LANG.en, "dog", "cat", 10, false, 0).ToEdgeList());
            Assert.Equal("/c/en/cat", cat.URIWord);
            cat = Assert.Single(_api.Associations(LANG.en, "dog,puppy", "cat", 10, true, 2).ToEdgeList());
            Assert.Equal("/c/en/cat", cat.URIWord);

            // An Association built without any response is expected to give an empty list rather
            // than throw.
            Assert.Empty(new Association().ToEdgeList());
        }

        [Fact]
        public void ConvertToJSONGivesTheElementsAsJSON()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml("<concept name=\"dog\"><rel>IsA</rel><end>animal</end></concept>");

            // The expected string writes the attribute as an @-prefixed key and the child elements
            // as nested properties, with no indentation.
            Assert.Equal("{\"concept\":{\"@name\":\"dog\",\"rel\":\"IsA\",\"end\":\"animal\"}}", ConceptNetAPI.ConvertToJSON(xmldoc));
        }

        [Fact]
        public void GraphMLFileHoldsTheNodesAndEdgesGiven()
        {
            // An int id of 1 and a string id of "2" are both expected to become n1 and n2, while
            // the & in the text and the <IsA> label check that the written XML is escaped.
            GraphMLNode dog = new GraphMLNode(1, new Geometry(30, 60, 0, 12.5)) { Text = "dog & co", Shape = Shape.ellipse };
            GraphMLNode animal = new GraphMLNode("2", new Geometry(30, 60, 50, 0)) { Text = "animal" };
            List<GraphMLEdge> edges = new List<GraphMLEdge> { new GraphMLEdge("7", dog.NodeID, animal.NodeID, "<IsA>") };
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".graphml");

            CultureInfo culture = CultureInfo.CurrentCulture;
            // Under de-DE, a culture-dependent format would write 12,5, so the assertion on "12.5"
            // below checks that the writer is culture-invariant.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { new GraphMLFile(path).Create(new List<GraphMLNode> { dog, animal }, edges, "tests"); }
            finally { CultureInfo.CurrentCulture = culture; }
            XmlDocument graph = new XmlDocument();
            graph.Load(path);
            File.Delete(path);
            XmlNamespaceManager ns = new XmlNamespaceManager(graph.NameTable);
            ns.AddNamespace("g", "http://graphml.graphdrawing.org/xmlns");
            ns.AddNamespace("y", "http://www.yworks.com/xml/graphml");

            XmlNodeList nodes = graph.SelectNodes("//g:node", ns);
            Assert.Equal(new[] { "n1", "n2" }, nodes.Cast<XmlElement>().Select(n => n.GetAttribute("id")));
            Assert.Equal("dog & co", nodes[0].SelectSingleNode(".//y:NodeLabel", ns).InnerText);
            Assert.Equal("ellipse", ((XmlElement)nodes[0].SelectSingleNode(".//y:Shape", ns)).GetAttribute("type"));
            // The test expects the fourth Geometry argument to appear as the x attribute.
            Assert.Equal("12.5", ((XmlElement)nodes[0].SelectSingleNode(".//y:Geometry", ns)).GetAttribute("x"));
            XmlElement edge = (XmlElement)graph.SelectSingleNode("//g:edge", ns);
            Assert.Equal(new[] { "e7", "n1", "n2", "<IsA>" }, new[] { edge.GetAttribute("id"), edge.GetAttribute("source"), edge.GetAttribute("target"), edge.InnerText });
            Assert.NotNull(graph.SelectSingleNode("/g:graphml/g:data[@key='d0']/y:Resources", ns));

            // Called without a path, this only checks that Create does not throw.
            new GraphMLFile().Create(new List<GraphMLNode> { dog }, edges, "tests");
        }
    }
}
