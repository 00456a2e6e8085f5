/*
 * Holds a parsed search response with the same found count, top score and raw edges as a lookup,
 * and turns the edges into edgeSearch records. The conversion copies each array element back to
 * JSON text and deserializes it alone, so the order of the list matches the array. edgeSearch has
 * every edgeLookup property plus surfaceText, and pair holds a word string with a score.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace cn5apinet
{
    public class Search
    {
        private int _numFound;

        public int numFound
        {
            get { return _numFound; }
            set { _numFound = value; }
        }
        /// <summary>
        /// Stored as object; ToEdgeList needs a value that converts to a JSON array, such as the
        /// array parsed from the response.
        /// </summary>
        private object _edges;

        public object edges
        {
            get { return _edges; }
            set { _edges = value; }
        }

        private float _maxScore;

        public float maxScore
        {
            get { return _maxScore; }
            set { _maxScore = value; }
        }

        public List<edgeSearch> ToEdgeList()
        {
            List<edgeSearch> list = new List<edgeSearch>();

            JArray jarray = JArray.FromObject(this.edges);
            // Each element of the array yields one entry, so an empty array returns an empty list.
            foreach (var jtok in jarray.Children())
            {
                // Re-parsing the element's text maps its keys onto edgeSearch, so a JSON null
                // element adds a null entry and unknown keys are ignored.
                edgeSearch edgesearch = JsonConvert.DeserializeObject<edgeSearch>(jtok.ToString());
                list.Add(edgesearch);
            }

            return list;
        }

        /// <summary>
        /// Returns the whole response, with edges in their unconverted form, as indented JSON.
        /// </summary>
        public string PPrint()
        {
            if (this != null) return JsonConvert.SerializeObject(this, Formatting.Indented);
            else return "null";
        }
    }
    
    /// <summary>
    /// Pairs a word string with a float score; both are plain get-and-set properties.
    /// </summary>
    public class pair
    {
        private string _URIWord;

        public string URIWord
        {
            get { return _URIWord; }
            set { _URIWord = value; }
        }

        private float _score;

        public float score
        {
            get { return _score; }
            set { _score = value; }
        }
    }

    /// <summary>
    /// Same fields as edgeLookup with the same JSON mapping, plus surfaceText; features, sources,
    /// text and nodes take JSON arrays.
    /// </summary>
    public class edgeSearch
    {
        private string _endLemmas;

        public string endLemmas
        {
            get { return _endLemmas; }
            set { _endLemmas = value; }
        }

        private string _rel;

        public string rel
        {
            get { return _rel; }
            set { _rel = value; }
        }

        private string _end;

        public string end
        {
            get { return _end; }
            set { _end = value; }
        }

        private List<string> _features;

        public List<string> features
        {
            get { return _features; }
            set { _features = value; }
        }

        private string _license;

        public string license
        {
            get { return _license; }
            set { _license = value; }
        }

        private List<string> _sources;

        public List<string> sources
        {
            get { return _sources; }
            set { _sources = value; }
        }

        private string _startLemmas;

        public string startLemmas
        {
            get { return _startLemmas; }
            set { _startLemmas = value; }
        }

        private List<string> _text;

        public List<string> text
        {
            get { return _text; }
            set { _text = value; }
        }

        private string _uri;

        public string uri
        {
            get { return _uri; }
            set { _uri = value; }
        }

        private float _weight;

        public float weight
        {
            get { return _weight; }
            set { _weight = value; }
        }

        private string _dataset;

        public string dataset
        {
            get { return _dataset; }
            set { _dataset = value; }
        }

        private string _start;

        public string start
        {
            get { return _start; }
            set { _start = value; }
        }

        private float _score;

        public float score
        {
            get { return _score; }
            set { _score = value; }
        }

        private string _context;

        public string context
        {
            get { return _context; }
            set { _context = value; }
        }

        private string _timestamp;

        public string timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        private List<string> _nodes;

        public List<string> nodes
        {
            get { return _nodes; }
            set { _nodes = value; }
        }

        private string _id;

        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Only edgeSearch has this property, so a surfaceText key is kept on search results and
        /// dropped when the same JSON is read as edgeLookup.
        /// </summary>
        private string _surfaceText;

        public string surfaceText
        {
            get { return _surfaceText; }
            set { _surfaceText = value; }
        }

    }

}
