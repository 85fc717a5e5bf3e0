namespace Mibedor.Virtual
{
	/// <summary>
	/// Base of the HybridX device container (HybridX.AnalysesAndProductStream.cs). The container's members are all its
	/// own; this base adds none.
	/// </summary>
	public abstract class VirtualDevice
	{
	}
}
