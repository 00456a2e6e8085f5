/*
 * Runs a lookup, an IsA search and an association query for one word against a ConceptNet-style
 * service, and prints each result. It then writes the lookup's edges to a GraphML file, with one
 * node per distinct concept and one edge per assertion.
 */
using System;
using System.Collections.Generic;
using cn5apinet;
using cn5apinet.GraphML;

namespace Example
{
    /// <summary>
    /// dotnet run --project example -- [base address] [word] [graphml path]: points the library at
    /// the service (the stand-in of stubs/ConceptNetStub by default) and runs its jobs for the word.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // The other addresses are made by appending c/, search? and assoc to this base, so a
            // base given on the command line needs its trailing slash.
            string url = args.Length > 0 ? args[0] : "http://127.0.0.1:8084/data/5.1/";
            string word = args.Length > 1 ? args[1] : "dog";
            string path = args.Length > 2 ? args[2] : word + ".graphml";

            ConceptNetAPI api = new ConceptNetAPI(url + "c/");
            // The search and association addresses are static settings in Common rather than
            // constructor arguments, so they have to be set before the Search and Associations
            // calls below.
            Common.API_URLSEARCH = url + "search?";
            Common.API_URLASSOCIATION = url + "assoc";

            Console.WriteLine("Lookup " + word + ":");
            List<edgeLookup> edges = api.Lookup(LANG.en, word).ToEdgeList();
            foreach (edgeLookup e in edges)
                Console.WriteLine("  " + e.start + " " + e.rel + " " + e.end + " " + e.weight);

            Console.WriteLine("IsA edges from " + word + ":");
            foreach (edgeSearch e in api.Search(LANG.en, "IsA", word, "", "", 10).ToEdgeList())
                Console.WriteLine("  " + e.surfaceText);

            Console.WriteLine("Associations of " + word + ":");
            foreach (pair p in api.Associations(LANG.en, word, "", 10, false, 0).ToEdgeList())
                Console.WriteLine("  " + p.URIWord + " " + p.score);

            List<GraphMLNode> nodes = new List<GraphMLNode>();
            List<GraphMLEdge> links = new List<GraphMLEdge>();
            // Maps each concept URI to its node ID, so a concept that appears at either end of
            // several edges gets only one node.
            Dictionary<string, string> ids = new Dictionary<string, string>();
            foreach (edgeLookup e in edges)
            {
                foreach (string concept in new[] { e.start, e.end })
                {
                    if (ids.ContainsKey(concept)) continue;
                    // The node's index is both its number and its third Geometry value, so the
                    // first three nodes get 0, 50 and 100.
                    GraphMLNode node = new GraphMLNode(nodes.Count, new Geometry(30, 120, 50 * nodes.Count, 0));
                    node.Text = concept;
                    ids[concept] = node.NodeID;
                    nodes.Add(node);
                }
                // Each edge is numbered by its position in links, and both ids lookups succeed
                // because the loop above has just added any missing end.
                links.Add(new GraphMLEdge(links.Count, ids[e.start], ids[e.end], e.rel));
            }
            new GraphMLFile(path).Create(nodes, links, "cn5apinet example");
            Console.WriteLine("GraphML written to " + path);
        }
    }
}
