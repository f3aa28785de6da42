/*
 * Keeps a stack of counters, one per open level. PushLevel starts a new level at 0, Increment and
 * Decrement change only the top level, and PopLevel discards it. With no levels each call does
 * nothing, Decrement returns false and CurrentCount returns -1.
 */
namespace LorriVik.JavaToCSharpLogic
{
    #region Imported/Converted Using Directives

    using System.Collections.Generic;

    #endregion

    internal sealed class NestingCounter
    {
        public void PushLevel()
        {
            levels.Push(new Level());
        }

        public void PopLevel()
        {
            if (levels.Count > 0)
            {
                levels.Pop();
            }
        }

        public void Increment()
        {
            if (levels.Count > 0)
            {
                levels.Peek().Count++;
            }
        }

        public bool Decrement()
        {
            if (levels.Count > 0)
            {
                levels.Peek().Count--;
                return true;
            }
            return false;
        }

        public bool HasLevels =>
            levels.Count > 0;

        public int CurrentCount =>
            levels.Count > 0 ? levels.Peek().Count : -1;

        private readonly Stack<Level> levels = new();

        /// <summary>
        /// A class rather than a struct, so Peek returns the stored object and the update sticks.
        /// </summary>
        private sealed class Level
        {
            public int Count = 0;
        }
    }
}
