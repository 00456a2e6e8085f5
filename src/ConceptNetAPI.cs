using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;


namespace cn5apinet
{
    #region Results

    public class ConceptNetAPI
    {
        public string url_base { get; set; }
        public ConceptNetAPI() { url_base = Common.API_URL; }
        public ConceptNetAPI(string api_baseurl) { url_base = api_baseurl; }
        #region utilities
        /// <summary>
        /// convert xmldoc to JSON. (Useful for building the rdf frame result into json)
        /// </summary>
        /// <param name="xmldoc"></param>
        /// <returns></returns>
        public static string ConvertToJSON(XmlDocument xmldoc)
        {
            try { return Newtonsoft.Json.JsonConvert.SerializeXmlNode(xmldoc); }
            catch (Exception) { throw; }

        }
        #endregion
        public void test()
        {
        }  // test()

        /// <summary>
        /// lookup(LANG.en, "dog");Lookup rlt = (Lookup)lookup(LANG.en, "dog");
        /// </summary>
        /// <param name="language"></param>
        /// <param name="concept_name"></param>
        /// <returns>Lookup result</returns>
        public Lookup Lookup(LANG language, string concept_name)
        {
            Lookup results = new Lookup();

            string concepturl = "";
            // Contributor paths are resolved against the source path by swapping "/c/" for "/s/"
            // in the base URL, and the language argument is ignored for them.
            if (concept_name.Contains("/contributor/"))
            {
                // A leading slash is dropped so that it does not double the slash that ends the
                // base URL.
                if (concept_name.StartsWith("/")) concept_name = concept_name.Remove(0, 1);
                concepturl = url_base.Replace("/c/", "/s/") + concept_name;
            }
            else concepturl = url_base + language + "/" + concept_name;

            try
            {
                HttpWebRequest request = WebRequest.Create(concepturl) as HttpWebRequest;
                request.UserAgent = "cnapinet sample";
                request.KeepAlive = false;
                // The timeout is in milliseconds, so 15000 means 15 seconds.
                request.Timeout = 15000;

                using HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                if (request.HaveResponse == true && response != null)
                {
                    using StreamReader reader = new StreamReader(response.GetResponseStream());

                    // The body is wrapped as the value of a "json" key so that JObject.Parse
                    // accepts it whether the service returns an object or an array; it is
                    // unwrapped again on the next lines.
                    var result = "{json: ";

                    result += reader.ReadToEnd();
                    result += "}";
                    var obj = JObject.Parse(result);
                    JToken json = obj["json"];

                    // deserialize that mess!
                    results = JsonConvert.DeserializeObject<Lookup>(json.ToString());
                }
            }
            catch (Exception ex)
            {
                // Every failure, whether network, timeout or parse, is written to the console and
                // swallowed, so the caller gets an empty Lookup instead of an exception.
                System.Console.WriteLine("cnapinet Lookup_json: [" + ex.Message + "] Check for valid relationship key variable. URL=" + concepturl);
                // Only a 404 is marked, by setting numFound to -1. The check compares the exact
                // English message text, so a localized framework message would not match.
                if (ex.Message == "The remote server returned an error: (404) Not Found.")
                    results.numFound = -1;
            }

            // If no response is read, this is the default Lookup created at the start of the
            // method.
            return results;
        } // Lookup()


        /// <summary>
        /// search examples:
        /// var testrel = Search(LANG.en, "IsA","", "", "nail",1);  // text
        /// var testrel = Search(LANG.en, "","", "", "dog",1);       // lightweight text
        /// var testrel2 = Search(LANG.en, "IsA", "/c/" + LANG.en + "/cat", "", "", 1); // start
        /// var testrel3 = Search(LANG.en, "IsA", "", "/c/" + LANG.en + "/dog", "", 1000); // end
        /// 
        /// debug concept URIs if needed:
        /// var testrel4 = Search(LANG.en, "IsA", "/c/" + LANG.en + "/nail", "/c/" + LANG.en + "/food","",10);  // BOTH
        /// 
        /// </summary>
        /// <param name="language"></param>
        /// <param name="rel"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="text"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public Search Search(LANG language, string rel, string start, string end, string text, int limit)
        {
            Search results = new Search();
            String Output = "";

            var optlist = new System.Collections.Specialized.StringCollection();

            if (rel != "") optlist.Add("rel=/r/" + rel);
            // The start and end values get "/c/{language}/" put in front of them. For example,
            // start "cat" with LANG.en becomes "start=/c/en/cat".
            if (start != "") optlist.Add("start=/c/" + language + "/" + start);
            if (end != "") optlist.Add("end=/c/" + language + "/" + end);
            optlist.Add("limit=" + Convert.ToString(limit));
            // A text query replaces every other option, including limit, so rel, start, end and
            // limit are dropped whenever text is not empty.
            if (text != "")
            {
                optlist.Clear();
                optlist.Add("text=" + text);
            }

            // build output
            string fulloutput = "";
            // The options are joined with '&'. For example, rel "IsA" with limit 10 gives
            // "rel=/r/IsA&limit=10".
            int j = 0;

            foreach (string strline in optlist)
            {
                if (j == 0) fulloutput += strline;
                else fulloutput = fulloutput + "&" + strline;
                j++;
            }

            Output = Common.API_URLSEARCH + fulloutput;

            try
            {
                HttpWebRequest request = WebRequest.Create(Output) as HttpWebRequest;
                request.UserAgent = "cnapinet sample";
                request.KeepAlive = false;
                request.Timeout = 15000;

                using HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                if (request.HaveResponse == true && response != null)
                {
                    using StreamReader reader = new StreamReader(response.GetResponseStream());

                    var result = "{json: ";
                    result += reader.ReadToEnd();
                    result += "}";
                    var obj = JObject.Parse(result);

                    JToken json = obj["json"];
                    results = JsonConvert.DeserializeObject<Search>(json.ToString());
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("cnapinet Search_json: [" + ex.Message + "] Check for valid relationship key variable. URL=" + Output);
                // This is the same 404 marker as in Lookup. Any other failure leaves an empty
                // Search.
                if (ex.Message == "The remote server returned an error: (404) Not Found.")
                    results.numFound = -1;
            }
            return results;
        } // end Search()

        /// <summary>
        /// Queries the association service for a word or a comma separated list of words.
        /// </summary>
        /// <param name="language"></param>
        /// <param name="word"></param>
        /// <param name="filter"></param>
        /// <param name="limit"></param>
        /// <param name="multipleterms">Do you want to compare different terms?</param>
        /// <returns></returns>
        public Association Associations(LANG language, string word, string filter, int limit, bool multipleterms, int weight)
        {
            Association results = new Association();
            String Output = "";

            // input building
            var optlist = new System.Collections.Specialized.StringCollection();
            if (word != "")
            {
                // A comma in the word switches the path to the list form. For example, "dog,cat"
                // becomes "/list/en/dog,cat".
                if (!word.Contains(","))
                    optlist.Add("/c/" + language + "/" + word);
                else
                    optlist.Add("/list/" + language + "/" + word);
            }
            if (filter != "")
            {
                // The filter "en" is held back here and added after limit as a language-wide
                // filter. Any other filter is treated as a concept under the language.
                if (filter != "en")
                    optlist.Add("filter=/c/" + language + "/" + filter);

            }

            // set composite vector weighting (increases effect of later terms)
            if (weight != 0 && multipleterms == true)
                optlist.Add("@" + Convert.ToString(weight));

            // apply limits
            if (limit != 0 && limit != -1)
                optlist.Add("limit=" + Convert.ToString(limit));

            // if no context given and wildly generalized result, filter to english context only
            if (filter != "")
            {
                if (filter == "en")
                    optlist.Add("filter=/c/" + language);
            }

            // build output
            string fulloutput = "";
            int j = 0;

            foreach (string strline in optlist)
            {
                // The first entry is always the path. Each later option is joined with '&' once
                // the address has a '?', and starts the query with '?' before that.
                if (j == 0) fulloutput += strline;  // starting
                else // add context
                {
                    // limit matches wildly, filter is for other concepts
                    if (fulloutput.Contains("?") && !strline.StartsWith("@"))
                    {
                        fulloutput = fulloutput + "&" + strline;
                    }
                    else  // must be prepended with a '?' to be an additional variable
                    {
                        if (!strline.StartsWith("@"))  // if its a vector composition it must be attached without.
                            fulloutput = fulloutput + "?" + strline;
                        else
                        {
                            // This check cannot be reached with "@0", because a zero weight is
                            // never added to the list.
                            // The weight goes on the path, so it is put before the '?' when an
                            // option is already there.
                            if (strline != "@0")  // strip it
                                fulloutput = fulloutput.Contains("?") ? fulloutput.Insert(fulloutput.IndexOf('?'), strline) : fulloutput + strline;
                        }

                    }
                }
                j++;
            }

            Output = Common.API_URLASSOCIATION + fulloutput;

            try
            {
                HttpWebRequest request = WebRequest.Create(Output) as HttpWebRequest;
                request.UserAgent = "cnapinet sample";
                request.KeepAlive = false;
                request.Timeout = 15000;

                using HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                if (request.HaveResponse == true && response != null)
                {
                    using StreamReader reader = new StreamReader(response.GetResponseStream());

                    var result = "{json: ";
                    result += reader.ReadToEnd();
                    result += "}";
                    var obj = JObject.Parse(result);

                    JToken json = obj["json"];
                    results = JsonConvert.DeserializeObject<Association>(json.ToString());

                }
            }
            catch (Exception ex)
            {
                // Failures are logged under the Search_json label and swallowed. Unlike the other
                // methods, no 404 marker is set here.
                System.Console.WriteLine("cnapinet Search_json: [" + ex.Message + "] Check for valid relationship key variable. URL=" + Output);
            }
            return results;
        } // end Associations()
    }
    #endregion results
} // end namespace
