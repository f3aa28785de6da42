using System.Collections.Generic;
using System.Collections.ObjectModel;

internal static partial class OptionCodes
{
    /// <summary>
    /// Same list as AllGroups, built anew on every read.
    /// </summary>
    public static IReadOnlyList<string> _g2742 => AllGroups;
}

/// <summary>
/// A ReadOnlyCollection under a shorter name: it wraps the given list, so callers cannot add to or
/// remove from it.
/// </summary>
internal sealed class ReadOnlyList<T>(IList<T> items) : ReadOnlyCollection<T>(items);
