// Stands in for ISSAMO (the maker's .NET library, not to be had here): its SQL layer and table model.
namespace ISSAMO.SQL
{
    internal static class Marker { }
}

namespace ISSAMO.Model
{
    internal static class Marker { }
}
