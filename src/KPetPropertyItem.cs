/// <summary>
/// A pet's stats as KPetManager fills them into KPet.
/// </summary>
public class KPetPropertyItem
{
	public float comboScore;
	public float lessScore;
}
