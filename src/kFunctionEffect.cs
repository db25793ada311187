/// <summary>
/// None takes 0, so each named effect is one above the same name in ProductNumber.
/// </summary>
public enum kFunctionEffect
{
	None,
	Miaosha,
	Chaozhi,
	Changwan,
	Xinshou,
}
