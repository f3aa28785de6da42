namespace CorrespondenceSearch
{
    /// <summary>Positions of array rank brackets at the end of a type name.</summary>
    internal static class ArrayNotation
    {
        // start of the "[...]" that ends at endPosition, or -1
        public static int GetArrayPosition(string typeName, int endPosition)
        {
            // Only a ']' at endPosition can start a match. An out-of-range position or any other
            // character gives -1, and that is what ends the walk in GetArrayRankPosition.
            if (endPosition < 0 || endPosition >= typeName.Length || typeName[endPosition] != ']')
                return -1;
            return typeName.LastIndexOf('[', endPosition);
        }

        // start of the run of "[]" groups that ends at endPosition ("int[][]" -> 3), or -1
        public static int GetArrayRankPosition(string typeName, int endPosition)
        {
            int start = GetArrayPosition(typeName, endPosition);
            if (start < 0)
                return -1;
            int previous;
            // Each step jumps to the '[' of the group just before, so start strictly decreases.
            // The loop stops at the first character that is not ']'.
            while ((previous = GetArrayPosition(typeName, start - 1)) > -1)
                start = previous;
            return start;
        }
    }

    /// <summary>Counting in text.</summary>
    internal static class Calculation
    {
        // non-overlapping occurrences of value in text
        public static int CountInstances(string text, string value)
        {
            int count = 0;
            // Searching again after the whole match keeps counts non-overlapping: "aaaa" holds
            // "aa" twice.
            for (int index = text.IndexOf(value, System.StringComparison.Ordinal); index > -1; index = text.IndexOf(value, index + value.Length, System.StringComparison.Ordinal))
                count++;
            return count;
        }
    }
}
