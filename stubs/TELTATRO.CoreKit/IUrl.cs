// Stand-in for the maker's TELTATRO.CoreKit: only what XmlDocumentWrapper needs of a URL.
using System.IO;

namespace TELTATRO.CoreKit
{
    public interface IUrl
    {
        Stream OpenRead();
        Stream OpenWrite();
    }
}
