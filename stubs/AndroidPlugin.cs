// Stand-in for the game's Android plugin (the phone's store rating and ad banner services, not on
// these machines): it records and prints what the phone would be asked to do.
using System;
using System.Collections.Generic;

public static class AndroidPlugin
{
	public static readonly List<string> Requests = new List<string> ();
	public static bool AdBannerShown;

	public static void Rate (string packageName)
	{
		Record ("rate " + packageName);
	}

	public static void ShowHideAdBanner (bool show)
	{
		AdBannerShown = show;
		Record (show ? "show ad banner" : "hide ad banner");
	}

	static void Record (string request)
	{
		Requests.Add (request);
		Console.WriteLine ("[android] " + request);
	}
}
