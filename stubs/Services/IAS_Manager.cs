// A plain stand-in for the cross-promotion banner service: refreshing shows nothing.
public static class IAS_Manager {

	public static void RefreshBanners() {
	}

	public static void RefreshBanners(int platform, int bannerType, bool forceChange, System.Action onRefreshed = null) {
	}
}
