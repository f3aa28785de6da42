/*
 * Downloads text pages from the product web site with one shared HttpClient, caches them in static
 * fields, and answers update and expiry questions by scanning that cached text.
 * RetrieveLatestBuildFields finds the current product's marker on the support page and reads the
 * ticks and date comments after it into the build fields. RetrievePublicWebPageData and
 * RetrieveIssuesPageData fill the other two caches. The query methods only read those caches, so
 * the matching Retrieve call must finish first. The global alias lets other code name this class
 * UpdateInfo.
 */
global using UpdateInfo = UpdateLogic;
using OptionDeclarations;
using System;
using System.Net.Http;
using System.Threading.Tasks;

public static partial class UpdateLogic
{
	/// <summary>
	/// Issues page text, null until RetrieveIssuesPageData completes; both IsExpiredBeta overloads
	/// search it.
	/// </summary>
	private static string _IssuesPageData;

	public const string TicksFormat = "<!-- ticks:";
	public const string VersionFormat = "<!-- version:";
	public const string DateFormat = "<!-- date:";

	public const int MinimumPageTextLength = 13647;
	public const int MinieumTextLength = 7;

	/// <summary>
	/// Public page text; the three Current* queries look in it for the first seven characters of
	/// the product name followed by '-'.
	/// </summary>
	private static string _PublicPageData;

	public const string SupportPageName = "support.html";

	/// <summary>
	/// Stays 0 when the ticks marker is absent or its text is not a whole number.
	/// </summary>
	private static long _BuildVersionFormatYear;

	private static bool _NoLinksExistForThisProduct;

	/// <summary>
	/// Stays empty until a date marker is read, which makes LatestBuildDate return
	/// NoBuildDateString.
	/// </summary>
	private static string _LatestBuildDate = "";




	private static DateTime _BuildDate = DateTime.MinValue;



	private static readonly HttpClient _HttpClient = new HttpClient();


	public static async Task RetrieveLatestBuildFields()
	{
		DebugLog.WriteLine("+ RetrieveLatestBuildFields");

		try
		{
			// Any exception here or while parsing is swallowed by the catch below. That leaves
			// fields already set in place and skips the closing debug line.
			string supportPageData = await _HttpClient.GetStringAsync(SupportPageUriString);
			
			if (supportPageData.Length > 0)
			{
				// The ticks and date searches start at this product's marker, so they find the
				// first such marker after it, which may sit in a later product's section.
				int productIndex = StringHelper.IndexOf(supportPageData, ProductFormat + AppCore.CurrentProductName);

				if (productIndex == -1)
				{
					// No links exist for this product.
					_NoLinksExistForThisProduct = true;
					// Returning here leaves the ticks and date fields unset and skips the closing
					// debug line.
					return;
				}

				int ticksIndex = StringHelper.IndexOf(supportPageData, TicksFormat, productIndex);

				if (ticksIndex > -1)
				{
					int ticksEnd = StringHelper.IndexOf(supportPageData, "-->", ticksIndex);

					if (ticksEnd > -1)
					{
						// For example, if the marker starts at 100, its 11 characters put the
						// value start at 111, and the text up to '-->' is trimmed before parsing.
						int ticksStart = ticksIndex + TicksFormat.Length;

						long ticks;
						if (long.TryParse(supportPageData.Substring(ticksStart, ticksEnd - ticksStart).Trim(), out ticks))
						{
							_BuildVersionFormatYear = ticks;
						}
					}
				}

				int index = StringHelper.IndexOf(supportPageData, DateFormat, productIndex);

				if (index > -1)
				{
					int valueEnd = StringHelper.IndexOf(supportPageData, "-->", index);

					if (valueEnd > -1)
					{
						int valueStart = index + DateFormat.Length;

						string buildDateString = supportPageData.Substring(valueStart, valueEnd - valueStart).Trim();

						// If parsing fails, DateTime.TryParse sets _BuildDate to
						// DateTime.MinValue, and the raw text is kept for display.
						if (DateTime.TryParse(buildDateString, out _BuildDate))
						{
							_LatestBuildDate = _BuildDate.ToLongDateString();
						}
						else
						{
							_LatestBuildDate = buildDateString; // use as-is
						}
					}
				}
			}

			DebugLog.WriteLine("- RetrieveLatestBuildFields");
		}
		catch
		{
			// No Internet; Proceed offline.
		}
	}

	public static bool NoLinksExistForThisProduct
	{
		get { return _NoLinksExistForThisProduct; }
	}

	public static async Task RetrievePublicWebPageData()
	{
			// There is no catch here, so a failed download faults the returned task and the cache
			// keeps its previous value.
			_PublicPageData = await _HttpClient.GetStringAsync(WebSiteUriString + "/" + WebPageNames.TestWebPageName()); 

	}

	public static async Task RetrieveIssuesPageData()
	{
		_IssuesPageData = await _HttpClient.GetStringAsync(WebSiteUriString + "/" + WebPageNames.DownloadIssuesPageName()); 

	}

	public static bool IsExpiredBeta(string currentProductName)
	{
		// Below the threshold this overload reports not expired; otherwise expired means the name
		// appears nowhere in the issues page.
		if (ConversionHelper.ToInteger(currentProductName) < MinimumPageTextLength)
			return false;

		return StringHelper.IndexOf(_IssuesPageData, currentProductName) == -1;


	}

	[System.Diagnostics.DebuggerHidden]
	public static bool IsExpiredBeta(string currentProductName, out int month)
	{
		if (ConversionHelper.ToInteger(currentProductName) < MinimumPageTextLength)
		{
			month = 12;
			return true;
		}

		bool foundMatch = false;

		int pos = -1;
		// Each search starts one past the previous hit. The product- and term- searches start at
		// the hit, so they can land in text belonging to a later entry.
		while ((pos = StringHelper.IndexOf(_IssuesPageData, currentProductName, pos + 1)) > -1)
		{
			foundMatch = true;

			int product = StringHelper.IndexOf(_IssuesPageData, "product-", pos);

			if (product > -1)
			{
				int productDigit = product + "product-".Length;

				int productSeparator = _IssuesPageData.IndexOf(';', productDigit);
				if (productSeparator == -1)
				{
					month = 12;
					return true;
				}

				// For example, with 'product-42;' after the hit, the text between the prefix and
				// ';' is '42', which is then tested with AppCore.IsNumber.
				string productString = _IssuesPageData.Substring(productDigit, productSeparator - productDigit).Trim();

				if (AppCore.IsNumber(productString))
				{
					int term = StringHelper.IndexOf(_IssuesPageData, "term-", pos);

					if (term == -1)
					{
						month = 12;
						return true;
					}

					int expirationMonthDigit = term + "term-".Length;

					int expirationMonthSeparator = _IssuesPageData.IndexOf(';', expirationMonthDigit);
					if (expirationMonthSeparator == -1)
					{
						month = 12;
						return true;
					}

					string monthEndString = _IssuesPageData.Substring(expirationMonthDigit, expirationMonthSeparator - expirationMonthDigit).Trim();

					// The month is whatever ConversionHelper.ToInteger makes of the text between
					// term- and the next ';'.
					month = ConversionHelper.ToInteger(monthEndString);

					return true;
				}
			}
		}


		// Reached only when no match led to a numeric product field.
		if (foundMatch)
		{
			month = -1;
			return false;
		}
		else
		{
			month = 12;
			return true;
		}
	}

	public static string WebSiteUriString
	{
		get { return "https://www.converter-tools.example"; }
	}

	public static string SupportPageUriString
	{
		get { return WebSiteUriString + "/support.html"; }
	}

	public static string EmailAddress
	{
		get { return "mailto:info@converter-tools.example"; }
	}

	public const string ProductFormat = "<!-- windows product:";

	public static string NoBuildDateString
	{
		get { return "<not available>"; }
	}

	public static string LatestBuildDate
	{
		get
		{ 
			if (_LatestBuildDate.Length > 0)
				return _LatestBuildDate; 

			return NoBuildDateString;
		}
	}

	/// <summary>
	/// DateTime.MinValue until a date is parsed.
	/// </summary>
	public static System.DateTime BuildDate
	{
		get { return _BuildDate; }
	}

	public static long BuildVersionFormatYear => _BuildVersionFormatYear;

	[System.Diagnostics.DebuggerHidden]
	public static long CurrentBuildVersionFormatYear(string currentProductName, out bool noDownloadLink, out bool isUnlistedProductNumber, out bool invalidDownloadLink)
	{
		noDownloadLink = false;
		isUnlistedProductNumber = false;
		invalidDownloadLink = false;

		if (_PublicPageData == null || _PublicPageData.Length == 0)
			noDownloadLink = true;
		else
		{
			// Substring(0, 7) requires the product name to have at least seven characters.
			int productIndex = StringHelper.IndexOf(_PublicPageData, currentProductName.Substring(0, 7) + "-");

			if (productIndex == -1)
				isUnlistedProductNumber = true;
			else
			{
				int startIndex = _PublicPageData.IndexOf('-', productIndex);
				if (startIndex > -1)
				{

					// Scan for line break.

					int index2 = StringHelper.IndexOf(_PublicPageData, "\r\n", startIndex);

					if (index2 == -1)
						index2 = _PublicPageData.IndexOf('\n', startIndex);

					if (index2 > -1)
					{
						// For example, the line 'ABCDEFG-1234-5-6*7' leaves '1234-5-6*7', and the
						// part before its next '-' converts to 1234.
						string s = _PublicPageData.Substring(startIndex + 1, index2 - (startIndex + 1)).Trim();

						if (StringHelper.StartsWith(s, "0-"))  // 'default' page installation on the web server with no content.
						{
							invalidDownloadLink = true;
							return 0;
						}

						int i = s.IndexOf('-');

						try
						{

							if (i > -1)
								return System.Convert.ToInt64(s.Substring(0, i));
							else
								return System.Convert.ToInt64(s);
						}
						catch
						{
							// Text that does not convert to a long yields 0 without setting any
							// flag.
							return 0L;
						}

					}
				}
			}
		}

		return 0L;
	}

	[System.Diagnostics.DebuggerHidden]
	public static void CurrentIssueMonthDay(string currentProductName, out int month, out int day)
	{
		month = 0;
		day = 0;

		if (_PublicPageData != null && _PublicPageData.Length > 0)
		{
			int productIndex = StringHelper.IndexOf(_PublicPageData, currentProductName.Substring(0, 7) + "-");

			if (productIndex > -1)
			{
				int startIndex = _PublicPageData.IndexOf('-', productIndex);
				if (startIndex > -1)
				{

					// Scan for line break.

					int lineEnd = StringHelper.IndexOf(_PublicPageData, "\r\n", startIndex);

					if (lineEnd == -1)
						lineEnd = _PublicPageData.IndexOf('\n', startIndex);

					if (lineEnd > -1)
					{
						// With the same example line, the month comes from between the first and
						// second '-' (5). The day comes from between the second '-' and '*' (6),
						// or runs to the end when there is no '*'.
						string s = _PublicPageData.Substring(startIndex + 1, lineEnd - startIndex).Trim();

						int monthSeparator = s.IndexOf('-');
						if (monthSeparator > -1)
						{
							int daySeparator = s.IndexOf('-', monthSeparator + 1);
							if (daySeparator > -1)
							{
								// int.TryParse writes 0 on failure, so an unreadable part reads
								// the same as no data.
								int.TryParse(s.Substring(monthSeparator + 1, daySeparator - monthSeparator - 1), out month);

								int issueMarker = s.IndexOf('*', daySeparator + 1);
								if (issueMarker > -1)
									int.TryParse(s.Substring(daySeparator + 1, issueMarker - daySeparator - 1), out day);
								else
									int.TryParse(s.Substring(daySeparator + 1), out day);
							}
						}
					}
				}
			}
		}
	}

	[System.Diagnostics.DebuggerHidden]
	public static bool CurrentVersionHasIssue(string currentProductName, string currentProductVersion)
	{
		// This needs a non-empty version and a name longer than seven characters. It then checks
		// whether '*' plus the version occurs in the product's line; a version of 7 also matches
		// '*71'.
		if (currentProductVersion.Length > 0)
		{
			if (currentProductName.Length > 7)
			{

				if (_PublicPageData != null && _PublicPageData.Length > 0)
				{
					int startIndex = StringHelper.IndexOf(_PublicPageData, currentProductName.Substring(0, 7) + "-");

					if (startIndex > -1)
					{

						// Scan for line break.

						int index2 = StringHelper.IndexOf(_PublicPageData, "\r\n", startIndex);

						if (index2 == -1)
							index2 = _PublicPageData.IndexOf('\n', startIndex);

						if (index2 > -1)
						{
							string s = _PublicPageData.Substring(startIndex, index2 + 1 - startIndex).Trim();

							if (s.Contains("*" + currentProductVersion))
								return true;
						}
					}
				}
			}
		}

		return false;

	}

	// UpdateInfo: what the update check found
	public static string WebsiteUrl => WebSiteUriString;

	/// <summary>
	/// Stays 0 until RetrieveLatestBuildFields reads a ticks marker.
	/// </summary>
	public static long LatestVersionTicks => BuildVersionFormatYear;
}
