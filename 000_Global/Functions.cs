// The part Global (missing from the first commit): the program's global variables and defines,
// typed by their use in the parts, with the initial values the code implies.
using XSharp;

namespace Global
{
    public static partial class Functions
    {
    }
}
