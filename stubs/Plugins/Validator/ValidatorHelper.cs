// Stands in for Sky.Components.ValidatorHelper: checks the characters of a nickname.
using System.Text.RegularExpressions;

namespace Sky.Components
{
	public static class ValidatorHelper
	{
		// True when every character is a digit, a Latin letter or a Chinese character (CJK unified ideograph).
		public static bool IsNumericOrLetterOrChinese(string s)
		{
			return Regex.IsMatch(s, "^[0-9A-Za-z\u4e00-\u9fff]*$");
		}
	}
}
