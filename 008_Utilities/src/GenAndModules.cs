/// <summary>
/// Start-up hook whose RunInitProcs only calls a no-operation utility.
/// </summary>
internal static class Module1
{
	public static void RunInitProcs() => Utilities.Functions.NoOperation();
}
