// Stands in for Word automation (Microsoft.Office.Interop.Word), a host that is not rebuilt here.
namespace Microsoft.Office.Interop.Word
{
    public partial interface _Application
    {
    }
}
