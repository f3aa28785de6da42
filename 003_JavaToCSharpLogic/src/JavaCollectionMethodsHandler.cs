/*
 * Rewrites Java collection calls found in one line of source text into their C# forms, with
 * separate entry points for stacks and queues, maps, lists and vectors, and sets and priority
 * queues, plus a routine that retypes declarations built from a map's key, value or iterator
 * views. Each call converter gets the line as a ref string, the object name, the index
 * lineStartingIndex where that object's text begins, and the index i of the member-access dot
 * after it. It tries fixed patterns in order, usually returning after the first one that changes
 * the text. Because code and both indices are passed by ref, every insertion made here moves the
 * positions the caller goes on using. Calls with no C# counterpart are sent to
 * UnconvertedCodeReporter instead of being rewritten, and rewrites that call generated helper
 * methods register HashMapHelper.
 */
using System.Collections.Generic;

internal static partial class JavaCollectionMethodsHandler
{
    /// <summary>
    /// Converts a call on a Java Stack at index i, stopping at the first check that matches.
    /// Inherited calls with no counterpart on the C# stack are reported first. Then add and
    /// addElement become Push, the shared collection and iterable converters get a turn, peek, pop
    /// and push are renamed, and empty() becomes a Count test. Nothing is returned, so the caller
    /// sees only the rewritten code and indices.
    /// </summary>
    public static void ConvertStackAndQueueMethods(ref string code, string objectName, string explicitScopeMemberType, ref int lineStartingIndex, ref int i)
    {
        //------- stack/queue methods without a C# equivalent

        if (i < code.Length)
        {
            // The i < code.Length guard keeps the index handed to the scope test inside the
            // string. Every listed name is a Vector, List or Collection member reachable through a
            // Stack, and a match on any one of them ends this access with the text left unchanged.
            if (JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".search(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".get(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".set(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".elementAt(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".indexOf(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".lastIndexOf(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".insertElementAt(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".removeElementAt(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".removeRange(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".setElementAt(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".remove(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".subList(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".copyInto(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".toArray(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".setSize(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".trimToSize(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".firstElement(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".lastElement(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".iterator(", false, true)
                || JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".listIterator(", false, true))
            {
                // The same identifier is reported for every listed name. Returning here leaves the
                // call in Java form, so none of the later rewrites touch it.
                UnconvertedCodeReporter.Report(UnconvertedCodeIdentifiers.StackIndexing);
                return;
            }
        }

        //-------- add method -> C# Push method
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "add(", "Push("))
        {
            // Java Stack.add appends to the top of the stack, as push does, so add( maps to Push(
            // and the argument list is left alone.
            return;
        }

        //-------- addElement method -> C# Push method
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "addElement(", "Push("))
        {
            // addElement is the Vector spelling of the same append, so it also becomes Push(.
            return;
        }

        // The shared collection converter runs only after the Stack-specific add forms, so add on
        // a stack always becomes Push. A true result from it ends this method.
        if (ConvertCollectionMethods(ref code, objectName, explicitScopeMemberType, ref lineStartingIndex, ref i))
        {
            return;
        }

        // Iterable methods are tried next with the same ref indices, so any shift they make
        // reaches the caller.
        if (ConvertIterableMethods(ref code, objectName, ref lineStartingIndex, ref i))
        {
            return;
        }

        //------------ peek, pop, push
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "peek", "Peek", 0))
        {
            // peek, pop and push mean the same on both platforms and only change case. They are
            // checked only after both shared converters have declined the call.
            return;
        }
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "pop", "Pop", 0))
        {
            return;
        }
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "push", "Push", 1))
        {
            return;
        }

        //------------ empty -> Count == 0
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "empty()", "Count == 0"))
        {
            // The text now holds a Count == 0 comparison. ConvertCountEqualsZero then gets code
            // and both indices by ref to post-process it, so any positions it changes flow back to
            // the caller.
            EmptyCheckConverter.ConvertCountEqualsZero(ref code, ref lineStartingIndex, ref i);
            return;
        }
    }

    /// <summary>
    /// Converts a call on a Java map at index i. isConcurrentMap selects the concurrent names
    /// IsEmpty, GetOrAdd and TryAdd and blocks containsValue, while objectNameIsField and
    /// objectNameHasThisDot only affect how containsKey is renamed. Most checks stop at their first
    /// rewrite, but the non-concurrent putIfAbsent step and the put step fall through to the checks
    /// after them.
    /// </summary>
    public static void ConvertMapMethods(ref string code, string objectName, ref int lineStartingIndex, ref int i, bool objectNameIsField, bool objectNameHasThisDot, bool isConcurrentMap)
    {
        //------- isEmpty
        if (isConcurrentMap)
        {
            // On a concurrent map, isEmpty() becomes the IsEmpty property. If it doesn't match,
            // the Count == 0 branch is still skipped, because that branch is the else of the outer
            // test.
            if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "isEmpty()", "IsEmpty"))
            {
                return;
            }
        }
        else if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "isEmpty()", "Count == 0"))
        {
            // As in the stack converter, the Count == 0 text is handed to ConvertCountEqualsZero
            // together with the ref indices.
            EmptyCheckConverter.ConvertCountEqualsZero(ref code, ref lineStartingIndex, ref i);
            return;
        }

        //------- putIfAbsent
        if (isConcurrentMap)
        {
            // On a concurrent map, putIfAbsent keeps its arguments and is renamed to GetOrAdd.
            if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "putIfAbsent", "GetOrAdd", 2))
            {
                return;
            }
        }
        else if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".putIfAbsent(", false, true))
        {
            // The non-concurrent form is rewritten only when nothing but whitespace comes before
            // the object on this line, that is, when the call starts the statement. This matters
            // because the whole line is then replaced by an if statement.
            if (lineStartingIndex == 0 || string.IsNullOrWhiteSpace(code.Substring(0, lineStartingIndex)))
            {
                int openParenIndex = code.IndexOf('(', i);
                // A close index of -1 means no matching ')' was found, and the rewrite is skipped.
                int closeParenIndex = ParenthesesHelper.GetCloseParenthesisIndex(code, openParenIndex);
                if (closeParenIndex > -1)
                {
                    string methodArgs = ParenthesesHelper.GetTextInsideParentheses(code, openParenIndex, closeParenIndex);
                    if (methodArgs.Length > 0)
                    {
                        // Splitting only on commas outside nesting keeps an argument such as f(b,
                        // c) in one piece. Exactly two parts are required, the key and then the
                        // value.
                        List<string> inputs = JavaStringExplicitScopeMemberProvider.SplitOutsideNesting(methodArgs, ',', false);
                        if (inputs.Count == 2)
                        {
                            string key = inputs[0].Trim();
                            string value = inputs[1].Trim();
                            // The entire code string is replaced, prefixed by
                            // GetLeadingWhitespace(code). With objectName m, m.putIfAbsent(k, f(b,
                            // c)); becomes if (!m.ContainsKey(k)) m.Add(k, f(b, c));. There is no
                            // return, so the checks below still run on the new text.
                            code = JavaStringExplicitScopeMemberProvider.GetLeadingWhitespace(code) + "if (!" + objectName + ".ContainsKey(" + key + ")) " + objectName + ".Add(" + key + ", " + value + ");";
                        }
                    }
                }
            }
        }

        //------- size method -> Count property
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "size()", "Count"))
        {
            // size() is matched with its parentheses and becomes the Count property.
            return;
        }

        //------- add method
        if (isConcurrentMap)
        {
            // add becomes TryAdd on a concurrent map and Add on other maps. A failed concurrent
            // match never falls back to the Add branch.
            if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "add", "TryAdd", 2))
            {
                return;
            }
        }
        else if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "add", "Add", 2))
        {
            return;
        }

        //------- clear
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "clear", "Clear", 0))
        {
            return;
        }

        //------- contains -> ContainsValue
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "contains", "ContainsValue", 1))
        {
            // Java's contains on a Hashtable tests values, so it maps to ContainsValue rather than
            // ContainsKey.
            return;
        }

        //------- remove
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "remove", "Remove", 1))
        {
            return;
        }

        //----- putAll
        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".putAll(", false, true)
            && StringHelper.ReplaceMemberAccessSymbol(ref code, i, "putAll", HelperClasses.HashMapPutAllHelperMethodName, 1))
        {
            // The && lets the rename run only after the scope test succeeds. The call now targets
            // a generated putAll helper, so HashMapHelper is registered for output.
            HelperMethodsGenerator.AddHelperClass(HelperClassKinds.HashMapHelper);
            return;
        }

        //------- entrySet
        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".entrySet()", false, true)
            && StringHelper.ReplaceMemberAccessSymbol(ref code, i, "entrySet()", HelperClasses.HashMapEntrySetHelperMethodName + "()"))
        {
            // entrySet() is matched with its parentheses and replaced by the helper name plus (),
            // so the call keeps an empty argument list. The helper class is registered in the same
            // way.
            HelperMethodsGenerator.AddHelperClass(HelperClassKinds.HashMapHelper);
            return;
        }

        //------- containsKey
        if (objectNameHasThisDot && !objectNameIsField)
        {
            // When the object was written with this. but is not a field, containsKey( becomes
            // Contains(. In every other case it becomes ContainsKey(.
            if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "containsKey(", "Contains("))
            {
                return;
            }
        }
        else if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "containsKey(", "ContainsKey("))
        {
            return;
        }

        //------- containsValue
        if (isConcurrentMap)
        {
            if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".containsValue(", false, true))
            {
                // A concurrent map gets no rename for containsValue. The call is reported and left
                // in Java form, and returning stops later patterns from altering it.
                UnconvertedCodeReporter.Report(UnconvertedCodeIdentifiers.NoDoNetDictionaryContainsValueMethod);
                return;
            }
        }
        else if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "containsValue(", "ContainsValue("))
        {
            return;
        }

        //------- values
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "values()", "Values"))
        {
            // After values() becomes the Values property, the iterable converter runs on the new
            // obj.Values access, so a chained call after it is converted too. The index passed
            // sits just past .Values: with the dot at 10, .Values spans 10 to 16, so the index is
            // 17. That index is a local copy, so the caller's i is unchanged, while
            // lineStartingIndex is still shared by ref.
            string memberAccessNewCode = objectName + ".Values";
            int memberAccessNewCodeEndingIndex = (i + ".Values".Length);
            ConvertIterableMethods(ref code, memberAccessNewCode, ref lineStartingIndex, ref memberAccessNewCodeEndingIndex);
            return;
        }

        //------- keySet
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "keySet()", "Keys"))
        {
            // keySet() takes the same path with the Keys property. .Keys is 5 characters long, so
            // with the dot at 10 the iterable converter is pointed at index 15.
            string memberAccessNewCode = objectName + ".Keys";
            int memberAccessNewCodeEndingIndex = (i + ".Keys".Length);
            ConvertIterableMethods(ref code, memberAccessNewCode, ref lineStartingIndex, ref memberAccessNewCodeEndingIndex);
            return;
        }

        //------- elements -> Values.GetEnumerator()
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "elements", "Values.GetEnumerator", 0))
        {
            // Hashtable.elements() and keys() return enumerations, so they map to GetEnumerator on
            // Values or on Keys.
            return;
        }

        //------- keys -> Keys.GetEnumerator()
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "keys", "Keys.GetEnumerator", 0))
        {
            return;
        }

        //------- get
        if (Options.Current.UseNullOptionalWrappers && StringHelper.ReplaceMemberAccessSymbol(ref code, i, "get", "GetValueOrNull"))
        {
            // With the null-optional option on, get becomes the GetValueOrNull helper, which needs
            // HashMapHelper. Otherwise ConvertGetMethodToIndexer turns get into an indexer read,
            // receiving lineStartingIndex by value.
            HelperMethodsGenerator.AddHelperClass(HelperClassKinds.HashMapHelper);
            return;
        }
        if (StringHelper.ConvertGetMethodToIndexer(ref code, objectName, lineStartingIndex, "get"))
        {
            return;
        }

        //------- getOrDefault
        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".getOrDefault(", false, true)
            && StringHelper.ReplaceMemberAccessSymbol(ref code, i, "getOrDefault", HelperClasses.HashMapGetOrDefaultHelperMethodName))
        {
            // getOrDefault keeps its arguments and calls the generated helper, which is registered
            // as for putAll.
            HelperMethodsGenerator.AddHelperClass(HelperClassKinds.HashMapHelper);
            return;
        }

        //------- put
        StringHelper.ConvertSetMethodToIndexer(ref code, objectName, "put");

        //----- firstEntry
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "firstEntry", "First", 0))
        {
            // The put-to-indexer step just above ignores its result, so firstEntry, lastEntry and
            // reversed are still tried on the same text. They map to First, Last and Reverse.
            return;
        }

        //----- lastEntry
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "lastEntry", "Last", 0))
        {
            return;
        }

        //----- reversed
        StringHelper.ReplaceMemberAccessSymbol(ref code, i, "reversed", "Reverse", 0);
    }

    /// <summary>
    /// Converts a call on a Java List or Vector. explicitScopeMemberType is the generic argument
    /// text appended right after System.Collections.Generic.List, for example &lt;String&gt;.
    /// inAssignmentStatement allows the object to be wrapped in a cast to that List type. Most
    /// patterns return after their first rewrite, but subList and setElementAt fall through to
    /// later checks.
    /// </summary>
    public static void ConvertListMethods(ref string code, string objectName, ref int lineStartingIndex, ref int i, string explicitScopeMemberType, bool inAssignmentStatement)
    {
        //----- forEach -> ForEach
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "forEach(", "ForEach("))
        {
            return;
        }

        //----- trimToSize -> TrimExcess
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "trimToSize", "TrimExcess", 0))
        {
            // trimToSize() maps to TrimExcess() with no arguments.
            return;
        }

        //----- toArray
        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".toArray(", false, true))
        {
            // Only a toArray whose argument starts with "new " is handled here. Any other form,
            // including an empty argument list, falls through to the checks below.
            int openParenIndex = code.IndexOf('(', i);
            int closeParenIndex = ParenthesesHelper.GetCloseParenthesisIndex(code, openParenIndex);
            if (closeParenIndex > -1)
            {
                string arrayArgument = ParenthesesHelper.GetTextInsideParentheses(code, openParenIndex, closeParenIndex);
                if (arrayArgument.Length > 0 && StringUtility.StartsWith(arrayArgument, "new "))
                {
                    // With a known element type, the array argument is dropped. Without one, the
                    // array type written in the argument is kept as a typeof argument.
                    if (explicitScopeMemberType.Length > 0)
                    {
                        // 1 + closeParenIndex - i is the length from the dot through ')'. This
                        // edit lies later in the line than lineStartingIndex, so making it before
                        // the cast insertion keeps the span it measures valid.
                        code = StringUtility.ReplaceSubstring(code, i, 1 + closeParenIndex - i, ".ToArray()");
                        if (inAssignmentStatement)
                        {
                            string listConvertedCSharpType = "(System.Collections.Generic.List" + explicitScopeMemberType + ")";
                            // Inside an assignment, the object is wrapped as
                            // ((System.Collections.Generic.List<T>)obj). Example: with obj list at
                            // 4, i at 8 and <String>, the cast text is 41 characters, so both
                            // indices move by 42. lineStartingIndex becomes 46, where list now
                            // starts, and i becomes 50, the inserted ')' after it.
                            code = StringUtility.ReplaceSubstring(code, lineStartingIndex, objectName.Length, "(" + listConvertedCSharpType + objectName + ")");
                            lineStartingIndex += (1 + listConvertedCSharpType.Length);
                            i += (1 + listConvertedCSharpType.Length);
                            return;
                        }
                    }
                    else
                    {
                        // The text after "new " goes through ConvertArrayCreationType, and the
                        // result is placed inside typeof(...) as the ToArray argument.
                        string elementType = ExpressionHelper.ConvertArrayCreationType(arrayArgument.Substring("new ".Length).Trim(), 0);
                        code = StringUtility.ReplaceSubstring(code, i, 1 + closeParenIndex - i, ".ToArray(typeof(" + elementType + "))");
                    }
                    // Reached after either the uncast rewrite or the typeof rewrite. Both edits
                    // start at i, so neither index moves.
                    return;
                }
            }
        }

        //----- add -> Add or Insert
        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".add(", false, true))
        {
            // This GetTextInsideParentheses overload is given only the open paren. An empty
            // argument list, or more than two arguments, leaves add as written, and the method
            // still returns here.
            int openParenIndex = code.IndexOf('(', i);
            string methodArgs = ParenthesesHelper.GetTextInsideParentheses(code, openParenIndex);
            if (methodArgs.Length > 0)
            {
                List<string> inputs = JavaStringExplicitScopeMemberProvider.SplitOutsideNesting(methodArgs, ',', false);
                // A single argument is Java's append, which is C# Add. Two arguments are (index,
                // element), the same order C# Insert takes, so only the name changes.
                if (inputs.Count == 1)
                {
                    code = StringUtility.ReplaceSubstring(code, i, ".add".Length, ".Add");
                    return;
                }
                if (inputs.Count == 2)
                {
                    code = StringUtility.ReplaceSubstring(code, i, ".add".Length, ".Insert");
                }
            }
            return;
        }

        // The shared converters run only after List's own toArray and add forms, which take
        // priority.
        if (ConvertCollectionMethods(ref code, objectName, explicitScopeMemberType, ref lineStartingIndex, ref i))
        {
            return;
        }

        if (ConvertIterableMethods(ref code, objectName, ref lineStartingIndex, ref i))
        {
            return;
        }

        //----- getFirst, getLast, reversed
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "getFirst", "First", 0))
        {
            return;
        }
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "getLast", "Last", 0))
        {
            return;
        }
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "reversed", "Reverse", 0))
        {
            return;
        }

        //----- addFirst -> Insert(0, ...)
        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".addFirst(", false, true))
        {
            // addFirst(x) is rewritten from the object's start through its ')' as obj.Insert(0,
            // x). It needs exactly one top-level argument, and the method returns whether or not
            // the rewrite happened.
            int openParenIndex = code.IndexOf('(', i);
            int closeParenIndex = ParenthesesHelper.GetCloseParenthesisIndex(code, openParenIndex);
            if (closeParenIndex > -1)
            {
                string methodArgs = ParenthesesHelper.GetTextInsideParentheses(code, openParenIndex, closeParenIndex);
                if (JavaStringExplicitScopeMemberProvider.SplitOutsideNesting(methodArgs, ',', false).Count == 1)
                {
                    code = StringUtility.ReplaceSubstring(code, lineStartingIndex, 1 + closeParenIndex - lineStartingIndex, objectName + ".Insert(0, " + methodArgs + ")");
                }
            }
            return;
        }

        //----- addLast -> Add
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "addLast", "Add", 1))
        {
            return;
        }

        //----- removeFirst -> RemoveAt(0)
        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".removeFirst()", false, true))
        {
            // removeFirst() has no arguments, so the first ')' after i is its own. Everything from
            // the object's start through that ')' becomes obj.RemoveAt(0).
            int closeParenIndex = code.IndexOf(')', i);
            code = StringUtility.ReplaceSubstring(code, lineStartingIndex, 1 + closeParenIndex - lineStartingIndex, objectName + ".RemoveAt(0)");
            return;
        }

        //----- removeLast -> RemoveAt(Count - 1)
        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".removeLast()", false, true))
        {
            int closeParenIndex = code.IndexOf(')', i);
            // The object name appears twice in the result: list.removeLast() becomes
            // list.RemoveAt(list.Count - 1).
            code = StringUtility.ReplaceSubstring(code, lineStartingIndex, 1 + closeParenIndex - lineStartingIndex, objectName + ".RemoveAt(" + objectName + ".Count - 1)");
            return;
        }

        //----- ensureCapacity -> Capacity
        if (StringHelper.ConvertSetMethodToProperty(ref code, objectName, "ensureCapacity", "Capacity"))
        {
            // ensureCapacity becomes an assignment to the Capacity property.
            return;
        }

        //----- set
        if (StringHelper.ConvertSetMethodToIndexer(ref code, objectName, "set"))
        {
            // set(index, value) becomes an indexer assignment, and get below becomes an indexer
            // read.
            return;
        }

        //----- get
        if (StringHelper.ConvertGetMethodToIndexer(ref code, objectName, lineStartingIndex, "get"))
        {
            return;
        }

        //------- addAll -> AddRange
        if (inAssignmentStatement && explicitScopeMemberType.Length > 0)
        {
            // In an assignment with a known element type, addAll becomes AddRange and the object
            // gets the same List cast used for toArray. If this inner test fails, the plain
            // AddRange branch is still skipped, because it is the else of the outer test.
            if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".addAll(", false, true))
            {
                // .addAll and .AddRange both start at i, so searching for '(' after the rename
                // still finds the call's own paren.
                code = StringUtility.ReplaceSubstring(code, i, ".addAll".Length, ".AddRange");
                int openParenIndex = code.IndexOf('(', i);
                int closeParenIndex = ParenthesesHelper.GetCloseParenthesisIndex(code, openParenIndex);
                string arg = ParenthesesHelper.GetTextInsideParentheses(code, openParenIndex, closeParenIndex);
                // The argument text is adjusted against System.Collections.Generic.IList and the
                // element type, then written back between the parentheses.
                NamespaceHelper.ReplaceMemberAccessIfNamespaceOrAssemblyElementNameMatchesObjectName(ref arg, "System.Collections.Generic.IList", explicitScopeMemberType);
                code = StringUtility.ReplaceSubstring(code, openParenIndex + 1, closeParenIndex - openParenIndex - 1, arg);
                // The close paren is found again because writing back the argument may have
                // changed its length.
                closeParenIndex = ParenthesesHelper.GetCloseParenthesisIndex(code, openParenIndex);
                // The comparison ignores whitespace, so spaced variants also match. An empty new
                // java.util.ArrayList<>() argument becomes new
                // System.Collections.Generic.List<T>().
                if (StringUtility.RemoveWhitespace(arg) == StringUtility.RemoveWhitespace("new java.util.ArrayList<>()"))
                {
                    code = StringUtility.ReplaceSubstring(code, openParenIndex + 1, closeParenIndex - openParenIndex - 1, "new System.Collections.Generic.List" + explicitScopeMemberType + "()");
                }
                string listConvertedCSharpType = "(System.Collections.Generic.List" + explicitScopeMemberType + ")";
                // As with toArray, the object becomes ((List<T>)obj) and both indices move by one
                // plus the cast's length, which keeps lineStartingIndex on the object name. The
                // argument edits above sit later in the line, so they are unaffected.
                code = StringUtility.ReplaceSubstring(code, lineStartingIndex, objectName.Length, "(" + listConvertedCSharpType + objectName + ")");
                lineStartingIndex += (1 + listConvertedCSharpType.Length);
                i += (1 + listConvertedCSharpType.Length);
                return;
            }
        }
        else if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "addAll", "AddRange", 1))
        {
            // Outside that case, addAll is renamed to AddRange first, and only then is its
            // argument adjusted, this time against System.Collections.Generic.List.
            int openParenIndex = code.IndexOf('(', i);
            int closeParenIndex = ParenthesesHelper.GetCloseParenthesisIndex(code, openParenIndex);
            string arg = ParenthesesHelper.GetTextInsideParentheses(code, openParenIndex, closeParenIndex);
            NamespaceHelper.ReplaceMemberAccessIfNamespaceOrAssemblyElementNameMatchesObjectName(ref arg, "System.Collections.Generic.List", explicitScopeMemberType);
            code = StringUtility.ReplaceSubstring(code, openParenIndex + 1, closeParenIndex - openParenIndex - 1, arg);
            return;
        }

        //----- removeRange
        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".removeRange(", false, true))
        {
            // Java removeRange takes (from, to) with an end index, while C# RemoveRange takes
            // (index, count). The second argument goes through WorkAroundSubListClearMethodBug,
            // and its result is used as the count.
            int openParenIndex = code.IndexOf('(', i);
            string methodArgs = ParenthesesHelper.GetTextInsideParentheses(code, openParenIndex);
            if (methodArgs.Length > 0)
            {
                List<string> inputs = JavaStringExplicitScopeMemberProvider.SplitOutsideNesting(methodArgs, ',', false);
                if (inputs.Count == 2)
                {
                    string startingIndex = inputs[0].Trim();
                    string rangeOrEndingIndex = inputs[1].Trim();
                    string count = JavaTranslationOverridable.WorkAroundSubListClearMethodBug(startingIndex, rangeOrEndingIndex, out bool rangeVariableWasAdded);
                    string changedMethodArgs = startingIndex + ", " + count;
                    int closeParenIndex = ParenthesesHelper.GetCloseParenthesisIndex(code, openParenIndex);
                    // The arguments are replaced before the name. .removeRange and .RemoveRange
                    // have the same length, so neither edit moves the other's position.
                    code = StringUtility.ReplaceSubstring(code, openParenIndex + 1, closeParenIndex - openParenIndex - 1, changedMethodArgs);
                    code = StringUtility.ReplaceSubstring(code, i, ".removeRange".Length, ".RemoveRange");
                }
            }
            // A removeRange that isn't a two-argument call is left as written but still ends the
            // method.
            return;
        }

        //----- subList

        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".subList(", false, true))
        {
            // subList is rewritten only in two shapes, each with two top-level arguments: directly
            // followed by .clear(), or as the sole argument of a new ArrayList constructor. There
            // is no return, so the later checks still run.
            int openParenIndex = code.IndexOf('(', i);
            int closeParenIndex = ParenthesesHelper.GetCloseParenthesisIndex(code, openParenIndex);
            if (closeParenIndex > -1)
            {
                string subListCallArgument = ParenthesesHelper.GetTextInsideParentheses(code, openParenIndex, closeParenIndex);
                if (subListCallArgument.Length > 0)
                {
                    List<string> inputs = JavaStringExplicitScopeMemberProvider.SplitOutsideNesting(subListCallArgument, ',', false);
                    if (inputs.Count == 2 && closeParenIndex + 1 < code.Length)
                    {
                        // list.subList(a, b).clear() becomes list.RemoveRange(a, count), replacing
                        // the text from i through clear's ')'.
                        if (JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, closeParenIndex + 1, ".clear()", false, true))
                        {
                            // clear() has no arguments, so the first ')' after the subList call's
                            // close paren belongs to it.
                            int clearCloseParenIndex = code.IndexOf(')', closeParenIndex + 1);
                            string cSharpStartingIndex = inputs[0].Trim();
                            string rangeOrEndingIndex = inputs[1].Trim();
                            string cSharpCount = JavaTranslationOverridable.WorkAroundSubListClearMethodBug(cSharpStartingIndex, rangeOrEndingIndex, out bool rangeVariableWasAdded);
                            string methodArgs = cSharpStartingIndex + ", " + cSharpCount;
                            code = StringUtility.ReplaceSubstring(code, i, 1 + clearCloseParenIndex - i, ".RemoveRange(" + methodArgs + ")");
                        }
                        else if (lineStartingIndex > 0 && JavaStringExplicitScopeMemberProvider.CharAt(code, closeParenIndex + 1) == ')')
                        {
                            // Here the subList call must be followed directly by ')', which closes
                            // the constructor. The code before the object, with whitespace
                            // removed, must end in one of four constructor openings: plain or
                            // java.util-qualified ArrayList, with <> or the element type.
                            int exclusiveEndingIndex = code.IndexOf(')', closeParenIndex + 1);
                            string precedingCode = StringUtility.RemoveWhitespace(code.Substring(0, lineStartingIndex));
                            if (StringUtility.EndsWith(precedingCode, JavaKeywords.NewPlainText + "ArrayList<>(")
                                || StringUtility.EndsWith(precedingCode, JavaKeywords.NewPlainText + "java.util.ArrayList<>(")
                                || StringUtility.EndsWith(precedingCode, JavaKeywords.NewPlainText + "ArrayList" + StringUtility.RemoveWhitespace(explicitScopeMemberType) + "(")
                                || StringUtility.EndsWith(precedingCode, JavaKeywords.NewPlainText + "java.util.ArrayList" + StringUtility.RemoveWhitespace(explicitScopeMemberType) + "("))
                            {
                                // The last JavaKeywords.NewPlainText before the object marks where
                                // the constructor expression begins. From there through the
                                // constructor's ')', the text becomes obj.GetRange(start, count),
                                // with the count computed as for removeRange.
                                int newKeywordIndex = StringUtility.LastIndexOf(code, JavaKeywords.NewPlainText, lineStartingIndex);

                                string cSharpStartingIndex = inputs[0].Trim();
                                string rangeOrEndingIndex = inputs[1].Trim();
                                string cSharpCount = JavaTranslationOverridable.WorkAroundSubListClearMethodBug(cSharpStartingIndex, rangeOrEndingIndex, out bool rangeVariableWasAdded);
                                string methodArgs = cSharpStartingIndex + ", " + cSharpCount;
                                code = StringUtility.ReplaceSubstring(code, newKeywordIndex, 1 + exclusiveEndingIndex - newKeywordIndex, objectName + ".GetRange(" + methodArgs + ")");
                                // The object now starts where the constructor used to, so
                                // lineStartingIndex moves back to that point and i is set to just
                                // past the object name.
                                lineStartingIndex = newKeywordIndex;
                                i = lineStartingIndex + objectName.Length;
                            }
                        }
                    }
                }
            }
        }

        // firstElement() becomes [0] and lastElement() becomes [obj.Count - 1], both as indexers
        // placed directly after the object.
        if (i < code.Length)
        {
            //----- firstElement
            if (JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".firstElement()", false, true))
            {
                code = StringUtility.ReplaceSubstring(code, i, ".firstElement()".Length, "[0]");
                return;
            }

            //----- lastElement
            if (JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".lastElement()", false, true))
            {
                code = StringUtility.ReplaceSubstring(code, i, ".lastElement()".Length, "[" + objectName + ".Count - 1]");
                return;
            }
        }

        //------- elements
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "elements", "GetEnumerator", 0))
        {
            // elements() on a vector becomes GetEnumerator(), and addElement becomes Add.
            return;
        }

        //------- addElement
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "addElement", "Add", 1))
        {
            return;
        }

        //------- copyInto
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "copyInto", "CopyTo"))
        {
            return;
        }

        // Java setElementAt(obj, index) takes the element first. The arguments are swapped to
        // (index, obj) without renaming, and the block doesn't return, so the set-to-indexer step
        // below sees them in the order set uses.
        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".setElementAt(", false, true))
        {
            int openParenIndex = code.IndexOf('(', i);
            string methodArgs = ParenthesesHelper.GetTextInsideParentheses(code, openParenIndex);
            if (methodArgs.Length > 0)
            {
                List<string> inputs = JavaStringExplicitScopeMemberProvider.SplitOutsideNesting(methodArgs, ',', false);
                if (inputs.Count == 2)
                {
                    string obj = inputs[0].Trim();
                    string changedMethodArgs = inputs[1].Trim() + ", " + obj;
                    int closeParenIndex = ParenthesesHelper.GetCloseParenthesisIndex(code, openParenIndex);
                    code = StringUtility.ReplaceSubstring(code, openParenIndex + 1, closeParenIndex - openParenIndex - 1, changedMethodArgs);
                }
            }
        }

        //------- setElementAt
        if (StringHelper.ConvertSetMethodToIndexer(ref code, objectName, "setElementAt"))
        {
            return;
        }

        //------- elementAt
        if (StringHelper.ConvertGetMethodToIndexer(ref code, objectName, lineStartingIndex, "elementAt"))
        {
            // elementAt(index) becomes an indexer read, just as get does.
            return;
        }

        //------- removeAllElements -> Clear
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "removeAllElements", "Clear", 0))
        {
            // removeAllElements empties the vector, which is what Clear does.
            return;
        }

        //------- removeElement -> Remove
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "removeElement", "Remove", 1))
        {
            return;
        }

        //------- removeElementAt -> RemoveAt
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "removeElementAt", "RemoveAt", 1))
        {
            return;
        }

        //------- setSize
        if (StringHelper.ConvertSetMethodToProperty(ref code, objectName, "setSize", "Capacity"))
        {
            // setSize is mapped to a Capacity assignment, the same conversion used for
            // ensureCapacity.
            return;
        }

        //------- insertElementAt
        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".insertElementAt(", false, true))
        {
            // insertElementAt(obj, index) is rewritten in two edits: the arguments are swapped to
            // (index, obj), then the name becomes .Insert. The argument edit lies after the name,
            // so doing it first keeps i valid for the name replacement.
            int openParenIndex = code.IndexOf('(', i);
            string methodArgs = ParenthesesHelper.GetTextInsideParentheses(code, openParenIndex);
            if (methodArgs.Length > 0)
            {
                List<string> inputs = JavaStringExplicitScopeMemberProvider.SplitOutsideNesting(methodArgs, ',', false);
                if (inputs.Count == 2)
                {
                    string obj = inputs[0].Trim();
                    string changedMethodArgs = inputs[1].Trim() + ", " + obj;
                    int closeParenIndex = ParenthesesHelper.GetCloseParenthesisIndex(code, openParenIndex);
                    code = StringUtility.ReplaceSubstring(code, openParenIndex + 1, closeParenIndex - openParenIndex - 1, changedMethodArgs);
                    code = StringUtility.ReplaceSubstring(code, i, ".insertElementAt".Length, ".Insert");
                }
            }
            return;
        }
    }

    /// <summary>
    /// Rewrites a toArray whose argument starts with "new " to .ToArray(), dropping the array
    /// argument, and records this with ConversionFlags.MarkToArrayConverted. It returns true only
    /// after that rewrite. Any other toArray form, or no toArray at i, returns false with the text
    /// untouched.
    /// </summary>
    private static bool ConvertToArrayWithArrayArgument(ref string code, string objectName, ref int lineStartingIndex, ref int i)
    {
        if (i < code.Length && JavaStringExplicitScopeMemberProvider.JavaStringExplicitScopeBeginsAtMemberAccess(code, i, ".toArray(", false, true))
        {
            int openParenIndex = code.IndexOf('(', i);
            int closeParenIndex = ParenthesesHelper.GetCloseParenthesisIndex(code, openParenIndex);
            if (closeParenIndex > -1)
            {
                string arrayArgument = ParenthesesHelper.GetTextInsideParentheses(code, openParenIndex, closeParenIndex);
                if (arrayArgument.Length > 0 && StringUtility.StartsWith(arrayArgument, "new "))
                {
                    code = StringUtility.ReplaceSubstring(code, i, 1 + closeParenIndex - i, ".ToArray()");
                    ConversionFlags.MarkToArrayConverted();
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Retypes a declaration of ICollection, HashSet or IEnumerator when its initializer comes from
    /// a map's keySet(), values(), iterator() or listIterator(). The map variable is the last name
    /// in the call chain before that call. Its name and type strings are joined with
    /// .KeyCollection, .ValueCollection or .Enumerator. typeArguments is cleared in each such case,
    /// and if nothing matches, both refs keep their values.
    /// </summary>
    public static void ConvertArraysAliasForGenericCollection(ref string typeName, ref string typeArguments, string initializerExpression)
    {
        if (typeName == "System.Collections.Generic.ICollection" || typeName == "System.Collections.Generic.HashSet")
        {
            if (initializerExpression.Length > 0)
            {
                // keySet() is looked for before values(). The first one that yields a non-empty
                // variable and name decides the type.
                int keySetIndex = StringUtility.IndexOfExpression(initializerExpression, ".keySet()");
                if (keySetIndex > -1)
                {
                    // GetLastNameInCallChain sees only the text before .keySet(); for
                    // holder.map.keySet() it receives holder.map.
                    string lastVariable = ExpressionHelper.GetLastNameInCallChain(initializerExpression.Substring(0, keySetIndex), -1);
                    if (lastVariable.Length > 0)
                    {
                        JavaClassNamespacesCollector.MemberTypeVisitor.GetNameAndTypeStrings(lastVariable, out string objNameString, out string objTypeString, out string namespaceAndClassNameString);
                        if (objNameString.Length > 0)
                        {
                            // The type is plain concatenation of the name string, the type string
                            // and .KeyCollection.
                            typeName = objNameString + objTypeString + ".KeyCollection";
                            typeArguments = "";
                            return;
                        }
                    }
                }

                int valuesIndex = StringUtility.IndexOfExpression(initializerExpression, ".values()");
                if (valuesIndex > -1)
                {
                    string lastVariable = ExpressionHelper.GetLastNameInCallChain(initializerExpression.Substring(0, valuesIndex), -1);
                    if (lastVariable.Length > 0)
                    {
                        JavaClassNamespacesCollector.MemberTypeVisitor.GetNameAndTypeStrings(lastVariable, out string objNameString, out string objTypeString, out string namespaceAndClassNameString);
                        if (objNameString.Length > 0)
                        {
                            typeName = objNameString + objTypeString + ".ValueCollection";
                            typeArguments = "";
                            return;
                        }
                    }
                }
            }
        }
        else if (typeName == "System.Collections.Generic.IEnumerator" || typeName == "System.Collections.Generic.IEnumerator" || typeName == "System.Collections.IEnumerator")
        {
            // Only iterators whose type arguments begin with Map.Entry, qualified or not, are
            // retyped. .iterator() is tried first, and .listIterator() only when .iterator() is
            // absent.
            if (StringUtility.StartsWith(typeArguments, "<Map.Entry<") || StringUtility.StartsWith(typeArguments, "<java.util.Map.Entry<"))
            {
                if (initializerExpression.Length > 0)
                {
                    int iteratorIndex = StringUtility.IndexOfExpression(initializerExpression, ".iterator()");
                    if (iteratorIndex == -1)
                    {
                        iteratorIndex = StringUtility.IndexOfExpression(initializerExpression, ".listIterator()");
                    }
                    if (iteratorIndex > -1)
                    {
                        string lastVariable = ExpressionHelper.GetLastNameInCallChain(initializerExpression.Substring(0, iteratorIndex), -1);
                        if (lastVariable.Length > 0)
                        {
                            JavaClassNamespacesCollector.MemberTypeVisitor.GetNameAndTypeStrings(lastVariable, out string objNameString, out string objTypeString, out string namespaceAndClassNameString);
                            if (objNameString.Length > 0)
                            {
                                // The name and type strings are joined with .Enumerator, and
                                // typeArguments is emptied as in the other cases.
                                typeName = objNameString + objTypeString + ".Enumerator";
                                typeArguments = "";
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles calls on sets and priority queues: equals becomes SetEquals, and otherwise the
    /// iterable converter is tried. It returns true when either step matched and false when neither
    /// did.
    /// </summary>
    public static bool ConvertCollectionAndPriorityQueueMethods(ref string code, string objectName, ref int lineStartingIndex, ref int i)
    {
        //------- equals -> SetEquals
        if (StringHelper.ReplaceMemberAccessSymbol(ref code, i, "equals", "SetEquals", 1))
        {
            return true;
        }

        if (ConvertIterableMethods(ref code, objectName, ref lineStartingIndex, ref i))
        {
            return true;
        }
        return false;
    }
}
