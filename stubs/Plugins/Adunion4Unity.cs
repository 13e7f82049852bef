// Stand-in for the Adunion4Unity ad service: shows no ad.
public class Adunion4Unity
{
	static readonly Adunion4Unity instance = new Adunion4Unity();

	public static Adunion4Unity Instance { get { return instance; } }

	public void showInterstitialAd(string placement) { }
}
