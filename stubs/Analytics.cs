// Stand-in for the analytics (LANRIDORFlurry): an event is one printed line. No service is contacted.
public class LANRIDORFlurry
{
	public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();

	public void pSetEventStr(string name) => System.Console.WriteLine("[analytics] " + name);
}
