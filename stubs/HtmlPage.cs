// Stand-in for the Silverlight runtime: the HTML page that hosts the plug-in.
using System.Collections.Generic;
using System.Web;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        private static HtmlDocument _document;

        public static HtmlDocument Document
        {
            get
            {
                if (_document == null) throw new InvalidOperationException("The page gives no HTML access");
                return _document;
            }
        }

        /// <summary>
        /// Silverlight has no such method; there the hosting browser supplies the document.
        /// </summary>
        public static void Load(Uri documentUri)
        {
            _document = new HtmlDocument(documentUri);
        }
    }

    public class HtmlDocument
    {
        internal HtmlDocument(Uri documentUri)
        {
            DocumentUri = documentUri;
            QueryString = new Dictionary<string, string>();
            foreach (var pair in documentUri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var nameAndValue = pair.Split('=', 2);
                QueryString[HttpUtility.UrlDecode(nameAndValue[0])] = nameAndValue.Length > 1 ? HttpUtility.UrlDecode(nameAndValue[1]) : string.Empty;
            }
        }

        public Uri DocumentUri { get; }

        public IDictionary<string, string> QueryString { get; }
    }
}
