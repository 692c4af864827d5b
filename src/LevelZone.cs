public static class LevelZone {

	/// <summary>
	/// The world's 1-based position: zones are numbered from 0 in world order, so zone 0 is world 1.
	/// </summary>
	public static int GetZoneIndex (int zone) {
		return zone + 1;
	}
}
