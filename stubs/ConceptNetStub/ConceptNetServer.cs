// A stand-in for the ConceptNet 5.1 REST service, which can't be had here. It answers, on
// 127.0.0.1 only, the addresses that the library sends under /data/5.1/ (c/, s/, search, assoc/),
// computing each answer from the assertions in edges.tsv.
using System.Globalization;
using System.Net;
using Newtonsoft.Json.Linq;

namespace ConceptNetStub
{
    public class ConceptNetServer
    {
        private const int DefaultLimit = 50;

        private class Edge
        {
            public string rel, start, end, source, surfaceText;
            public double weight;
        }

        private readonly List<Edge> _edges = new List<Edge>();
        private readonly HttpListener _listener = new HttpListener();

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8084;
            Start(port);
            Console.WriteLine("ConceptNet 5.1 stand-in on http://127.0.0.1:" + port + "/data/5.1/ (Ctrl+C stops it)");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Loads edges.tsv from beside the program and answers on http://127.0.0.1:port/ until Stop.
        /// </summary>
        public static ConceptNetServer Start(int port)
        {
            var server = new ConceptNetServer();
            foreach (string line in File.ReadLines(Path.Combine(AppContext.BaseDirectory, "edges.tsv")))
            {
                if (line.StartsWith("#") || line.Trim() == "") continue;
                string[] f = line.Split('\t');
                server._edges.Add(new Edge { rel = "/r/" + f[0], start = f[1], end = f[2], weight = double.Parse(f[3], CultureInfo.InvariantCulture), source = f[4], surfaceText = f[5] });
            }
            server._listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server._listener.Start();
            new Thread(server.Serve) { IsBackground = true }.Start();
            return server;
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }

                JObject answer = Answer(Uri.UnescapeDataString(context.Request.Url.AbsolutePath), context.Request.QueryString);
                context.Response.StatusCode = answer == null ? 404 : 200;
                if (answer != null)
                {
                    byte[] body = System.Text.Encoding.UTF8.GetBytes(answer.ToString());
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        }

        /// <summary>
        /// The JSON answer for a path under /data/5.1/, or null for a 404.
        /// </summary>
        private JObject Answer(string path, System.Collections.Specialized.NameValueCollection query)
        {
            const string prefix = "/data/5.1/";
            if (!path.StartsWith(prefix)) return null;
            string rest = path.Substring(prefix.Length);
            int limit = query["limit"] != null ? int.Parse(query["limit"]) : DefaultLimit;

            if (rest.StartsWith("c/") || rest.StartsWith("s/"))
            {
                string uri = "/" + rest.TrimEnd('/');
                var found = _edges.Where(e => rest.StartsWith("c/") ? Under(e.start, uri) || Under(e.end, uri) : Under(e.source, uri)).ToList();
                return found.Count == 0 ? null : EdgeAnswer(found, limit);
            }
            if (rest == "search")
            {
                string text = query["text"];
                var found = _edges.Where(e =>
                    (query["rel"] == null || e.rel == query["rel"])
                    && (query["start"] == null || Under(e.start, query["start"]))
                    && (query["end"] == null || Under(e.end, query["end"]))
                    && (text == null || Words(e.start).Contains(text) || Words(e.end).Contains(text))).ToList();
                return EdgeAnswer(found, limit);
            }
            if (rest.StartsWith("assoc/c/") || rest.StartsWith("assoc/list/"))
                return AssocAnswer(rest.Substring("assoc/".Length), query["filter"], limit);
            return null;
        }

        private static bool Under(string uri, string parent)
        {
            return uri == parent || uri.StartsWith(parent + "/");
        }

        /// <summary>
        /// /c/en/guard_dog/n gives "guard dog".
        /// </summary>
        private static string Text(string concept)
        {
            string[] parts = concept.Split('/');
            return parts.Length > 3 ? parts[3].Replace('_', ' ') : "";
        }

        private static string[] Words(string concept)
        {
            return Text(concept).Split(' ');
        }

        /// <summary>
        /// /c/en/dog/n gives /c/en/dog.
        /// </summary>
        private static string Root(string concept)
        {
            return string.Join("/", concept.Split('/').Take(4));
        }

        private static JObject EdgeAnswer(List<Edge> found, int limit)
        {
            var edges = new JArray();
            foreach (Edge e in found.OrderByDescending(e => e.weight).Take(limit))
            {
                edges.Add(new JObject
                {
                    ["uri"] = "/a/[" + e.rel + "/," + e.start + "/," + e.end + "/]",
                    ["rel"] = e.rel,
                    ["start"] = e.start,
                    ["end"] = e.end,
                    ["weight"] = e.weight,
                    ["score"] = e.weight,
                    ["sources"] = new JArray(e.source),
                    ["nodes"] = new JArray(e.rel, e.start, e.end),
                    ["text"] = new JArray(Text(e.start), Text(e.end)),
                    ["startLemmas"] = Text(e.start),
                    ["endLemmas"] = Text(e.end),
                    ["surfaceText"] = e.surfaceText
                });
            }
            return new JObject
            {
                ["numFound"] = found.Count,
                ["maxScore"] = found.Count == 0 ? 0 : found.Max(e => e.weight),
                ["edges"] = edges
            };
        }

        /// <summary>
        /// A concept's features are its edges, as the relation and the other end (marked by
        /// direction), each weighing the edge's weight.
        /// </summary>
        private Dictionary<string, double> Features(string concept)
        {
            var features = new Dictionary<string, double>();
            foreach (Edge e in _edges)
            {
                string key = Root(e.start) == concept ? e.rel + " " + Root(e.end) : Root(e.end) == concept ? Root(e.start) + " " + e.rel : null;
                if (key != null) features[key] = features.GetValueOrDefault(key) + e.weight;
            }
            return features;
        }

        /// <summary>
        /// c/{lang}/{text} or list/{lang}/{t1},{t2}@{w},...: every concept scored by cosine
        /// similarity to the weighted sum of the terms' features.
        /// </summary>
        private JObject AssocAnswer(string path, string filter, int limit)
        {
            string[] parts = path.Split('/');
            var terms = new JArray();
            var sum = new Dictionary<string, double>();
            IEnumerable<string> names = parts[0] == "c" ? new[] { string.Join("/", parts.Skip(2)) } : parts[2].Split(',');
            foreach (string name in names)
            {
                string[] term = name.Split('@');
                string uri = Root("/c/" + parts[1] + "/" + term[0]);
                double weight = term.Length > 1 ? double.Parse(term[1], CultureInfo.InvariantCulture) : 1;
                terms.Add(new JArray(uri, weight));
                foreach (var feature in Features(uri))
                    sum[feature.Key] = sum.GetValueOrDefault(feature.Key) + weight * feature.Value;
            }

            double sumNorm = Math.Sqrt(sum.Values.Sum(v => v * v));
            var scores = new List<KeyValuePair<string, double>>();
            foreach (string concept in _edges.SelectMany(e => new[] { Root(e.start), Root(e.end) }).Distinct())
            {
                if (filter != null && !Under(concept, filter)) continue;
                var features = Features(concept);
                double dot = features.Sum(f => f.Value * sum.GetValueOrDefault(f.Key));
                if (dot <= 0) continue;
                scores.Add(new KeyValuePair<string, double>(concept, dot / (Math.Sqrt(features.Values.Sum(v => v * v)) * sumNorm)));
            }

            var similar = new JArray();
            foreach (var score in scores.OrderByDescending(s => s.Value).Take(limit))
                similar.Add(new JArray(score.Key, score.Value));
            return new JObject { ["terms"] = terms, ["similar"] = similar };
        }
    }
}
