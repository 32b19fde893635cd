/*
 * Subclasses ShellOkno, passing all constructor arguments straight to the base constructor.
 */
using XSharp;

public class ShellOkno_external_class : ShellOkno
{
		/// <summary>
		/// Names the Clipper-style parameters oParent and uExtra carried in args.
		/// </summary>
		[XSharp.Internal.ClipperCallingConventionAttribute(new string[]{"oParent","uExtra"})]
		public ShellOkno_external_class(params __Usual[] args) : base(args)
		{
		}
}
