// Stand-in for the game's analytics reporter (KMetrics): records each reported event by name and prints it.
using System.Collections.Generic;

public static class KMetrics
{
	public static List<string> reported = new List<string>();

	public static void MongthCoin() { Report("MongthCoin"); }

	public static void MongthStone() { Report("MongthStone"); }

	static void Report(string name)
	{
		reported.Add(name);
		System.Console.WriteLine("KMetrics: " + name);
	}
}
