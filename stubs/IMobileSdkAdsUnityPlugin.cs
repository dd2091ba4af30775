// Stand-in for the i-mobile ad plug-in, an ad service that is not rebuilt here: it shows no ad
// and reaches no network. It keeps whether each banner is visible, and prints a line where an ad
// would appear.
using System;
using System.Collections.Generic;

public class IMobileSdkAdsUnityPlugin {

	public enum AdType {
		ADTYPE_INLINE_BANNER
	}

	public enum AdAlignPosition {
		ADALIGN_POSITION_RIGHT
	}

	public enum AdValignPosition {
		ADVALIGN_POSITION_CENTER
	}

	// The spots registered, and whether each banner is visible, by its view id.
	public static List<string> registered = new List<string>();
	public static List<bool> bannerVisible = new List<bool>();

	public static void registerFullScreen(string publisherId, string mediaId, string spotId) {
		registered.Add(spotId);
	}

	public static void registerInline(string publisherId, string mediaId, string spotId) {
		registered.Add(spotId);
	}

	public static void start(string spotId) {
	}

	public static void show(string spotId) {
		Console.WriteLine("[広告] 全画面広告 " + spotId);
	}

	public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign) {
		bannerVisible.Add(false);
		setVisibility(bannerVisible.Count - 1, true);
		return bannerVisible.Count - 1;
	}

	public static void setVisibility(int adViewId, bool visible) {
		if (visible && !bannerVisible[adViewId]) {
			Console.WriteLine("[広告] バナー広告 " + adViewId);
		}
		bannerVisible[adViewId] = visible;
	}
}
