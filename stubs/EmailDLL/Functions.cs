// Stands in for EmailDLL (the maker's library for publishing and mailing, not to be had here).
namespace EmailDLL
{
    public static partial class Functions
    {
    }
}
