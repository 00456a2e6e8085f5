/*
 * Gathers the endpoint strings the client builds its lookup, search and association requests from,
 * plus a documentation address and a client version string.
 */
namespace cn5apinet
{
    public class Common
    {
        /// <summary>
        /// CN5 API URL
        /// </summary>
        public static string API_URL = "http://conceptnet5.media.mit.edu/data/5.1/c/";
        public static string API_URLSEARCH = "http://conceptnet5.media.mit.edu/data/5.1/search?";
        public static string API_URLASSOCIATION = "http://conceptnet5.media.mit.edu/data/5.1/assoc";
        public static string RESTDOC_URL = "https://github.com/commonsense/conceptnet5/wiki/API";

        public static string CLIENT_VERSION = "1";

    }
}
