/// <summary>
/// Each surge adds currentAddCount souls, then grows that amount by increaseCount and shows the new
/// value in the description.
/// </summary>
public class Cage : Building
{
	public int increaseCount;

	public int currentAddCount;

	protected override void BuildingSpecialSacrifice()
	{
	}

	protected override void BuildingSpecialSurge()
	{
		AddSoul(currentAddCount, true);
		// Growth happens after adding, so starting at 2 with increaseCount 3, successive surges
		// add 2, 5, 8.
		currentAddCount += increaseCount;
		UpdateDescText();
	}

	public void UpdateDescText()
	{
		specialDescText = LanguageDynamic.CombineText("BuildingSpecialDesc_51", currentAddCount);
	}
}
