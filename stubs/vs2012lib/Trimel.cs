// Stands in for vs2012lib (the maker's .NET helper library, not to be had here): the Trimel/DaP objects.
namespace vs2012lib
{
    internal static class Marker { }
}
