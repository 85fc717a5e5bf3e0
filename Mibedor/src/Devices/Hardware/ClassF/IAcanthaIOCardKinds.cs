namespace Mibedor.Devices
{
	/// <summary>
	/// A valve-driver card; its discrete outputs come through GetChannels.
	/// </summary>
	public interface IAcanthaIOCardValveDriver : IAcanthaIOCard, IDeviceObject
	{
	}


	/// <summary>
	/// A retrofit card; its discrete inputs and outputs, analog outputs and frequency outputs
	/// come through GetChannels.
	/// </summary>
	public interface IAcanthaIOCardRetrofit : IAcanthaIOCard, IDeviceObject
	{
	}
}
