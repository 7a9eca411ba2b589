/*
 * Text formatting for scores and race times.
 */
using UnityEngine;

public static class Utils {

	//12345 -> "12 345"
	public static string FormatSpaceNumber(int n) {
		string digits = Mathf.Abs(n).ToString();
		string res = "";
		for (int i = 0; i < digits.Length; i++) {
			// A space goes before each group of three digits counted from the right: 1234567 gives
			// 1 234 567.
			if (i > 0 && (digits.Length - i) % 3 == 0) {
				res += " ";
			}
			res += digits[i];
		}
		return n < 0 ? "-" + res : res;
	}

	//65.432 -> "01:05.<size=35>43</size>"
	public static string FormatSeconds(float seconds, int size) {
		// A negative time shows as zero, and minutes are not capped at 59.
		int hundredths = Mathf.FloorToInt(Mathf.Max(seconds, 0f) * 100f);
		return string.Format("{0:D2}:{1:D2}.<size={2}>{3:D2}</size>", hundredths / 6000, hundredths / 100 % 60, size, hundredths % 100);
	}
}
