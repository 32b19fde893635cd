// Stands in for the X# runtime: IIndexer, what an indexed access x[i] goes through when x is late bound (a USUAL
// holding an array, or an array itself). The index is 0-based, as the compiled code passes it.
namespace XSharp
{
    public interface IIndexer
    {
        __Usual this[int index] { get; set; }
    }
}
