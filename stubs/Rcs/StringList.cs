// Stands in for the sign-in SDK (Rcs): the SDK's list and map of strings.
using System.Collections.Generic;

namespace Rcs
{
    public class StringList : List<string>
    {
    }

    public class StringDict : Dictionary<string, string>
    {
    }
}
