/*
 * Classifies one line of Java text at a time: a do statement, a switch used as a value, a case,
 * default or label line, or a constructor or method header whose name it returns. The methods keep
 * no state of their own, so they can be called in any order.
 */
namespace JavaToCSharp
{
    /// <summary>Statement kinds the cleanup pass tells apart on a single line.</summary>
    internal static class Statements
    {
        public static bool IsDoStatement(string line)
        {
            string trimmed = line.TrimStart();
            // A space or brace must follow "do", so "double d" and "doSomething()" are not do
            // statements.
            return trimmed == "do" || trimmed.StartsWith("do ") || trimmed.StartsWith("do{");
        }

        // "x = switch (y)", "return switch (y)": a switch used as a value
        public static bool IsValueOrPatternSwitch(string line)
        {
            int switchIndex = StringHelper.IndexOfWord(line, "switch", 0, true);
            if (switchIndex < 0)
                return false;
            string before = line.Substring(0, switchIndex).TrimEnd();
            if (before.Length == 0)
                return false;
            // The text before the switch must end where an expression is expected: "int x = switch
            // (y) {" gives "int x =", which ends with '=', so the result is true.
            return before.EndsWith('=') || before.EndsWith('(') || before.EndsWith(',') || before.EndsWith("->") || before.EndsWith('?') || before.EndsWith(':')
                || before.EndsWith("return") || before.EndsWith("yield");
        }

        // "case X:", "case X ->", "default:", "default ->", and (unless a block follows) "label:"
        public static bool IsDefaultCaseOrSwitchLabel(string line, bool blockFollows)
        {
            string trimmed = line.Trim();
            if (trimmed.StartsWith("case ") || trimmed.StartsWith("case("))
                return true;
            if (trimmed.StartsWith("default"))
            {
                string rest = trimmed.Substring("default".Length).TrimStart();
                if (rest.StartsWith(':') || rest.StartsWith("->"))
                    return true;
            }
            // When a block follows, only case and default lines count, and a plain "name:" is not
            // reported.
            if (blockFollows)
                return false;
            int colon = trimmed.IndexOf(':');
            // A colon at index 0 leaves no label, and "::" rules out method references such as
            // "Foo::bar"; "outer:" gives the label "outer".
            if (colon < 1 || (colon + 1 < trimmed.Length && trimmed[colon + 1] == ':'))
                return false;
            string label = trimmed.Substring(0, colon).TrimEnd();
            return IsIdentifier(label) && !Keywords.IsJavaKeyword(label);
        }

        public static bool StartsWithLowercase(string line)
        {
            string trimmed = line.TrimStart();
            return trimmed.Length > 0 && char.IsLower(trimmed[0]);
        }

        public static bool StartsWithAccessModifier(string line) => TypeModification.StartsWithAccessModifier(line);

        // "[modifiers] Type name(parameters) [throws X] [{]" or, for the class, "[modifiers] ClassName(parameters)"
        public static bool IsConstructorOrMethod(string line, string className, out string name)
        {
            name = "";
            string text = line.Trim();
            if (text.EndsWith('{'))
                text = text.Substring(0, text.Length - 1).TrimEnd();
            int throwsIndex = StringHelper.IndexOfWord(text, "throws", 0, true);
            if (throwsIndex > -1)
                text = text.Substring(0, throwsIndex).TrimEnd();
            // With the brace and the throws clause removed, the text must end at the parameter
            // list's ')'; any '=' rules out assignments and initializers such as "x = f()".
            if (!text.EndsWith(')') || text.IndexOf('=') > -1)
                return false;
            int open = PatternMatchingHelperMethods.FindOpeningBracket(text, text.Length - 1);
            if (open < 1)
                return false;
            string head = text.Substring(0, open).TrimEnd();
            int nameStart = head.Length;
            while (nameStart > 0 && (char.IsLetterOrDigit(head[nameStart - 1]) || head[nameStart - 1] == '_' || head[nameStart - 1] == '$'))
                nameStart--;
            string candidate = head.Substring(nameStart);
            if (!IsIdentifier(candidate) || Keywords.IsJavaKeyword(candidate))
                return false;
            string before = head.Substring(0, nameStart).TrimEnd();
            if (before.Length == 0)
            {
                // Nothing before the name fits only a constructor, so the name must equal
                // className, and an empty className rejects it.
                if (className.Length == 0 || candidate != className)
                    return false;
            }
            else
            {
                char last = before[before.Length - 1];
                if (!(char.IsLetterOrDigit(last) || last == '_' || last == '>' || last == ']'))
                    return false;
                string lastWord = before.Substring(before.LastIndexOfAny(new[] { ' ', '\t' }) + 1);
                // The text before the name must end like a type, as in "List<String>" or "int[]";
                // calls such as "new Foo(x)" or "return f(x)" are rejected by their last word.
                if (lastWord == "new" || lastWord == "return" || lastWord == "throw" || lastWord == "else")
                    return false;
            }
            name = candidate;
            return true;
        }

        private static bool IsIdentifier(string text)
        {
            if (text.Length == 0 || char.IsDigit(text[0]))
                return false;
            foreach (char c in text)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '$')
                    return false;
            }
            return true;
        }
    }
}
