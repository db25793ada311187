public static class KGlobal
{
	public static int TrackBreaker;
	public static int UIEffectStat;
	// "0" while the egg is not bought.
	public static string BuyEggState = "0";
}
