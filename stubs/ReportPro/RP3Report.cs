// Stands in for ReportPro 3's runtime (rp3runtimelibrary), a report engine that is not rebuilt here.
namespace rp3runtimelibrary
{
    public partial class RP3Report
    {
    }
}
