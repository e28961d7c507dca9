using System;
using System.Globalization;
using System.Net;
using System.Text;

public static class StringExtensions
{
	/// <summary>
	/// The MD5 digest of the UTF-8 text as 32 lowercase hex characters.
	/// </summary>
	public static string MD5(this string text)
	{
		return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
	}

	/// <summary>
	/// Turns HTML entities such as &amp;amp; and &amp;#39; back into their characters.
	/// </summary>
	public static string DecodeHtmlChars(string text)
	{
		return WebUtility.HtmlDecode(text);
	}

	/// <summary>
	/// Breaks the text between words into lines of at most width characters; a longer word gets a
	/// line of its own.
	/// </summary>
	public static string Wrap(this string text, int width)
	{
		StringBuilder wrapped = new StringBuilder();
		int lineLength = 0;
		foreach (string word in text.Split(' '))
		{
			if (lineLength > 0)
			{
				if (lineLength + 1 + word.Length > width)
				{
					wrapped.Append('\n');
					lineLength = 0;
				}
				else
				{
					wrapped.Append(' ');
					lineLength++;
				}
			}
			wrapped.Append(word);
			lineLength += word.Length;
		}
		return wrapped.ToString();
	}

	/// <summary>
	/// Equal within float rounding, as Unity's Mathf.Approximately.
	/// </summary>
	public static bool Approximately(this float a, float b)
	{
		return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
	}

	/// <summary>
	/// The number with a comma between each group of three digits, e.g. 12345 gives "12,345".
	/// </summary>
	public static string ThousandSeparate(this int value)
	{
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}
}
