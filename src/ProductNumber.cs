/// <summary>
/// Four product kinds. kFunctionEffect has the same names after a None, so Miaosha is 0 here and 1
/// there.
/// </summary>
public enum ProductNumber
{
	Miaosha,
	Chaozhi,
	Changwan,
	Xinshou,
}
