// Functions of part 009 (Y41_VEREJNE) its code calls: the new row of the public-space table (Rôzne_Nová_veta).
using XSharp;

namespace Y41_VEREJNE
{
    public static partial class Functions
    {
        // a new VEREJ<rok> row for the taxpayer the shell found (ZistiIdentUdaje), row number nPocetViet; its tmst or ""
        [XSharp.Internal.ClipperCallingConvention(new string[] { "nPocetViet" })]
        public static __Usual InsVerej(params __Usual[] x) => Z09_TaldaNor.Functions.InsPoplatok(x);
    }
}
