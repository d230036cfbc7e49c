// Stand-in for the ad services, which can't be had here: each call prints which ad would show.
using System;

public class AdsControllerScript {

	public static AdsControllerScript instance = new AdsControllerScript ();

	public void SwitcMainmenuAds () {
		Console.WriteLine ("Ad: main menu");
	}

	public void SwitcPauseAds () {
		Console.WriteLine ("Ad: pause");
	}

	public void SwitcGameOverAds () {
		Console.WriteLine ("Ad: game over");
	}
}

public class AdmobScript {

	public static void BannerTC () {
		Console.WriteLine ("Ad: banner");
	}
}
