// Stand-in for the ad SDK (GBNHZinit, GBNHZshow): always loaded, and an ad shown is one printed line.
// No ad service is contacted.
public static class GBNHZinit
{
	public static void AddOnLoadListener(System.Action<bool> listener) => listener(true);
	public static void RemoveOnLoadListener(System.Action<bool> listener) { }
}

public class GBNHZshow
{
	public static readonly GBNHZshow Instance = new GBNHZshow();

	public void Show(string placement) => System.Console.WriteLine("[ad] " + placement);
}
