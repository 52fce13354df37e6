/// <summary>
/// Made and ticked by AppInstance; the game links no vehicles, so there is nothing to update.
/// </summary>
public class VehicleLinkManager
{
	public VehicleLinkManager()
	{
	}

	public void			Update()
	{
	}
}
