using System;
using System.Text.RegularExpressions;
using Dorbevo;

internal partial class Globals
{
    protected static Regex _regex { get; private set; } = null;

    /// <summary>
    /// Sets global userOptions.
    /// </summary>
    protected static void SetGlobal(string regExPattern, bool caseSensitive, bool wholeWord, bool useRegEx)
    {
        _searchText = regExPattern;
        _caseSensitive = caseSensitive;
        _wholeWord = wholeWord;
        _useRegEx = useRegEx;

        // The Regex is rebuilt only in regex mode; the other modes never read _regex.
        if (useRegEx)
            _regex = new Regex(_searchText, _caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// The text to search for.
    /// </summary>
    protected static string _searchText { get; private set; } = "";

    /// <summary>
    /// If false, searches ignoring case; if true, by case matching.
    /// </summary>
    protected static bool _caseSensitive { get; private set; }

    /// <summary>
    /// If true finds only complete word matches; if false matches letter patterns.
    /// </summary>
    protected static bool _wholeWord { get; private set; }

    /// <summary>
    /// User can define search text as a 'regular expression'.
    /// </summary>
    protected static bool _useRegEx { get; private set; }

    /// <summary>
    /// Tests if global user input exists to search within the source code.
    /// </summary>
    public static bool lookForText => _searchText.Length > 0;

    /// <summary>
    /// Looks for regex pattern match within the source text.
    /// </summary>
    protected static int IndexOf(string source, int startIndex, out Match matches, out bool regexFails)
    {
        // In the non-regex modes matches stays null, so callers should read it only in regex mode.
        matches = null;
        regexFails = false;

        // Regex mode takes precedence and ignores _wholeWord; case sensitivity is already built
        // into _regex's options.
        if (_useRegEx)
        {
            try
            {
                // The returned Index counts from the start of source, not from startIndex.
                matches = _regex.Match(source, startIndex);
                if (matches.Success)
                    return matches.Index;
                return -1;
            }
            catch
            {
                // Any exception from matching is reported through regexFails, so callers can tell
                // a failure apart from a plain -1 no-match.
                regexFails = true;
                return -1;
            }
        }
        else if (_caseSensitive && _wholeWord)
        {
            return source.IndexOfWholeWord(_searchText, startIndex, false, true);
        }
        else if (_caseSensitive)
        {
            return source.IndexOf(_searchText, startIndex);
        }
        else if (_wholeWord)
        {
            return source.IndexOfWholeWord(_searchText, startIndex, false, false);
        }
        else
        {
            return source.IndexOfCaseInsensitive(_searchText, startIndex);
        }
    }
}
