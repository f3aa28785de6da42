/*
 * Helpers for scanning and editing source text as plain strings. They find characters and words
 * while skipping any that fall inside double-quoted string literals or single-quoted char
 * literals, split text at a delimiter outside brackets, replace whole words, and adjust
 * indentation. Literal detection counts unescaped double quotes from the start of the text
 * (IsInString) and matches fixed quote and backslash shapes around an index (IsInCharLiteral). The
 * search, replace and count methods run an ordinal search first and then call those checks, plus
 * IsWholeWord, which relies on the WordBoundaries set. ProtectStrings fills a key list that is
 * meant to be handed back to RestoreStrings, and SharedText is one static value seen by every
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

public static partial class StringHelper
{
    public const string Bullet = "•";
    public const string WhiteBullet = "◦";
    public const char CarriageReturn = '\r';
    public const char LineFeed = '\n';
    /// <summary>
    /// CollapseSpaces only shrinks runs of spaces that sit before the first occurrence of this
    /// two-character sequence, so a lone '\n' does not stop it.
    /// </summary>
    public const string NewLine = "\r\n";
    public const string Tab = "\t";
    public const string Quote = "\"";
    public const string TwoQuotes = "\"\"";
    public const string ThreeQuotes = "\"\"\"";
    /// <summary>
    /// Characters that may sit at the edge of a word. A match counts as a whole word when each side
    /// either meets a character from this set, reaches the end of the text, or the word's own edge
    /// character is in the set. Letters, digits and underscore are not in the set, so "foo_bar"
    /// never contains the whole word "foo".
    /// </summary>
    static readonly HashSet<char> WordBoundaries = new HashSet<char>()
    {
        '\n',
        '\r',
        '\t',
        ' ',
        '{',
        '}',
        '[',
        ']',
        '(',
        ')',
        '.',
        '=',
        ',',
        '/',
        '<',
        '>',
        '+',
        '*',
        '-',
        ';',
        ':',
        '"',
        '~',
        '^',
        '|',
        '?',
        '\'',
        '!',
        '&',
        '%'
    };

    /// <summary>
    /// Only the lowercase spellings, compared with the default ordinal comparer, so "True" and
    /// "FALSE" are not boolean literals here.
    /// </summary>
    static readonly HashSet<string> BooleanLiterals = new HashSet<string>()
    {
        "true",
        "false"
    };

    /// <summary>
    /// Backing field for SharedText; it stays null until the first assignment, and the getter maps
    /// null to "".
    /// </summary>
    static string _sharedText;

    /// <summary>
    /// Set to true by every assignment to SharedText, including an assignment of null, so it
    /// separates "never set" from "set to an empty value".
    /// </summary>
    static bool _sharedTextAssigned;

    /// <summary>
    /// Returns the run of spaces and tabs at the start of text; any other character, including '\r'
    /// or '\n', ends the run. Example: "\t  x" gives "\t  ".
    /// </summary>
    [DebuggerStepThrough()]
    public static string GetLeadingWhitespace( string text )
    {
        for ( int _loopTo1 = text . Length , i = 0 ; i < _loopTo1 ; i ++ )
        {
            if ( text [ i ] != ' ' && text [ i ] != '\t' )
                return text . Substring ( 0 , i ) ;
        }
    
        // Reached only when every character is a space or tab, or text is empty, and in both cases
        // the result is "" rather than the text itself.
        return "" ;
    }

    /// <summary>
    /// One static value for the whole process, with no locking; the getter never returns null.
    /// </summary>
    public static string SharedText
    {
        get
        {
            if ( _sharedText == null )
                return "" ;
            return _sharedText ;
        }
    
        set
        {
            _sharedText = value ;
            _sharedTextAssigned = true ;
        }
    }

    /// <summary>
    /// Splits on "\r\n", a lone '\r' or a lone '\n', each counted as one break. The list always has
    /// at least one entry. Example: "a\r\nb\n" gives "a", "b" and a final "", because text after
    /// the last break is always added. An empty string gives a single "".
    /// </summary>
    [DebuggerStepThrough()]
    public static List < string > SplitLines( string text )
    {
        var lines = new List < string > ( ) ;
        var span = text . AsSpan ( ) ;
        int startLineIndex = 0 ;
    
        for ( int i = 0 ;
        i < span . Length ;
        i ++ )
        {
            char c = span [ i ] ;
            if ( c == '\r' || c == '\n' )
            {
                lines . Add ( text . Substring ( startLineIndex , i - startLineIndex ) ) ;
                // Steps over the '\n' of a "\r\n" pair so the pair is one break; "\n\r" is still
                // two breaks and yields an empty line between them.
                if ( c == '\r' && i + 1 < span . Length && span [ i + 1 ] == '\n' )
                    i ++ ;
                startLineIndex = i + 1 ;
            }
        }
    
        // Adds the segment after the last break, which is empty when text ends with a line break.
        lines . Add ( text . Substring ( startLineIndex , span . Length - startLineIndex ) ) ;
        return lines ;
    }

    /// <summary>
    /// With skipWhitespace, tests the first character at or after index that is not a space or tab;
    /// newlines are not skipped here, unlike in IsPrevious. Without it, tests only text[index].
    /// Returns false when index is at or past the end.
    /// </summary>
    public static bool IsNext( string text , int index , char value , bool skipWhitespace )
    {
        if ( skipWhitespace )
        {
            for ( int _loopTo2 = text . Length , i = index ; i < _loopTo2 ; i ++ )
            {
                if ( text [ i ] != ' ' && text [ i ] != '\t' )
                    return text [ i ] == value ;
            }
        }
        else if ( index < text . Length )
            return text [ index ] == value ;
    
        return false ;
    }

    /// <summary>
    /// True when word appears at index, after optional spaces and tabs, and ends at a word edge.
    /// Only the trailing edge is checked; the character before index is not looked at. Example: in
    /// "return x" at index 0, "return" matches because a space follows, while "ret" fails because
    /// 'u' follows and 't' is not a boundary.
    /// </summary>
    public static bool IsNext( string text , int index , string word , bool skipWhitespace , bool caseSensitive = true )
    {
        int length = text . Length ;
        int compareStringLength = word . Length ;
        // Fails early when fewer characters remain than word has, even before skipping whitespace.
        if ( length - index < compareStringLength )
            return  false ;
        int compareStringLoc = 0 ;
        bool find = skipWhitespace ;
        for ( int _loopTo3 = length , i = index ; i < _loopTo3 ; i ++ )
        {
            if ( find )
            {
                if ( text [ i ] == ' ' || text [ i ] == '\t' )
                    continue;
                // Checks the remaining length again from the first non-blank character, because
                // skipping may have used up the room for the word.
                if ( length - i < compareStringLength )
                    return  false ;
                find = false ;
            }
    
            // In case-insensitive mode, a mismatch is accepted only when one side is upper case
            // and the other lower case and char.ToUpper of the lower one equals the upper one. Any
            // other mismatch, such as digits or punctuation, fails.
            if ( text [ i ] != word [ compareStringLoc ] )
            {
                if ( caseSensitive )
                    return false ;
                if ( char . IsUpper ( text [ i ] ) )
                {
                    if ( char . IsLower ( word [ compareStringLoc ] ) )
                    {
                        if ( char . ToUpper ( word [ compareStringLoc ] ) != text [ i ] )
                            return false ;
                    }
                    else
                        return false ;
                }
                else if ( char . IsLower ( text [ i ] ) )
                {
                    if ( char . IsUpper ( word [ compareStringLoc ] ) )
                    {
                        if ( char . ToUpper ( text [ i ] ) != word [ compareStringLoc ] )
                            return false ;
                    }
                    else
                        return false ;
                }
                else
                    return false ;
            }
    
            compareStringLoc ++ ;
            // The whole word has matched; next comes the trailing-edge rule.
            if ( compareStringLoc == compareStringLength )
            {
                if ( i + 1 < length )
                {
                    // Fails only when neither the last character of word nor the following text
                    // character is a boundary, so a word ending in '(' matches whatever follows
                    // it.
                    if ( ! WordBoundaries . Contains ( word [ compareStringLength - 1 ] ) && ! WordBoundaries . Contains ( text [ i + 1 ] ) )
                        return  false ;
                    return true ;
                }
                // The end of the text counts as a word edge.
                return true ;
            }
        }
    
        // Reached when whitespace skipping runs to the end of the text without starting a match.
        return false ;
    }

    /// <summary>
    /// Same matching and edge rules as the string overload, taking a span so callers can pass a
    /// slice without making a substring.
    /// </summary>
    public static bool IsNext( ReadOnlySpan<char> text , int index , string word , bool skipWhitespace , bool caseSensitive = true )
    {
        int length = text . Length ;
        int compareStringLength = word . Length ;
        if ( length - index < compareStringLength )
            return  false ;
        int compareStringLoc = 0 ;
        bool find = skipWhitespace ;
        for ( int _loopTo4 = length , i = index ; i < _loopTo4 ; i ++ )
        {
            if ( find )
            {
                if ( text [ i ] == ' ' || text [ i ] == '\t' )
                    continue;
                if ( length - i < compareStringLength )
                    return  false ;
                find = false ;
            }
    
            if ( text [ i ] != word [ compareStringLoc ] )
            {
                if ( caseSensitive )
                    return false ;
                if ( char . IsUpper ( text [ i ] ) )
                {
                    if ( char . IsLower ( word [ compareStringLoc ] ) )
                    {
                        if ( char . ToUpper ( word [ compareStringLoc ] ) != text [ i ] )
                            return false ;
                    }
                    else
                        return false ;
                }
                else if ( char . IsLower ( text [ i ] ) )
                {
                    if ( char . IsUpper ( word [ compareStringLoc ] ) )
                    {
                        if ( char . ToUpper ( text [ i ] ) != word [ compareStringLoc ] )
                            return false ;
                    }
                    else
                        return false ;
                }
                else
                    return false ;
            }
    
            compareStringLoc ++ ;
            if ( compareStringLoc == compareStringLength )
            {
                if ( i + 1 < length )
                {
                    if ( ! WordBoundaries . Contains ( word [ compareStringLength - 1 ] ) && ! WordBoundaries . Contains ( text [ i + 1 ] ) )
                        return  false ;
                    return true ;
                }
                return true ;
            }
        }
    
        return false ;
    }

    /// <summary>
    /// Walks backward from index, inclusive, and with skipWhitespace skips spaces, tabs, '\r' and
    /// '\n'. An index past the last character, or -1, gives false.
    /// </summary>
    public static bool IsPrevious( string text , int index , char value , bool skipWhitespace )
    {
        if ( index > text . Length - 1 )
            return false ;
        if ( skipWhitespace )
        {
            for ( int i = index ; i > - 1 ; i -- )
            {
                if ( text [ i ] != ' ' && text [ i ] != '\t' && text [ i ] != '\r' && text [ i ] != '\n' )
                    return text [ i ] == value ;
            }
        }
        else if ( index > - 1 )
            return text [ index ] == value ;
    
        return false ;
    }

    /// <summary>
    /// True when word ends at index, after optionally skipping whitespace backward, comparing from
    /// its last character to its first. It then applies the leading-edge rule. Example: in "a new"
    /// with index 4, the match runs w, e, n down to position 2, and text[1] is a space, so the
    /// result is true.
    /// </summary>
    public static bool IsPrevious( string text , int index , string word , bool skipWhitespace , bool caseSensitive = true )
    {
        if ( index > text . Length - 1 )
            return false ;
    
        // Needs at least word.Length characters up to index. Skipped whitespace is not counted
        // here, so a too-short tail is caught later when the loop runs out.
        if ( index + 1 < word . Length )
            return  false ;
    
        int compareStringLoc = word . Length - 1 ;
        bool find = skipWhitespace ;
        for ( int i = index ;
        i >= 0 ;
        i -- )
        {
            if ( find )
            {
                if ( text [ i ] == ' ' || text [ i ] == '\t' || text [ i ] == '\r' || text [ i ] == '\n' )
                    continue;
                find = false ;
            }
    
            if ( text [ i ] != word [ compareStringLoc ] )
            {
                if ( caseSensitive )
                    return false ;
                if ( char . IsUpper ( text [ i ] ) )
                {
                    if ( char . IsLower ( word [ compareStringLoc ] ) )
                    {
                        if ( char . ToUpper ( word [ compareStringLoc ] ) != text [ i ] )
                            return false ;
                    }
                    else
                        return false ;
                }
                else if ( char . IsLower ( text [ i ] ) )
                {
                    if ( char . IsUpper ( word [ compareStringLoc ] ) )
                    {
                        if ( char . ToUpper ( text [ i ] ) != word [ compareStringLoc ] )
                            return false ;
                    }
                    else
                        return false ;
                }
                else
                    return false ;
            }
    
            // Position 0 of word matched at text index i, so the character before i decides the
            // leading edge.
            if ( compareStringLoc == 0 )
            {
                if ( i - 1 >= 0 )
                {
                    if ( ! WordBoundaries . Contains ( word [ 0 ] ) && ! WordBoundaries . Contains ( text [ i - 1 ] ) )
                        return  false ;
                    return true ;
                }
                // A match that starts at the beginning of the text always has a valid leading
                // edge.
                return true ;
            }
            compareStringLoc -- ;
        }
    
        // Reached when the text runs out before every character of word is matched.
        return false ;
    }

    /// <summary>
    /// Span version of the backward word match, with the same bounds, skipping and edge rules.
    /// </summary>
    public static bool IsPrevious( ReadOnlySpan<char> text , int index , string word , bool skipWhitespace , bool caseSensitive = true )
    {
        if ( index > text . Length - 1 )
            return false ;
    
        if ( index + 1 < word . Length )
            return  false ;
    
        int compareStringLoc = word . Length - 1 ;
        bool find = skipWhitespace ;
        for ( int i = index ;
        i >= 0 ;
        i -- )
        {
            if ( find )
            {
                if ( text [ i ] == ' ' || text [ i ] == '\t' || text [ i ] == '\r' || text [ i ] == '\n' )
                    continue;
                find = false ;
            }
    
            if ( text [ i ] != word [ compareStringLoc ] )
            {
                if ( caseSensitive )
                    return false ;
                if ( char . IsUpper ( text [ i ] ) )
                {
                    if ( char . IsLower ( word [ compareStringLoc ] ) )
                    {
                        if ( char . ToUpper ( word [ compareStringLoc ] ) != text [ i ] )
                            return false ;
                    }
                    else
                        return false ;
                }
                else if ( char . IsLower ( text [ i ] ) )
                {
                    if ( char . IsUpper ( word [ compareStringLoc ] ) )
                    {
                        if ( char . ToUpper ( text [ i ] ) != word [ compareStringLoc ] )
                            return false ;
                    }
                    else
                        return false ;
                }
                else
                    return false ;
            }
    
            if ( compareStringLoc == 0 )
            {
                if ( i - 1 >= 0 )
                {
                    if ( ! WordBoundaries . Contains ( word [ 0 ] ) && ! WordBoundaries . Contains ( text [ i - 1 ] ) )
                        return  false ;
                    return true ;
                }
                return true ;
            }
            compareStringLoc -- ;
        }
    
        return false ;
    }

    /// <summary>
    /// Accepts text that starts and ends with a single quote and has one of a set of shapes: a
    /// plain 'c' of length 3, a backslash escape of length 4, or forms of length 4 to 6 whose inner
    /// characters pass NumberHelperClass._g1345. Example: "'a'" and "'\n'" are both true, while
    /// "''" is false.
    /// </summary>
    public static bool IsCharLiteral( string text )
    {
        if ( text == null )
            return false ;
    
        // Text shorter than two characters cannot have both an opening and a closing quote.
        if ( text . Length < 2 )
            return false ;
    
        if ( text [ 0 ] == '\'' && text . EndsWith ( '\'' ) )
        {
            if ( text . Length == 3 || ( text . Length == 4 && text [ 1 ] == '\\' ) )
                return true ;
    
            if ( text . Length == 6 && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ 2 ] ) && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ 3 ] ) && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ 4 ] ) && text [ 5 ] == '\'' )
                return true ;
    
            if ( text . Length == 5 && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ 2 ] ) && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ 3 ] ) && text [ 4 ] == '\'' )
                return true ;
    
            if ( text . Length == 4 && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ 2 ] ) && text [ 3 ] == '\'' )
                return true ;
    
            if ( text . Length > 4 )
            {
                if ( text [ 2 ] == 'u' )
                    return true ;
    
                if ( text [ 3 ] == '0' )
                    return true ;
            }
        }
    
        return false ;
    }

    /// <summary>
    /// Exact, case-sensitive check against the two entries of BooleanLiterals; null and empty give
    /// false.
    /// </summary>
    public static bool IsBooleanLiteral( string text )
    {
        if ( text == null || text . Length == 0 )
            return false ;
        return BooleanLiterals . Contains ( text ) ;
    }

    /// <summary>
    /// True only when the first unescaped quote after position 0 is the last character. "\"a\" +
    /// \"b\"" is false because its first closing quote is at index 2. A lone "\"" is false because
    /// FindStringEnd returns -1, which is not 0.
    /// </summary>
    public static bool IsSingleStringLiteral( string text )
    {
        if ( text == null || text . Length == 0 )
            return false ;
    
        if ( text [ 0 ] != '"' || ! text . EndsWith ( '"' ) )
            return false ;
    
        return FindStringEnd( text , 0 ) == text . Length - 1 ;
    }

    /// <summary>
    /// Accepts either one quoted literal or several joined by '+'. Each '+' part is checked by
    /// calling this method again, so nested concatenations are handled the same way.
    /// </summary>
    public static bool IsStringLiteralExpression( string text )
    {
        if ( text == null || text . Length == 0 )
            return false ;
    
        if ( text [ 0 ] == '"' && text . EndsWith ( '"' ) )
        {
            // Text of length 1 or 2 that starts and ends with a quote, such as "\"\"", is accepted
            // without further checks.
            if ( text . Length > 2 )
            {
                // The split honours literals and brackets, so a '+' inside a string does not
                // create a part. Example: "\"a\" + \"b\"" splits into two parts that each trim to
                // a single literal.
                List < string > split = SplitOutsideBrackets ( text , '+' ) ;
                if ( split . Count > 1 )
                {
                    foreach ( string part in split )
                    {
                        if ( ! IsStringLiteralExpression ( part . Trim ( ) ) )
                            return false ;
                    }
                    return true ;
                }
                else
                {
                    // Strips the outer quotes. Every quote in the interior after its first
                    // character must then be preceded directly by a backslash.
                    string inside = text [ 1 .. ^ 1 ] ;
                    int next = - 1 ;
    
                    while ( ( next = inside . IndexOf ( '"' , next + 1 ) ) > - 1 )
                    {
                        if ( next > 0 && inside [ next - 1 ] != '\\' )
                            return false ;
                    }
                    return true ;
                }
            }
            else
                return true ;
        }
    
        return false ;
    }

    /// <summary>
    /// Null and empty strings are returned unchanged. Otherwise the first character is upper-cased
    /// with the current culture and the rest is kept as is, so "foo" becomes "Foo".
    /// </summary>
    public static string CapitalizeFirst( string input )
    {
        if ( string . IsNullOrEmpty ( input ) )
            return input ;
        if ( input . Length == 1 )
            return input . ToUpper ( ) ;
        return char . ToUpper ( input [ 0 ] ) + input [ 1 .. ] ;
    }

    /// <summary>
    /// True as soon as a character of text is missing from allowedChars; an empty text gives false.
    /// </summary>
    [DebuggerStepThrough()]
    public static bool ContainsOtherChars( string text , string allowedChars )
    {
        for ( int _loopTo5 = text . Length , i = 0 ; i < _loopTo5 ; i ++ )
        {
            if ( allowedChars . IndexOf ( text [ i ] ) == - 1 )
                return true ;
        }
    
        return false ;
    }

    /// <summary>
    /// Walks from the end so that removing a character never shifts a position the loop has yet to
    /// visit. Example: "a1b2" with allowed "ab" gives "ab". Each removal makes a new string.
    /// </summary>
    [DebuggerStepThrough()]
    public static string KeepOnlyChars( string text , string allowedChars )
    {
        string output = text ;
        for ( int i = output . Length - 1 ;
        i > - 1 ;
        i -- )
        {
            if ( allowedChars . IndexOf ( output [ i ] ) == - 1 )
                output = output . Remove ( i , 1 ) ;
        }
    
        return output ;
    }

    /// <summary>
    /// Passes the line at index through CommentConstants._g149 by ref and returns the value it
    /// leaves there; the second output is discarded. An index at or past Count, or any exception
    /// from the lookup or the call, gives "".
    /// </summary>
    public static string GetLineCode( IReadOnlyList < string > lines , int index )
    {
        try
        {
            if ( index < lines . Count )
            {
                string value = lines [ index ] ;
                string extra ;
                CommentConstants . _g149 ( ref value , out extra ) ;
                return value ;
            }
        }
        catch 
        {
        }
    
        return "" ;
    }

    /// <summary>
    /// Counts the backslashes directly before index; an odd count means escaped. Example: for x\"
    /// the quote has one backslash and is escaped, for x\\" it has two and is not.
    /// </summary>
    [DebuggerStepThrough()]
    public static bool IsEscaped( string text , int index )
    {
        bool result = false ;
        for ( int i = index - 1 ;
        i > - 1 ;
        i -- )
        {
            if ( text [ i ] != '\\' )
                break;
            result = ! result ;
        }
    
        return result ;
    }

    /// <summary>
    /// Needs at least one character because text[0] is read first. Non-quoted text yields only its
    /// first character. Quoted text yields everything up to and including the first unescaped
    /// closing quote, or the whole text when there is none.
    /// </summary>
    [DebuggerStepThrough()]
    public static string GetLeadingLiteral( string text )
    {
        if ( text [ 0 ] != '\"' )
            return text [ 0 ] .ToString ( );
    
        int start = 0 ;
        while ( ( start = text . IndexOf ( '\"' , start + 1 ) ) > - 1 )
        {
            if ( ! IsEscaped ( text , start ) )
                return text . Substring ( 0 , start + 1 ) ;
        }
    
        return text ;
    }

    /// <summary>
    /// Returns "" unless text ends with a quote. Otherwise it searches backward, starting before
    /// that final quote, for the nearest unescaped quote and returns from there to the end.
    /// Example: x = "ab" gives "ab" with its quotes.
    /// </summary>
    [DebuggerStepThrough()]
    public static string GetTrailingLiteral( string text )
    {
        if ( ! text . EndsWith ( '\"' ) )
            return "" ;
    
        int start = text . Length - 1 ;
        while ( ( start = text . LastIndexOf ( '\"' , start - 1 ) ) > - 1 )
        {
            if ( ! IsEscaped ( text , start ) )
                return text . Substring ( start ) ;
        }
    
        return text ;
    }

    /// <summary>
    /// start is the position of an opening quote; the search begins after it. Escaped quotes are
    /// passed over, and -1 means the literal is not closed.
    /// </summary>
    [DebuggerStepThrough()]
    public static int FindStringEnd( string text , int start )
    {
        int next = start ;
        while ( ( next = text . IndexOf ( '\"' , next + 1 ) ) > - 1 )
        {
            if ( ! IsEscaped ( text , next ) )
                return next ;
        }
    
        return - 1 ;
    }

    /// <summary>
    /// Searches backward from before end for an unescaped quote. After an escaped quote the
    /// position is stepped back one more, so the next search also skips its backslash. Unlike
    /// FindStringEnd, a failed search returns 0, not -1.
    /// </summary>
    [DebuggerStepThrough()]
    public static int FindStringStart( string text , int end )
    {
        int next = end ;
        while ( ( next = text . LastIndexOf ( '\"' , next - 1 ) ) > - 1 )
        {
            if ( IsEscaped ( text , next ) )
                next -- ;
            else
                return next ;
        }
    
        return 0 ;
    }

    /// <summary>
    /// Replaces whole-word matches of oldValue that lie outside string and char literals, either
    /// every match or only the first.
    /// </summary>
    [DebuggerStepThrough()]
    public static string ReplaceWord( string text , string oldValue , string newValue , bool replaceAll , bool caseSensitive = true )
    {
        if ( replaceAll )
        {
            // Starting at -newValue.Length makes the first search start at 0. Each later search
            // resumes just after the inserted text, so a newValue that contains oldValue is not
            // matched again. Example: "a = a" with "a" to "bb" finds 0, then searches from 2,
            // finds 5, and gives "bb = bb".
            int next = - newValue . Length ;
            while ( true )
            {
                next = IndexOfOutsideLiterals ( text , oldValue , next + newValue . Length , caseSensitive ) ;
                if ( next > - 1 )
                    text = text . Remove ( next , oldValue . Length ) . Insert ( next , newValue ) ;
                else
                    break;
            }
    
            return text ;
        }
        else
        {
            int replaceLoc = IndexOfOutsideLiterals ( text , oldValue , 0 , caseSensitive ) ;
            if ( replaceLoc > - 1 )
                text = text . Remove ( replaceLoc , oldValue . Length ) . Insert ( replaceLoc , newValue ) ;
        }
    
        return text ;
    }

    /// <summary>
    /// Same loop as ReplaceWord, but it replaces any substring outside literals, even one inside a
    /// longer identifier.
    /// </summary>
    [DebuggerStepThrough()]
    public static string ReplaceText( string text , string oldValue , string newValue , bool replaceAll , bool caseSensitive = true )
    {
        if ( replaceAll )
        {
            int next = - newValue . Length ;
            while ( true )
            {
                next = IndexOfTextOutsideLiterals ( text , oldValue , next + newValue . Length , caseSensitive ) ;
                if ( next > - 1 )
                    text = text . Remove ( next , oldValue . Length ) . Insert ( next , newValue ) ;
                else
                    break;
            }
    
            return text ;
        }
        else
        {
            int replaceLoc = IndexOfTextOutsideLiterals ( text , oldValue , 0 , caseSensitive ) ;
            if ( replaceLoc > - 1 )
                text = text . Remove ( replaceLoc , oldValue . Length ) . Insert ( replaceLoc , newValue ) ;
        }
    
        return text ;
    }

    /// <summary>
    /// Same loop as ReplaceWord, but a match directly preceded by '.' is skipped, so "x.foo" keeps
    /// foo while a bare foo is replaced.
    /// </summary>
    [DebuggerStepThrough()]
    public static string ReplaceNonMemberWord( string text , string oldValue , string newValue , bool replaceAll , bool caseSensitive = true )
    {
        if ( replaceAll )
        {
            int next = - newValue . Length ;
            while ( true )
            {
                next = IndexOfNonMemberWord ( text , oldValue , next + newValue . Length , caseSensitive ) ;
                if ( next > - 1 )
                    text = text . Remove ( next , oldValue . Length ) . Insert ( next , newValue ) ;
                else
                    break;
            }
    
            return text ;
        }
        else
        {
            int replaceLoc = IndexOfNonMemberWord ( text , oldValue , 0 , caseSensitive ) ;
            if ( replaceLoc > - 1 )
                text = text . Remove ( replaceLoc , oldValue . Length ) . Insert ( replaceLoc , newValue ) ;
        }
    
        return text ;
    }

    /// <summary>
    /// Splits at delimiter only where parentheses, square brackets and braces are all at depth zero
    /// and the position is outside string and char literals. Null or empty input gives an empty
    /// list, and input without the delimiter gives a one-item list. Example: "f(a,b),c" split on
    /// ',' gives "f(a,b)" and "c".
    /// </summary>
    public static List < string > SplitOutsideBrackets( string input , char delimiter , bool ignoreParenAndChevron = false )
    {
        if ( string . IsNullOrEmpty ( input ) )
            return new List < string > ( ) ;
    
        if ( input . IndexOf ( delimiter ) == - 1 )
            return new List < string > ( 1 ) { input } ;
    
        List < string > output = new List < string > ( ) ;
        int startPart = 0 ;
        int parenCount = 0 ;
        int braceCount = 0 ;
        int bracketCount = 0 ;
        bool inString = false ;
        bool inChar = false ;
        for ( int _loopTo6 = input . Length , i = 0 ; i < _loopTo6 ; i ++ )
        {
            char c = input [ i ] ;
            if ( inString )
            {
                // A quote ends the string unless one backslash precedes it; two backslashes before
                // it are read as an escaped backslash, so the quote still closes.
                if ( c == '"' && ( input [ i - 1 ] != '\\' || ( i > 1 && input [ i - 2 ] == '\\' ) ) )
                    inString = false ;
            }
            else if ( inChar )
            {
                if ( c == '\'' && ( input [ i - 1 ] != '\\' || ( i > 1 && input [ i - 2 ] == '\\' ) ) )
                    inChar = false ;
            }
            else
            {
                switch ( c )
                {
                    case '"':
                    {
                        // A quote preceded by a backslash outside a string does not open one.
                        if ( i > 0 && input [ i - 1 ] == '\\' )
                            continue;
                        inString = true ;
                        continue;
                    }
    
                    // Any single quote opens a char literal, which stays open until the next
                    // single quote that is not escaped.
                    case '\'':
                    {
                        inChar = true ;
                        continue;
                    }
    
                    case '(':
                    {
                        parenCount ++ ;
                        continue;
                    }
    
                    case ')':
                    {
                        parenCount -- ;
                        continue;
                    }
    
                    case '[':
                    {
                        braceCount ++ ;
                        continue;
                    }
    
                    case ']':
                    {
                        braceCount -- ;
                        continue;
                    }
    
                    case '{':
                    {
                        bracketCount ++ ;
                        continue;
                    }
    
                    case '}':
                    {
                        bracketCount -- ;
                        continue;
                    }
    
                    // '<' is handed to PatternMatchingHelperMethods._g130. When it returns a
                    // position, scanning jumps there and carries on after it. With
                    // ignoreParenAndChevron only this handling is skipped; parentheses are still
                    // counted.
                    case '<':
                    {
                        if ( ignoreParenAndChevron )
                            continue;
                        int next = PatternMatchingHelperMethods . _g130 ( input , i ) ;
                        if ( next > - 1 )
                        {
                            i = next ;
                        }
    
                        continue;
                    }
                }
    
                // A delimiter that is itself a quote, bracket or '<' never splits, because those
                // cases continue before reaching this test.
                if ( c == delimiter && parenCount == 0 && braceCount == 0 && bracketCount == 0 )
                {
                    output . Add ( input . Substring ( startPart , i - startPart ) ) ;
                    startPart = i + 1 ;
                }
            }
        }
    
        // Adds the text after the last split point, which is "" when input ends with the
        // delimiter.
        output . Add ( input . Substring ( startPart ) ) ;
        return output ;
    }

    /// <summary>
    /// Replaces the body of each double-quoted literal longer than minStringLength with a fresh
    /// GUID string, and adds the original body and its key to keys as a _g1519. keys is created
    /// only when the first body is replaced, so it can stay null. Pass the same list to
    /// RestoreStrings afterwards.
    /// </summary>
    public static void ProtectStrings( ref string text , ref List < _g1519 > keys , int minStringLength )
    {
        // With a positive minimum, text shorter than that minimum is returned untouched without
        // scanning.
        if ( minStringLength > 0 )
        {
            if ( text . Length < minStringLength )
                return ;
        }
    
        int start = - 1 ;
        while ( ( start = text . IndexOf ( '\"' , start + 1 ) ) > - 1 )
        {
            int end = FindStringEnd ( text , start ) ;
            if ( end > - 1 )
            {
                // Length of the body between the quotes; it must be strictly greater than
                // minStringLength. Example: in x = "hello" with a minimum of 3, the body has
                // length 5 and is replaced.
                int count = end - start - 1 ;
                if ( count > minStringLength )
                {
                    if ( keys == null )
                        keys = new List < _g1519 > ( ) ;
                    string stringKey = Guid . NewGuid ( ) . ToString ( ) ;
                    keys . Add ( new _g1519 ( text . Substring ( start + 1 , count ) , stringKey ) ) ;
                    text = text . Remove ( start + 1 , count ) . Insert ( start + 1 , stringKey ) ;
                    // The default GUID string has 36 characters, so start moves to the closing
                    // quote, now at start + 37, and the next search begins after it.
                    start += stringKey . Length + 1 ;
                }
                else
                    start = end ;
            }
            else
                break;
        }
    }

    /// <summary>
    /// Passes text by ref to _g1522 on each key, in the order ProtectStrings added them. A null or
    /// empty list leaves text unchanged.
    /// </summary>
    public static void RestoreStrings( ref string text , List < _g1519 > keys )
    {
        if ( keys == null )
            return;
        if ( keys . Count > 0 )
        {
            foreach ( _g1519 stringKey in keys )
            {
                stringKey . _g1522 ( ref text ) ;
            }
        }
    }

    /// <summary>
    /// First position of value at or after startIndex that is outside string and char literals. A
    /// '\0' value, a negative start or a start past the end gives -1.
    /// </summary>
    public static int IndexOfOutsideLiterals( string text , char value , int startIndex = 0 )
    {
        if ( startIndex < 0 || value == 0 )
            return - 1 ;
        if ( text . Length < startIndex + 1 )
            return - 1 ;
        int next = startIndex ;
        while ( true )
        {
            int count = text . IndexOf ( value , next ) ;
    
            if ( count == - 1 )
                return -1;
    
            // The LastIndexOf test skips the IsInString scan, which reads from the start of the
            // text, when no quote comes before the hit. A hit at position 0 cannot be inside a
            // literal.
            if ( count > 0 && text . LastIndexOf ( '\"' , count - 1 ) > - 1 && IsInString ( text , count ) )
            {
                next = count + 1 ;
            }
            else if ( count > 0 && text . LastIndexOf ( '\'' , count - 1 ) > - 1 && IsInCharLiteral ( text , count ) )
            {
                next = count + 1 ;
            }
            else
                return count ;
        }
    }

    /// <summary>
    /// Like the char overload, but the match must also be a whole word. Hits that are not whole
    /// words, or that lie in a literal, resume the search after the matched length.
    /// </summary>
    public static int IndexOfOutsideLiterals( string text , string word , int startIndex = 0 , bool caseSensitive = true )
    {
        int searchStringCount = word . Length ;
        if ( startIndex < 0 || searchStringCount == 0 )
            return - 1 ;
        // Fails when fewer characters remain after startIndex than word has.
        if ( text . Length < startIndex + searchStringCount )
            return - 1 ;
        int next = startIndex ;
        while ( true )
        {
            int count ;
            if ( caseSensitive )
                count = text . IndexOf ( word , next , StringComparison . Ordinal ) ;
            else
                count = text . IndexOf ( word , next , StringComparison . OrdinalIgnoreCase ) ;
            if ( count == - 1 )
                return -1;
    
            if ( IsWholeWord ( text , word , count , searchStringCount ) )
            {
                if ( count > 0 && text . LastIndexOf ( '\"' , count - 1 ) > - 1 && IsInString ( text , count ) )
                {
                    next = count + searchStringCount ;
                }
                else if ( count > 0 && text . LastIndexOf ( '\'' , count - 1 ) > - 1 && IsInCharLiteral ( text , count ) )
                {
                    next = count + searchStringCount ;
                }
                else
                    return count ;
            }
            else
                next = count + searchStringCount ;
        }
    }

    /// <summary>
    /// Finds word with no literal check. allowPartial accepts any substring hit. Otherwise a hit
    /// that is not a whole word resumes the search after its full length, so an overlapping later
    /// start is not tried.
    /// </summary>
    public static int IndexOfWord( string text , string word , int startIndex , bool allowPartial , bool caseSensitive )
    {
        int searchStringCount = word . Length ;
        if ( startIndex < 0 || searchStringCount == 0 )
            return - 1 ;
        if ( text . Length < startIndex + word . Length )
            return - 1 ;
        int next = startIndex ;
        while ( true )
        {
            int count ;
            if ( caseSensitive )
                count = text . IndexOf ( word , next , StringComparison . Ordinal ) ;
            else
                count = text . IndexOf ( word , next , StringComparison . OrdinalIgnoreCase ) ;
            if ( count == - 1 )
                return -1;
    
            if ( allowPartial || IsWholeWord ( text , word , count , searchStringCount ) )
            {
                return count ;
            }
            else
                next = count + searchStringCount ;
        }
    }

    /// <summary>
    /// Like IndexOfOutsideLiterals, but without the whole-word test. The remaining-length check
    /// runs on each pass because next moves forward after each hit inside a literal.
    /// </summary>
    public static int IndexOfTextOutsideLiterals( string text , string value , int startIndex = 0 , bool caseSensitive = true )
    {
        int count = value . Length ;
        if ( startIndex < 0 || count == 0 )
            return - 1 ;
        int next = startIndex ;
        while ( true )
        {
            if ( text . Length < next + count )
                return -1;
    
            int loc ;
            if ( caseSensitive )
            {
                loc = text . IndexOf ( value , next , StringComparison . Ordinal ) ;
            }
            else
                loc = text . IndexOf ( value , next , StringComparison . OrdinalIgnoreCase ) ;
    
            if ( loc == - 1 )
                return -1;
    
            if ( loc > 0 && text . LastIndexOf ( '\"' , loc - 1 ) > - 1 && IsInString ( text , loc ) )
            {
                next = loc + count ;
            }
            else if ( loc > 0 && text . LastIndexOf ( '\'' , loc - 1 ) > - 1 && IsInCharLiteral ( text , loc ) )
            {
                next = loc + count ;
            }
            else
                return loc ;
        }
    }

    /// <summary>
    /// Whole-word search outside literals that also rejects a hit directly preceded by '.', so only
    /// words not reached through member access are found.
    /// </summary>
    public static int IndexOfNonMemberWord( string text , string word , int startIndex = 0 , bool caseSensitive = true )
    {
        int count = word . Length ;
        if ( startIndex < 0 || count == 0 )
            return - 1 ;
        int next = startIndex ;
        while ( true )
        {
            if ( text . Length < next + count )
                return -1;
    
            int loc ;
            if ( caseSensitive )
            {
                loc = text . IndexOf ( word , next , StringComparison . Ordinal ) ;
            }
            else
                loc = text . IndexOf ( word , next , StringComparison . OrdinalIgnoreCase ) ;
    
            if ( loc == - 1 )
                return -1;
    
            if ( ( loc <= 0 || text [ loc - 1 ] != '.' ) && IsWholeWord ( text , word , loc , count ) )
            {
                if ( loc > 0 && text . LastIndexOf ( '\"' , loc - 1 ) > - 1 && IsInString ( text , loc ) )
                {
                    next = loc + count ;
                }
                else if ( loc > 0 && text . LastIndexOf ( '\'' , loc - 1 ) > - 1 && IsInCharLiteral ( text , loc ) )
                {
                    next = loc + count ;
                }
                else
                    return loc ;
            }
            else
                next = loc + count ;
        }
    }

    /// <summary>
    /// Trims trailing spaces, then shrinks each run of spaces to one space. Leading indentation,
    /// runs inside string literals and anything after the first "\r\n" are kept. Example: "a   b"
    /// loses one space at index 1 twice and becomes "a b".
    /// </summary>
    [DebuggerStepThrough()]
    public static void CollapseSpaces( ref string text )
    {
        text = text . TrimEnd ( ' ' ) ;
        if ( text . Length == 0 )
        {
            return ;
        }
    
        // Starts after the leading spaces so the indentation is never collapsed.
        int next = text . Length - text . TrimStart ( ' ' ) . Length ;
        // Taken once, from the text as it is before any space is removed.
        int nlLoc = text . IndexOf ( NewLine , StringComparison . Ordinal ) ;
    
        while ( ( next = text . IndexOf ( ' ' , next ) ) > - 1 )
        {
            if ( ( next + 1 ) < text . Length && text [ next + 1 ] == ' ' )
            {
                if ( nlLoc > - 1 && next > nlLoc )
                    break;
                // Inside a string the run is left alone: the position moves on by two instead of
                // removing a space.
                if ( text . IndexOf ( '"' ) > - 1 && IsInString ( text , next ) )
                    next += 2 ;
                else
                    text = text . Remove ( next , 1 ) ;
            }
            else
                next ++ ;
        }
    }

    /// <summary>
    /// Backward counterpart of IndexOfOutsideLiterals. A startIndex of -1, the default, means the
    /// last character. Any other negative start or a '\0' value gives -1.
    /// </summary>
    public static int LastIndexOfOutsideLiterals( string text , char value , int startIndex = -1 )
    {
        if ( startIndex == -1 )
            startIndex = text . Length - 1 ;
        else if ( startIndex < - 1 || value == 0 )
            return - 1 ;
        if ( text . Length < startIndex )
            return - 1 ;
        int next = startIndex ;
        while ( true )
        {
            int count = text . LastIndexOf ( value , next ) ;
    
            if ( count == - 1 )
                return -1;
    
            // A hit inside a literal makes the search resume one position before it.
            if ( count > 0 && text . LastIndexOf ( '\"' , count - 1 ) > - 1 && IsInString ( text , count ) )
            {
                if ( count > 0 )
                    next = count - 1 ;
                else
                    break;
            }
            else if ( count > 0 && text . LastIndexOf ( '\'' , count - 1 ) > - 1 && IsInCharLiteral ( text , count ) )
            {
                if ( count > 0 )
                    next = count - 1 ;
                else
                    break;
            }
            else
                return count ;
        }
    
        return -1;
    }

    /// <summary>
    /// Backward whole-word search outside literals. String.LastIndexOf only finds matches lying
    /// wholly at or before next, so stepping to count - 1 excludes the rejected match.
    /// </summary>
    public static int LastIndexOfOutsideLiterals( string text , string word , int startIndex = -1 , bool caseSensitive = true )
    {
        int lengthToFind = word . Length ;
        if ( startIndex == -1 )
            startIndex = text . Length - 1 ;
        else if ( startIndex < - 1 || lengthToFind == 0 )
            return - 1 ;
        if ( text . Length < startIndex )
            return - 1 ;
        int next = startIndex ;
        while ( true )
        {
            // Fewer than word.Length characters lie at or before next, so no match is possible.
            if ( next < lengthToFind - 1 )
                return -1;
    
            int count ;
            if ( caseSensitive )
            {
                count = text . LastIndexOf ( word , next , StringComparison . Ordinal ) ;
                if ( count == -1)
                    return -1;
            }
            else
            {
                count = text . LastIndexOf ( word , next , StringComparison . OrdinalIgnoreCase ) ;
                if ( count == -1)
                    return -1;
            }
    
            if ( IsWholeWord ( text , word , count , lengthToFind ) )
            {
                if ( count > 0 && text . LastIndexOf ( '\"' , count - 1 ) > - 1 && IsInString ( text , count ) )
                {
                    if ( count > 0 )
                        next = count - 1 ;
                    else
                        break;
                }
                else if ( count > 0 && text . LastIndexOf ( '\'' , count - 1 ) > - 1 && IsInCharLiteral ( text , count ) )
                {
                    if ( count > 0 )
                        next = count - 1 ;
                    else
                        break;
                }
                else
                    return count ;
            }
            else if ( count > 0 )
                next = count - 1 ;
            else
                break;
        }
    
        return -1;
    }

    /// <summary>
    /// Backward version of IndexOfNonMemberWord: whole words outside literals, not directly
    /// preceded by '.'.
    /// </summary>
    public static int LastIndexOfNonMemberWord( string text , string word , int startIndex = -1 , bool caseSensitive = true )
    {
        int searchStringCount = word . Length ;
        if ( startIndex == -1 )
            startIndex = text . Length - 1 ;
        else if ( startIndex < - 1 || searchStringCount == 0 )
            return - 1 ;
        if ( text . Length < startIndex )
            return - 1 ;
        int next = startIndex ;
        while ( true )
        {
            if ( next < searchStringCount - 1 )
                return -1;
    
            int count ;
            if ( caseSensitive )
            {
                count = text . LastIndexOf ( word , next , StringComparison . Ordinal ) ;
                if ( count == -1)
                    return -1;
            }
            else
            {
                count = text . LastIndexOf ( word , next , StringComparison . OrdinalIgnoreCase ) ;
                if ( count == -1)
                    return -1;
            }
    
            if ( ( count <= 0 || text [ count - 1 ] != '.' ) && IsWholeWord ( text , word , count , searchStringCount ) )
            {
                if ( count > 0 && text . LastIndexOf ( '\"' , count - 1 ) > - 1 && IsInString ( text , count ) )
                {
                    if ( count > 0 )
                        next = count - 1 ;
                    else
                        break;
                }
                else if ( count > 0 && text . LastIndexOf ( '\'' , count - 1 ) > - 1 && IsInCharLiteral ( text , count ) )
                {
                    if ( count > 0 )
                        next = count - 1 ;
                    else
                        break;
                }
                else
                    return count ;
            }
            else if ( count > 0 )
                next = count - 1 ;
            else
                break;
        }
    
        return -1;
    }

    /// <summary>
    /// Decides from the characters around index alone, without scanning the whole text. index must
    /// have a character on each side. Example: in "'a'" index 1 is true; in "'\n'" both index 1,
    /// the backslash, and index 2, the letter, are true.
    /// </summary>
    [DebuggerStepThrough()]
    public static bool IsInCharLiteral( string text , int index )
    {
        if ( ( index - 1 ) > - 1 && ( index + 1 ) < text . Length )
        {
            // index is on a backslash that directly follows an opening quote.
            if ( text [ index ] == '\\' )
            {
                if ( text [ index - 1 ] == '\'' )
                {
                    // A backslash followed by x, 0, u or U is accepted when at least three more
                    // characters follow, without looking for the closing quote.
                    if ( ( index + 3 ) < text . Length && ( text [ index + 1 ] == 'x' || text [ index + 1 ] == '0' || text [ index + 1 ] == 'u' || text [ index + 1 ] == 'U' ) )
                        return true ;
    
                    if ( ( index + 4 ) < text . Length && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ index + 1 ] ) && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ index + 2 ] ) && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ index + 3 ] ) && text [ index + 4 ] == '\'' )
                        return true ;
    
                    if ( ( index + 3 ) < text . Length && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ index + 1 ] ) && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ index + 2 ] ) && text [ index + 3 ] == '\'' )
                        return true ;
    
                    if ( ( index + 2 ) < text . Length && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ index + 1 ] ) && text [ index + 2 ] == '\'' )
                        return true ;
    
                    // A one-character escape such as '\n': the closing quote sits two positions
                    // after the backslash.
                    if ( ( index + 2 ) < text . Length && text [ index + 2 ] == '\'' )
                        return true ;
                }
            }
            else if ( text [ index - 1 ] == '\\' )
            {
                if ( ( index - 2 ) > - 1 && text [ index - 2 ] == '\'' )
                {
                    if ( ( index + 2 ) < text . Length && ( text [ index ] == 'x' || text [ index ] == '0' || text [ index ] == 'u' || text [ index ] == 'U' ) )
                        return true ;
    
                    if ( text [ index + 1 ] == '\'' )
                        return true ;
                }
            }
            else if ( text [ index - 1 ] == '\'' && text [ index + 1 ] == '\'' )
                return true ;
        }
    
        return false ;
    }

    /// <summary>
    /// Toggles a flag at each unescaped double quote strictly before index, so the quote at index
    /// is not counted. Example: in a "b" c, index 3 is inside and index 5 is not. A quote enclosed
    /// by single quotes is a char literal and does not toggle. Each call scans from the start of
    /// the text.
    /// </summary>
    [DebuggerStepThrough()]
    public static bool IsInString( string text , int index )
    {
        bool inString = false ;
        int next = - 1 ;
        while ( ( next = text . IndexOf ( '\"' , next + 1 ) ) > - 1 && next < index )
        {
            if ( ! IsEscaped ( text , next ) )
            {
                if ( ! ( next > 0 && next < text . Length - 1 && text [ next - 1 ] == '\'' && text [ next + 1 ] == '\'' ) )
                    inString = ! inString ;
            }
        }
    
        return inString ;
    }

    /// <summary>
    /// Same toggling, but only quotes after startIndex count; pass -1 to include position 0. invert
    /// returns the opposite result.
    /// </summary>
    [DebuggerStepThrough()]
    public static bool IsInString( string text , int index , int startIndex , bool invert )
    {
        bool inString = false ;
        int next = startIndex ;
        while ( ( next = text . IndexOf ( '\"' , next + 1 ) ) > - 1 && next < index )
        {
            if ( ! IsEscaped ( text , next ) )
            {
                if ( ! ( next > 0 && next < text . Length - 1 && text [ next - 1 ] == '\'' && text [ next + 1 ] == '\'' ) )
                    inString = ! inString ;
            }
        }
    
        if ( invert )
        {
            return ! inString ;
        }
    
        return inString ;
    }

    /// <summary>
    /// Tests for a char literal first, then a string. The IndexOf guards skip a check when the text
    /// has no quote of that kind.
    /// </summary>
    [DebuggerStepThrough()]
    public static bool IsInLiteral( string text , int index )
    {
        if ( text . IndexOf ( '\'' ) > - 1 && IsInCharLiteral ( text , index ) )
            return true ;
    
        if ( text . IndexOf ( '\"' ) > - 1 && IsInString ( text , index ) )
            return true ;
    
        return false ;
    }

    /// <summary>
    /// Returns the nearest single quote before index. When that quote follows a backslash, as in
    /// '\'', it steps to the quote before it. Example: for '\'' with index 3 the result is 0.
    /// </summary>
    [DebuggerStepThrough()]
    public static int FindCharLiteralStart( string text , int index )
    {
        int charStartCount = text . LastIndexOf ( '\'' , index - 1 ) ;
        if ( charStartCount > - 1 )
        {
            if ( charStartCount > 1 && text [ charStartCount - 1 ] == '\\' )
                return text . LastIndexOf ( '\'' , charStartCount - 2 ) ;
            else
                return charStartCount ;
        }
    
        return - 1 ;
    }

    /// <summary>
    /// index is the opening quote; returns the position of the closing quote, or -1 when no known
    /// shape fits. Example: "'a'" gives 2, and "'\n'" gives 3.
    /// </summary>
    [DebuggerStepThrough()]
    public static int FindCharLiteralEnd( string text , int index )
    {
        if ( index + 1 < text . Length && text [ index + 1 ] == '\\' )
        {
            if ( ( index + 2 ) < text . Length )
            {
                // Hex, unicode and \0 escapes have variable length, so the next single quote after
                // the backslash is taken as the end.
                if ( text [ index + 2 ] == 'x' || text [ index + 2 ] == '0' || text [ index + 2 ] == 'u' || text [ index + 2 ] == 'U' )
                    return text . IndexOf ( '\'' , index + 2 ) ;
            }
            if ( ( index + 5 ) < text . Length && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ index + 2 ] ) && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ index + 3 ] ) && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ index + 4 ] ) && text [ index + 5 ] == '\'' )
            {
                return text . IndexOf ( '\'' , index + 2 ) ;
            }
            if ( ( index + 4 ) < text . Length && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ index + 2 ] ) && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ index + 3 ] ) && text [ index + 4 ] == '\'' )
            {
                return text . IndexOf ( '\'' , index + 2 ) ;
            }
            if ( ( index + 3 ) < text . Length && JavaToCSharpLogic.NumberHelperClass . _g1345( text [ index + 2 ] ) && text [ index + 3 ] == '\'' )
            {
                return text . IndexOf ( '\'' , index + 2 ) ;
            }
            if ( ( index + 3 ) < text . Length && text [ index + 3 ] == '\'' )
                return index + 3 ;
        }
        else if ( ( index + 2 ) < text . Length && text [ index + 2 ] == '\'' )
        {
            return index + 2 ;
        }
    
        return - 1 ;
    }

    /// <summary>
    /// Counts ordinal whole-word occurrences of word outside literals. A hit inside a string jumps
    /// to that string's closing quote, and counting stops when the string has no closing quote.
    /// Hits that are not whole words, or that lie in a char literal, are passed over.
    /// </summary>
    [DebuggerStepThrough()]
    public static int CountWord( string text , string word )
    {
        if ( text . Length == 0 )
            return 0 ;
        int count = 0 ;
        int next = -1 ;
        while ( true )
        {
            // Stops once the next search position would be past the end of the text.
            if ( text . Length < next + 1 )
                return count ;
            next = text . IndexOf ( word , next + 1 , StringComparison . Ordinal ) ;
            if ( next > - 1 )
            {
                if ( IsWholeWord ( text , word , next , word . Length ) )
                {
                    if ( text . IndexOf ( '"' ) > - 1 && IsInString ( text , next ) )
                    {
                        next = FindStringEnd ( text , next ) ;
                        if ( next != -1)
                            continue;
                        else
                            break;
                    }
                    else if ( text . IndexOf ( '\'' ) > - 1 )
                    {
                        if ( IsInCharLiteral ( text , next ) )
                            continue;
                        else
                            count ++ ;
                    }
                    else
                        count ++ ;
                }
            }
            else
                break;
        }
    
        return count ;
    }

    /// <summary>
    /// Counts occurrences of value outside literals, skipping to a string's end in the same way as
    /// CountWord.
    /// </summary>
    [DebuggerStepThrough()]
    public static int CountChar( string text , char value )
    {
        if ( text . Length == 0 )
            return 0 ;
        int count = 0 ;
        int next = -1 ;
        while ( true )
        {
            next = text . IndexOf ( value , next + 1 ) ;
            if ( next > - 1 )
            {
                if ( text . IndexOf ( '\"' ) > - 1 && IsInString ( text , next ) )
                {
                    next = FindStringEnd ( text , next ) ;
                    if ( next != -1)
                        continue;
                    else
                        break;
                }
                else if ( text . IndexOf ( '\'' ) > - 1 )
                {
                    if ( IsInCharLiteral ( text , next ) )
                        continue;
                    else
                        count ++ ;
                }
                else
                    count ++ ;
            }
            else
                break;
        }
    
        return count ;
    }

    /// <summary>
    /// Counts value from startIndex onward, passing over whitespace between the hits, and stops at
    /// the first other non-whitespace character. Example: "* * x" with '*' gives 2.
    /// </summary>
    [DebuggerStepThrough()]
    public static int CountLeadingChar( string text , char value , int startIndex )
    {
        int result = 0 ;
        int _loopTo7 = text . Length ;
        for ( int i = startIndex ;
        i < _loopTo7 ;
        i ++ )
        {
            if ( text [ i ] == value )
                result ++ ;
            else if ( ! char . IsWhiteSpace ( text [ i ] ) )
                break;
        }
    
        return result ;
    }

    /// <summary>
    /// Uses char.IsWhiteSpace, so newlines are skipped as well; returns '\0' when only whitespace
    /// remains.
    /// </summary>
    [DebuggerStepThrough()]
    public static char NextNonWhitespaceChar( string text , int startIndex )
    {
        int _loopTo8 = text . Length ;
        for ( int i = startIndex ;
        i < _loopTo8 ;
        i ++ )
        {
            if ( ! char . IsWhiteSpace ( text [ i ] ) )
                return text [ i ] ;
        }
    
        return '\0' ;
    }

    /// <summary>
    /// Same scan as NextNonWhitespaceChar, returning the position, or -1.
    /// </summary>
    [DebuggerStepThrough()]
    public static int NextNonWhitespaceIndex( string text , int startIndex )
    {
        int _loopTo9 = text . Length ;
        for ( int i = startIndex ;
        i < _loopTo9 ;
        i ++ )
        {
            if ( ! char . IsWhiteSpace ( text [ i ] ) )
                return i ;
        }
    
        return - 1 ;
    }

    /// <summary>
    /// Includes startIndex itself and walks toward 0; returns '\0' when everything up to there is
    /// whitespace.
    /// </summary>
    [DebuggerStepThrough()]
    public static char PreviousNonWhitespaceChar( string text , int startIndex )
    {
        for ( int i = startIndex ;
        i > - 1 ;
        i -- )
        {
            if ( ! char . IsWhiteSpace ( text [ i ] ) )
                return text [ i ] ;
        }
    
        return '\0' ;
    }

    /// <summary>
    /// Trims leading whitespace and returns text up to the next whitespace character, or the whole
    /// trimmed text. Example: "  int x" gives "int".
    /// </summary>
    [DebuggerStepThrough()]
    public static string FirstWord( string text )
    {
        text = text . TrimStart ( ) ;
        for ( int _loopTo10 = text . Length , i = 0 ; i < _loopTo10 ; i ++ )
        {
            if ( char . IsWhiteSpace ( text [ i ] ) )
                return text . Substring ( 0 , i ) ;
        }
    
        return text ;
    }

    /// <summary>
    /// Trims trailing whitespace and returns text after the last whitespace character, or the whole
    /// trimmed text.
    /// </summary>
    [DebuggerStepThrough()]
    public static string LastWord( string text )
    {
        text = text . TrimEnd ( ) ;
        for ( int i = text . Length - 1 ;
        i > - 1 ;
        i -- )
        {
            if ( char . IsWhiteSpace ( text [ i ] ) )
                return text . Substring ( i + 1 ) ;
        }
    
        return text ;
    }

    /// <summary>
    /// The match covers index to index + length. Each side passes when it reaches the edge of the
    /// text, when the word's own edge character is a boundary, or when the neighbouring character
    /// is a boundary. Example: "foo" in "a.foo(" is whole, but "foo" at the start of "food" is not.
    /// </summary>
    [DebuggerStepThrough()]
    public static bool IsWholeWord( string text , string word , int index , int length )
    {
        if ( index > 0 )
        {
            if ( ! WordBoundaries . Contains ( word [ 0 ] ) )
            {
                if ( ! WordBoundaries . Contains ( text [ index - 1 ] ) )
                {
                    return false ;
                }
            }
        }
    
        if ( index + length < text . Length )
        {
            if ( ! WordBoundaries . Contains ( word [ length - 1 ] ) )
            {
                if ( ! WordBoundaries . Contains ( text [ index + length ] ) )
                {
                    return false ;
                }
            }
        }
    
        return true ;
    }

    /// <summary>
    /// Appends value count times; a count of zero or less gives "".
    /// </summary>
    [DebuggerStepThrough()]
    public static string Repeat( int count , string value )
    {
        var builder = new StringBuilder ( ) ;
        for ( int i = 1 ;
        i <= count ;
        i ++ )
        {
            builder . Append ( value ) ;
        }
    
        return builder . ToString ( ) ;
    }

    /// <summary>
    /// Returns the space and tab prefix of the first line from startIndex that is not blank, or ""
    /// when every remaining line is blank.
    /// </summary>
    [DebuggerStepThrough()]
    public static string GetNextIndent( IReadOnlyList < string > lines , int startIndex )
    {
        for ( int _loopTo11 = lines . Count , i = startIndex ; i < _loopTo11 ; i ++ )
        {
            if ( ! string . IsNullOrWhiteSpace ( lines [ i ] ) )
                return GetLeadingWhitespace ( lines [ i ] ) ;
        }
    
        return "" ;
    }

    /// <summary>
    /// Joins level copies of _g1932._g1947; a level of zero or less gives "".
    /// </summary>
    [DebuggerStepThrough()]
    public static string GetIndent( int level )
    {
        var builder = new StringBuilder ( ) ;
        for ( int i = 1 ;
        i <= level ;
        i ++ )
        {
            builder . Append ( _g1932 . _g1947 ) ;
        }
    
        return builder . ToString ( ) ;
    }

    /// <summary>
    /// Works only when Options._g302._g331 is set and the line contains _g1932._g1947. Within the
    /// leading whitespace, each occurrence of that string becomes a tab, and the rest of the line
    /// is copied unchanged.
    /// </summary>
    [DebuggerStepThrough()]
    public static string IndentToTabs( string line )
    {
        if ( Options . _g302 . _g331 )
        {
            if ( line . IndexOf ( _g1932 . _g1947 , StringComparison . Ordinal ) > - 1 )
            {
                // Counts leading characters of any whitespace kind, not only spaces.
                int tabStops = line . Length - line . TrimStart ( ) . Length ;
                if ( tabStops > 0 )
                    return string . Concat ( line [ .. tabStops] .Replace ( _g1932 . _g1947 , "\t" ) . AsSpan ( ) , line . AsSpan ( tabStops ) ) ;
            }
        }
    
        return line ;
    }

    /// <summary>
    /// Swaps oldIndent for newIndent by length alone. Blank lines and lines whose first character
    /// is '#' are returned unchanged, and so is a line when the two indents are the same length.
    /// </summary>
    [DebuggerStepThrough()]
    public static string ReplaceIndent( string line , string oldIndent , string newIndent )
    {
        if ( string . IsNullOrWhiteSpace ( line ) )
            return line ;
        if ( line . StartsWith ( '#' ) )
            return line ;
        int padLoc = GetLeadingWhitespace ( line ) . Length ;
        if ( oldIndent . Length > newIndent . Length )
        {
            // Shrinking: a line indented deeper than oldIndent keeps its extra part. Example: old
            // of 8 spaces, new of 4, and a line with 10 spaces gives 6 spaces. A shallower line
            // gets newIndent alone.
            if ( padLoc > oldIndent . Length )
                return string . Concat ( newIndent . AsSpan ( ) , line . AsSpan ( oldIndent . Length ) ) ;
            else
                return newIndent + line . TrimStart ( ) ;
        }
        else if ( oldIndent . Length < newIndent . Length )
        {
            // Growing adds only spaces, one for each character of length difference, whatever
            // newIndent holds.
            int addPad = newIndent . Length - oldIndent . Length ;
            return line . PadLeft ( line . Length + addPad , ' ' ) ;
        }
        return line ;
    }

    /// <summary>
    /// When line starts with baseIndent, returns the part of its space and tab prefix beyond
    /// baseIndent, else "". Example: base "  " and "      x" give four spaces.
    /// </summary>
    [DebuggerStepThrough()]
    public static string GetExtraIndent( string baseIndent , string line )
    {
        if ( line . StartsWith ( baseIndent , StringComparison . Ordinal ) )
        {
            string pad = GetLeadingWhitespace ( line ) ;
            if ( pad . Length > baseIndent . Length )
                return pad [ baseIndent . Length .. ] ;
        }
    
        return "" ;
    }

    /// <summary>
    /// Removes the first count characters only when all of them are whitespace; shorter text is
    /// returned unchanged.
    /// </summary>
    [DebuggerStepThrough()]
    public static string RemoveLeadingWhitespace( string text , int count )
    {
        if ( text . Length >= count )
        {
            if ( text . AsSpan ( ) [ .. count] .IsWhiteSpace ( ) )
            {
                text = text . Remove ( 0 , count ) ;
            }
        }
    
        return text ;
    }

    /// <summary>
    /// Inserts a space at index unless a space is already at index or just before it. index must be
    /// inside the text, and index 0 never gets a space.
    /// </summary>
    [DebuggerStepThrough()]
    public static void InsertSpace( ref string text , int index )
    {
        if ( index > 0 && text [ index ] != ' ' && text [ index - 1 ] != ' ' )
            text = text . Insert ( index , " " ) ;
    }

}
