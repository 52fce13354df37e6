/// <summary>
/// Made by AppInstance and otherwise unused; nothing in the game reads an item inventory.
/// </summary>
public class ItemInven
{
	public ItemInven()
	{
	}
}
