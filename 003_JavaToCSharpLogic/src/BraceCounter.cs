/*
 * Counts brace nesting across lines. ProcessLine lowers Depth for a line starting with "}" and
 * raises it for an opening-brace line, returns true only when Depth changes, and sets closed once
 * Depth falls to zero or below.
 */
using System;
using System.Collections.Generic;

#nullable enable

internal sealed partial class BraceCounter
{
    private int m_blockCount = 0;

    public int Depth { get; private set; }

    private Stack<bool> m_publishBlock = new Stack<bool>();

    public BraceCounter()
    {
    }

    public BraceCounter(int depth)
    {
        Depth = depth;
    }

    public bool ProcessLine(string line, out bool closed)
    {
        closed = false;

        if (line.Length == 0)
        {
            return false;
        }
        else if (m_publishBlock.Count > 0 && !m_publishBlock.Peek())
        {
            return false;
        }

        // The closing check runs first, so "} else {" counts only as a close: from Depth 1 it
        // drops to 0, sets closed and returns true, and its trailing opening brace is not counted.
        if (line.StartsWith('}'))
        {
            Depth--;

            if (Depth <= 0)
            {
                closed = true;
            }

            return true;
        }
        else if (line == "{" || line.EndsWith('{') && !StringHelper.ContainsCode(line, TargetSyntax.OpenBraceMarker))
        {
            Depth++;

            return true;
        }

        return false;
    }

    private void HandleTrailingText(string text)
    {
    }
}
