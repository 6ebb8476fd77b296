// Stand-in for the maker's TELTATRO.XmlKit: loads and saves an XmlDocument through an IUrl.
using System.IO;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
    public static class XmlDocumentWrapper
    {
        public static void Load(XmlDocument document, IUrl url)
        {
            using (Stream s = url.OpenRead())
            {
                document.Load(s);
            }
        }
        public static void Save(XmlDocument document, IUrl url)
        {
            using (Stream s = url.OpenWrite())
            {
                document.Save(s);
            }
        }
    }
}
