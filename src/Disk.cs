/// <summary>
/// A Monster whose stopMove override is empty, so stop requests do nothing for it.
/// </summary>
public class Disk : Monster
{
	protected override void stopMove()
	{
		
	}
}
