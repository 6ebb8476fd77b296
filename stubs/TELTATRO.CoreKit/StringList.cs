// Stand-in for the maker's TELTATRO.CoreKit: a list of language names.
using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    public class StringList : List<string>
    {
    }
}
