using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace cn5apinet
{
    /// <summary>
    /// Root Object taken from json results of assoc API.
    /// 
    /// For debugging, the complete API:
    /// http://conceptnet5.media.mit.edu/data/5.1/assoc/list/en/dog,cat?filter=/c/en&limit=10,/c/en,/c/en/441,/c/en/443?limit=10,/c/en,/c/en/450,/c/en/446?limit=10,/c/en,/c/en/443,/c/en/446?limit=10,/c/en,/c/en/453,/c/en/458?limit=10,/c/en,/c/en/441,/c/en/443
    /// </summary>
    public class Association
    {
        /// <summary>
        /// Flattens the "similar" array into word and score pairs. Returns an empty list when
        /// "similar" is null.
        /// </summary>
        public List<pair> ToEdgeList()
        {
            // template of 
            // csvList: [ 
            // [ "dog, cat,10,/c/en,/c/en/758,/c/en/748", "440.0" ],
            // [ "dog, cat,10,/c/en,/c/en/137,/c/en/128", "435.0" ],
            // [ "dog, cat,10,/c/en,/c/en/758,/c/en/137", "432.0" ],
            // [ "dog, cat,10,/c/en,/c/en/137,/c/en/747", "432.0" ],
            // [ "dog, cat,10,/c/en,/c/en/758,/c/en/128", "431.0" ]]}          

            List<pair> results = new List<pair>();
            if (similar != null)
            {
                // BEST KEYVALUE
                JArray jarray = JArray.FromObject(similar);   // [["dog, cat,10,/c/en,/c/en/758,/c/en/748","440.0"],["dog...
                JEnumerable<JToken> children = jarray.Children();
                foreach (var item in children)
                {
                    // val = children
                    // All brackets, quotes and line breaks are stripped, so the entries inside
                    // each item can only be told apart by their commas.
                    string csvPair = Convert.ToString(item).Replace("[", "").Replace("\r\n", "").Replace("\"", "").Replace("]", "");
                    // Because the word text may itself contain commas, the split can give more
                    // than two parts. The last part is the score and the parts before it, joined
                    // again, are the word.
                    string[] parts = csvPair.Split(',');
                    pair p = new pair();
                    p.URIWord = string.Join(",", parts, 0, parts.Length - 1).Trim();
                    if (parts.Length == 2)
                    {
                        // The score is parsed with the invariant culture, as the service writes
                        // "440.0" whatever the locale.
                        p.score = float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        p.score = float.Parse(parts[parts.Length - 1].Trim(), CultureInfo.InvariantCulture);
                    }
                    results.Add(p);

                }// end foreach
            }  // end if null

            return results;
        }   // end ret

        public object terms { get; set; }

        public object similar { get; set; }

        public string PPrint()
        {
            // Inside an instance method "this" is never null, so the "null" branch is never taken.
            if (this != null)
                return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
            else
                return "null";
        }

    }
}
