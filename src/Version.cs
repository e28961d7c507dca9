/*
 * Parses and compares three-part version numbers such as "1.2.3", with implicit conversion to and
 * from string.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

/// <summary>
/// Structure that stores plugin versions.
/// </summary>
[Serializable()]
public struct Version
{
	public int major;
	public int minor;
	public int revision;

	public Version(string version)
	{
		revision = minor = major = 0;

		if(string.IsNullOrEmpty(version))
			return;

		// The revision and its dot are optional, so "1.2" parses as 1.2.0. Each match overwrites
		// the fields, so "1.2.3 to 4.5" ends as 4.5.0.
		const string VERSION_MATCH = @"(?<Major>[0-9]{1,6})\.(?<Minor>[0-9]{1,6})\.?(?<Revision>[0-9]{1,6})?";
		var versionRegex = new Regex(VERSION_MATCH);
		if (!versionRegex.IsMatch(version))
			return;
		var matches = versionRegex.Matches(version);
		foreach (Match match in matches)
		{
			major = match.Groups["Major"].Success ? int.Parse(match.Groups["Major"].Value) : 0;
			minor = match.Groups["Minor"].Success ? int.Parse(match.Groups["Minor"].Value) : 0;
			revision = match.Groups["Revision"].Success ? int.Parse(match.Groups["Revision"].Value) : 0;
		}
	}

	public override string ToString()
	{
		return string.Format("{0}.{1}.{2}", major, minor, revision);
	}

	public override bool Equals(object obj)
	{
		// Uses ValueType's field-by-field equality, which agrees with == for these three fields.
		return base.Equals (obj);
	}

	public override int GetHashCode()
	{
		return base.GetHashCode ();
	}

	public static implicit operator Version(string value)
	{
		return new Version(value);
	}
	
	public static implicit operator string(Version value)
	{
		return value.major + "." + value.minor + "." + value.revision;
	}

	public static bool operator==(Version a, Version b)
	{
		return a.major == b.major && a.minor == b.minor && a.revision == b.revision;
	}

	/// <summary>
	/// Compares major, then minor, then revision. For example, 1.9.0 &lt; 2.0.0 is true on the
	/// first test, and 2.1.5 &lt; 2.1.3 is false.
	/// </summary>
	public static bool operator <(Version a, Version b)
	{
		if(a.major < b.major)
			return true;
		if(a.major <= b.major && a.minor < b.minor)
			return true;
		if(a.major <= b.major && a.minor <= b.minor && a.revision < b.revision)
			return true;

		return false;
	}

	public static bool operator >(Version a, Version b)
	{
		return b < a;
	}

	public static bool operator !=(Version a, Version b)
	{
		return !(a == b);
	}
}
