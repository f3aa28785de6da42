/*
 * Rewrites Java functional-interface type names and Java stream call chains, held in one source
 * string passed by `ref`, into C# delegate types and `System.Linq`-style calls.
 * ConvertFunctionalInterfaces runs a fixed sequence of replacements. Most are direct name swaps.
 * Interfaces whose C# form depends on their type arguments are first brought to their
 * `java.util.function.` qualified spelling and then rebuilt from the bracketed arguments.
 * ConvertStreams finds stream-producing expressions, replaces each with its source, and renames
 * the calls chained after it one by one. Both methods poll `AppCore.StopRequested` and may return
 * with the string only partly converted. FunctionReplacement turns a `.name(args)` call into
 * operator form; `_g5` exposes shared pass state.
 */
using System;
using System.Collections.Generic;



internal static partial class JavaLibraryConversion
{
    /// <summary>
    /// Changes `_p0` in place through a chain of steps that each read the result of the step
    /// before. Every fully qualified `java.util.function.X` is always replaced. The bare name `X`
    /// is replaced only when `isImplicitImportOfJavaLangFunction` is true. That flag holds when
    /// Imports reports the package as implicitly imported, or when `OnlineSanityCheck.Applicable`
    /// and `Options.Current.JavaLibrariesOrNamespaces` are both set.
    /// </summary>
    public static void ConvertFunctionalInterfaces(ref string _p0)
	{
        //Convert Java's Functional Interfaces into C#-equivalents /delegates/.

        bool isImplicitImportOfJavaLangFunction = Imports.IsImplicitImportOfPackage("java.util.function") || (OnlineSanityCheck.Applicable && Options.Current.JavaLibrariesOrNamespaces);

        // Any type arguments after the name are left in place, so `Consumer<String>` ends up as
        // `System.Action<String>`. The qualified form goes first so that both spellings produce
        // identical text.
        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.Consumer", "System.Action", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "Consumer", "System.Action", true, true);

        // `BiConsumer<T, U>` keeps its two arguments and so becomes `System.Action<T, U>`; the
        // same generic delegate family covers both arities.
        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.BiConsumer", "System.Action", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "BiConsumer", "System.Action", true, true);

        // The primitive consumers take no type arguments in Java, so each maps to one closed
        // `Action` type. For example, `IntConsumer c` becomes `System.Action<int> c`.
        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.IntConsumer", "System.Action<int>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "IntConsumer", "System.Action<int>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.DoubleConsumer", "System.Action<double>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "DoubleConsumer", "System.Action<double>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.LongConsumer", "System.Action<long>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "LongConsumer", "System.Action<long>", true, true);

        if (isImplicitImportOfJavaLangFunction) 
        {
            // The bare name is widened to the qualified spelling here, so that the single loop
            // below, which searches only for the qualified form, handles both spellings.
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "ObjIntConsumer", "java.util.function.ObjIntConsumer", true, true);
		}

        // Starting at -1 makes the first search begin at index 0, because the loop searches from
        // position + 1.
        int posObjIntConsumerParameterizedValue = -1;
        // Each pass finds the next `java.util.function.ObjIntConsumer<` outside strings and
        // character literals. The rewritten text no longer contains that token, so each occurrence
        // is converted once. Searching again from position + 1 keeps the loop moving even when an
        // occurrence is left unchanged.
        while ((posObjIntConsumerParameterizedValue = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.ObjIntConsumer<", posObjIntConsumerParameterizedValue + 1, true)) > - 1)
		{
            // Returning here leaves `_p0` with every step before this point applied and none after
            // it.
            if (AppCore.StopRequested)
                return;

            // The first `<` at or after the match is the one that ends the searched token, because
            // the token itself ends in `<`.
            int indexOfLessThan = _p0.IndexOf('<', posObjIntConsumerParameterizedValue);
            // Matching the closing bracket, rather than taking the first `>`, keeps nested
            // arguments whole. If no match is found (-1), the occurrence is left untouched and the
            // search moves past it.
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // The length `1 + indexOfGreaterThan - pos` spans from the start of the qualified
                // name through the closing `>`. For example,
                // `java.util.function.ObjIntConsumer<String>` becomes `System.Action<String,
                // int>`, with the Java object parameter kept first and the primitive appended.
                _p0 = StringHelper.ReplaceAt(_p0, posObjIntConsumerParameterizedValue, 1 + indexOfGreaterThan - posObjIntConsumerParameterizedValue, "System.Action<" + parameterizedValue + ", int>");
            }
        }

        if (isImplicitImportOfJavaLangFunction)
		{
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "ObjDoubleConsumer", "java.util.function.ObjDoubleConsumer", true, true);
        }

        int posObjDoubleConsumerParameterizedValue = -1;
        while ((posObjDoubleConsumerParameterizedValue = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.ObjDoubleConsumer<", posObjDoubleConsumerParameterizedValue + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posObjDoubleConsumerParameterizedValue);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // Same scheme with `double` appended: `java.util.function.ObjDoubleConsumer<Foo>`
                // becomes `System.Action<Foo, double>`.
                _p0 = StringHelper.ReplaceAt(_p0, posObjDoubleConsumerParameterizedValue, 1 + indexOfGreaterThan - posObjDoubleConsumerParameterizedValue, "System.Action<" + parameterizedValue + ", double>");
            }
        }

        if (isImplicitImportOfJavaLangFunction)
		{
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "ObjLongConsumer", "java.util.function.ObjLongConsumer", true, true);
        }

        int posObjLongConsumerParameterizedValue = -1;
        while ((posObjLongConsumerParameterizedValue = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.ObjLongConsumer<", posObjLongConsumerParameterizedValue + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posObjLongConsumerParameterizedValue);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // Same scheme with `long` appended: `java.util.function.ObjLongConsumer<Foo>`
                // becomes `System.Action<Foo, long>`.
                _p0 = StringHelper.ReplaceAt(_p0, posObjLongConsumerParameterizedValue, 1 + indexOfGreaterThan - posObjLongConsumerParameterizedValue, "System.Action<" + parameterizedValue + ", long>");
            }
        }

        // `Predicate<T>` keeps its argument and becomes `System.Predicate<T>`.
        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.Predicate", "System.Predicate", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "Predicate", "System.Predicate", true, true);

        // The qualified and bare spellings of the primitive predicates get different target texts.
        // The qualified `java.util.function.IntPredicate` gives `System.Func<int, boolean>`, while
        // the bare `IntPredicate` gives `System.Predicate<int>`.
        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.IntPredicate", "System.Func<int, boolean>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "IntPredicate", "System.Predicate<int>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.DoublePredicate", "System.Func<double, boolean>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "DoublePredicate", "System.Predicate<double>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.LongPredicate", "System.Func<long, boolean>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "LongPredicate", "System.Predicate<long>", true, true);

        if (isImplicitImportOfJavaLangFunction) 
        {
            // Bare `BiPredicate` is widened first, so the loop below sees every use in qualified
            // form.
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "BiPredicate", "java.util.function.BiPredicate", true, true);
        }

        int posBiPredicateParameterization = -1;
        while ((posBiPredicateParameterization = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.BiPredicate<", posBiPredicateParameterization + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posBiPredicateParameterization);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // The two Java type arguments are kept and a result type is appended. For example,
                // `java.util.function.BiPredicate<A, B>` becomes `System.Func<A, B, boolean>`.
                _p0 = StringHelper.ReplaceAt(_p0, posBiPredicateParameterization, 1 + indexOfGreaterThan - posBiPredicateParameterization, "System.Func<" + parameterizedValue + ", boolean>");
            }
        }

        // `Supplier<T>` becomes `System.Func<T>`: a zero-argument `Func` whose only type argument
        // is the result.
        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.Supplier", "System.Func", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "Supplier", "System.Func", true, true);

        // The primitive suppliers take no type arguments, so each maps to one fixed `Func` with
        // only a result type.
        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.BooleanSupplier", "System.Func<boolean>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "BooleanSupplier", "System.Func<boolean>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.IntSupplier", "System.Func<int>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "IntSupplier", "System.Func<int>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.DoubleSupplier", "System.Func<double>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "DoubleSupplier", "System.Func<double>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.LongSupplier", "System.Func<long>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "LongSupplier", "System.Func<long>", true, true);

        if (isImplicitImportOfJavaLangFunction) 
        {
            // Widened to the qualified form so the loop below, which repeats the single type
            // argument, sees every use.
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "BinaryOperator", "java.util.function.BinaryOperator", true, true);
		}

        int posBinaryOperatorParameterization = -1;
        while ((posBinaryOperatorParameterization = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.BinaryOperator<", posBinaryOperatorParameterization + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posBinaryOperatorParameterization);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // The one type argument is written three times, for both operands and the result.
                // For example, `BinaryOperator<Integer>` becomes `System.Func<Integer, Integer,
                // Integer>`. Because the whole bracketed text is copied,
                // `BinaryOperator<List<String>>` yields `List<String>` in all three places.
                _p0 = StringHelper.ReplaceAt(_p0, posBinaryOperatorParameterization, 1 + indexOfGreaterThan - posBinaryOperatorParameterization, "System.Func<" + parameterizedValue + ", " + parameterizedValue + ", " + parameterizedValue + ">");
            }
        }

        if (isImplicitImportOfJavaLangFunction) 
        {
			_p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "UnaryOperator", "java.util.function.UnaryOperator", true, true);
		}

        int posUnaryOperatorParameterization = -1;
        while ((posUnaryOperatorParameterization = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.UnaryOperator<", posUnaryOperatorParameterization + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posUnaryOperatorParameterization);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // The one type argument is written twice, for operand and result. For example,
                // `UnaryOperator<String>` becomes `System.Func<String, String>`.
                _p0 = StringHelper.ReplaceAt(_p0, posUnaryOperatorParameterization, 1 + indexOfGreaterThan - posUnaryOperatorParameterization, "System.Func<" + parameterizedValue + ", " + parameterizedValue + ">");
            }
        }

        // The primitive operators have fixed signatures, so no argument parsing is needed. For
        // example, `IntBinaryOperator` becomes `System.Func<int, int, int>`.
        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.DoubleBinaryOperator", "System.Func<double, double, double>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "DoubleBinaryOperator", "System.Func<double, double, double>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.DoubleUnaryOperator", "System.Func<double, double>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "DoubleUnaryOperator", "System.Func<double, double>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.IntBinaryOperator", "System.Func<int, int, int>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "IntBinaryOperator", "System.Func<int, int, int>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.IntUnaryOperator", "System.Func<int, int>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "IntUnaryOperator", "System.Func<int, int>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.LongBinaryOperator", "System.Func<long, long, long>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "LongBinaryOperator", "System.Func<long, long, long>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.LongUnaryOperator", "System.Func<long, long>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "LongUnaryOperator", "System.Func<long, long>", true, true);

        // `Function<T, R>` and `BiFunction<T, U, R>` keep their arguments in Java order, which
        // already matches `Func`'s order of inputs followed by result.
        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.Function", "System.Func", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "Function", "System.Func", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.BiFunction", "System.Func", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "BiFunction", "System.Func", true, true);

        if (isImplicitImportOfJavaLangFunction) 
        {
			_p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "IntFunction", "java.util.function.IntFunction", true, true);
        }

        int posIntFunctionParameterization = -1;
        while ((posIntFunctionParameterization = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.IntFunction<", posIntFunctionParameterization + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posIntFunctionParameterization);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // The primitive input is put in front of the single Java type argument, which is
                // the result. For example, `IntFunction<String>` becomes `System.Func<int,
                // String>`.
                _p0 = StringHelper.ReplaceAt(_p0, posIntFunctionParameterization, 1 + indexOfGreaterThan - posIntFunctionParameterization, "System.Func<int, " + parameterizedValue + ">");
            }
        }

        if (isImplicitImportOfJavaLangFunction) 
        {
			_p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "DoubleFunction", "java.util.function.DoubleFunction", true, true);
        }

        int posDoubleFunctionParameterization = -1;
        while ((posDoubleFunctionParameterization = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.DoubleFunction<", posDoubleFunctionParameterization + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posDoubleFunctionParameterization);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // Same scheme: `DoubleFunction<R>` becomes `System.Func<double, R>`.
                _p0 = StringHelper.ReplaceAt(_p0, posDoubleFunctionParameterization, 1 + indexOfGreaterThan - posDoubleFunctionParameterization, "System.Func<double, " + parameterizedValue + ">");
            }
        }

        if (isImplicitImportOfJavaLangFunction) 
        {
			_p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "LongFunction", "java.util.function.LongFunction", true, true);
        }

        int posLongFunctionParameterization = -1;
        while ((posLongFunctionParameterization = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.LongFunction<", posLongFunctionParameterization + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posLongFunctionParameterization);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // Same scheme: `LongFunction<R>` becomes `System.Func<long, R>`.
                _p0 = StringHelper.ReplaceAt(_p0, posLongFunctionParameterization, 1 + indexOfGreaterThan - posLongFunctionParameterization, "System.Func<long, " + parameterizedValue + ">");
            }
        }

        // Each primitive-to-primitive function maps to a fixed two-argument `Func`, with the input
        // type first and the output type second.
        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.DoubleToIntFunction", "System.Func<double, int>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "DoubleToIntFunction", "System.Func<double, int>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.DoubleToLongFunction", "System.Func<double, long>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "DoubleToLongFunction", "System.Func<double, long>", true, true);
        
        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.IntToDoubleFunction", "System.Func<int, double>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "IntToDoubleFunction", "System.Func<int, double>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.IntToLongFunction", "System.Func<int, long>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "IntToLongFunction", "System.Func<int, long>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.LongToDoubleFunction", "System.Func<long, double>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "LongToDoubleFunction", "System.Func<long, double>", true, true);

        _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "java.util.function.LongToIntFunction", "System.Func<long, int>", true, true);
        if (isImplicitImportOfJavaLangFunction)
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "LongToIntFunction", "System.Func<long, int>", true, true);

        if (isImplicitImportOfJavaLangFunction)
		{
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "ToDoubleBiFunction", "java.util.function.ToDoubleBiFunction", true, true);
		}

        int posToDoubleBiFunctionParameterization = -1;
        while ((posToDoubleBiFunctionParameterization = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.ToDoubleBiFunction<", posToDoubleBiFunctionParameterization + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posToDoubleBiFunctionParameterization);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                _p0 = StringHelper.ReplaceAt(_p0, posToDoubleBiFunctionParameterization, 1 + indexOfGreaterThan - posToDoubleBiFunctionParameterization, "System.Func<" + parameterizedValue + ", double>");
            }
        }

        if (isImplicitImportOfJavaLangFunction) 
        {
			_p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "ToDoubleFunction", "java.util.function.ToDoubleFunction", true, true);
		}

        int posToDoubleFunctionParameterization = -1;
        while ((posToDoubleFunctionParameterization = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.ToDoubleFunction<", posToDoubleFunctionParameterization + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posToDoubleFunctionParameterization);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                _p0 = StringHelper.ReplaceAt(_p0, posToDoubleFunctionParameterization, 1 + indexOfGreaterThan - posToDoubleFunctionParameterization, "System.Func<" + parameterizedValue + ", double>");
            }
        }

        if (isImplicitImportOfJavaLangFunction) 
        {
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "ToIntBiFunction", "java.util.function.ToIntBiFunction", true, true);
        }

        int posToIntBiFunctionParameterization = -1;
        while ((posToIntBiFunctionParameterization = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.ToIntBiFunction<", posToIntBiFunctionParameterization + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posToIntBiFunctionParameterization);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // For example, `ToIntBiFunction<A, B>` becomes `System.Func<A, B, int>`.
                _p0 = StringHelper.ReplaceAt(_p0, posToIntBiFunctionParameterization, 1 + indexOfGreaterThan - posToIntBiFunctionParameterization, "System.Func<" + parameterizedValue + ", int>");
            }
        }

        if (isImplicitImportOfJavaLangFunction) 
        {
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "ToIntFunction", "java.util.function.ToIntFunction", true, true);
        }

        int posToIntFunctionParameterization = -1;
        while ((posToIntFunctionParameterization = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.ToIntFunction<", posToIntFunctionParameterization + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posToIntFunctionParameterization);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // For example, `ToIntFunction<Foo>` becomes `System.Func<Foo, int>`.
                _p0 = StringHelper.ReplaceAt(_p0, posToIntFunctionParameterization, 1 + indexOfGreaterThan - posToIntFunctionParameterization, "System.Func<" + parameterizedValue + ", int>");
            }
        }

        if (isImplicitImportOfJavaLangFunction) 
        {
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "ToLongBiFunction", "java.util.function.ToLongBiFunction", true, true);
        }

        int posToLongBiFunctionParameterization = -1;
        while ((posToLongBiFunctionParameterization = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.ToLongBiFunction<", posToLongBiFunctionParameterization + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posToLongBiFunctionParameterization);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // For example, `ToLongBiFunction<A, B>` becomes `System.Func<A, B, long>`.
                _p0 = StringHelper.ReplaceAt(_p0, posToLongBiFunctionParameterization, 1 + indexOfGreaterThan - posToLongBiFunctionParameterization, "System.Func<" + parameterizedValue + ", long>");
            }
        }

        if (isImplicitImportOfJavaLangFunction) 
        {
            _p0 = Common.ReplaceTokenOutsideStringsAndChars(_p0, "ToLongFunction", "java.util.function.ToLongFunction", true, true);
        }

        int posToLongFunctionParameterization = -1;
        while ((posToLongFunctionParameterization = Common.IndexOfTokenOutsideStringsAndChars(_p0, "java.util.function.ToLongFunction<", posToLongFunctionParameterization + 1, true)) > - 1)
		{
            if (AppCore.StopRequested)
                return;

            int indexOfLessThan = _p0.IndexOf('<', posToLongFunctionParameterization);
            int indexOfGreaterThan = Brackets.IndexOfClosingCharacter(_p0, indexOfLessThan);
            if (indexOfGreaterThan > -1) 
            {
                string parameterizedValue = Brackets.GetTextBetween(_p0, indexOfLessThan, indexOfGreaterThan);
                // For example, `ToLongFunction<Foo>` becomes `System.Func<Foo, long>`. This is the
                // last step, so after it no `java.util.function.` name with a handled interface
                // remains outside strings, except where a closing bracket was not found.
                _p0 = StringHelper.ReplaceAt(_p0, posToLongFunctionParameterization, 1 + indexOfGreaterThan - posToLongFunctionParameterization, "System.Func<" + parameterizedValue + ", long>");
            }
        }
    }

    /// <summary>
    /// Rewrites `_p0` in place. For each stream pattern, every match outside strings and character
    /// literals is examined. If a call whose name is in `_g297` directly follows the stream
    /// expression, the expression is replaced by its stream text and the whole chained call
    /// sequence is renamed. A stream expression with no recognised call after it is left as
    /// written.
    /// </summary>
    public static void ConvertStreams(ref string _p0)
    {
        // Patterns are processed one after another over the whole string. Text converted for an
        // earlier pattern is already rewritten when later patterns are searched.
        foreach(var streamPattern in Copyright_LorriVik_g296)
        {
            int idx = -1;
            // Searches from `idx + 1` so that the loop advances even when a match is skipped with
            // `continue` or left unchanged.
            while ((idx = Common.IndexOfOutsideStringsAndChars(_p0, streamPattern, idx + 1, true)) > -1)
            {
                if (AppCore.StopRequested)
                    return;

                string streamText;
                int startIdx;
                int endIdx;
                // Array streams: the single argument, the array, becomes the stream text.
                // Replacing from the pattern start through the matching `)` turns
                // `Arrays.stream(nums)` into `nums`.
                if (StringHelper.EndsWithOrdinal(streamPattern, "java.util.Arrays.stream(") || StringHelper.EndsWithOrdinal(streamPattern, "Arrays.stream(")) 
                {
                    int posOfOpenParen = _p0.IndexOf('(', idx);
                    // An unmatched parenthesis ends the whole method, not just this match. All
                    // later matches and patterns stay unconverted.
                    endIdx = Brackets.IndexOfMatchingCloseCharacter(_p0, posOfOpenParen);
                    if (endIdx == -1)
                        return;
                    string rangeArgs = Brackets.GetTextBetween(_p0, posOfOpenParen, endIdx);
                    // Empty calls and calls with more than one top-level argument, such as a
                    // ranged `Arrays.stream(arr, 1, 3)`, are skipped unchanged. Only a split on
                    // top-level commas counts as more than one argument.
                    if (rangeArgs.Length == 0 || Common.Split(rangeArgs, ',', false).Count != 1) 
                    {
                        continue;
                    }

                    streamText = rangeArgs;
                    startIdx = idx;
                } 
                else if (StringHelper.EndsWithOrdinal(streamPattern, ".range(")) 
                {
                    // Range streams: the two arguments are rebuilt into an `Enumerable.Range`
                    // call. Any other argument count is skipped.
                    int posOfOpenParen = _p0.IndexOf('(', idx);
                    endIdx = Brackets.IndexOfMatchingCloseCharacter(_p0, posOfOpenParen);
                    if (endIdx == -1)
                        return;
                    string rangeArgs = Brackets.GetTextBetween(_p0, posOfOpenParen, endIdx);
                    // An empty argument list is skipped before splitting.
                    if (rangeArgs.Length == 0)
                    {
                        continue;
                    }

                    var args = Common.Split(rangeArgs, ',', false);
                    // Exactly two comma-separated arguments, a start and an end, are required.
                    // `Enumerable.Range` needs both.
                    if (args.Count != 2) 
                    {
                        continue;
                    }

                    string start = args[0].Trim();
                    string count = args[1].Trim();
                    bool hasLiteralSuffix;
                    // The second argument is passed to `RangeConversion.AdjustCount` together with
                    // the start. The value written out is whatever that method returns, not the
                    // raw second argument.
                    string adjustedCount = RangeConversion.AdjustCount(start, count, out hasLiteralSuffix);
                    // For arguments `0, n`, the stream text is `System.Linq.Enumerable.Range(0, `
                    // followed by AdjustCount's result and `)`. Like the array case, the
                    // replacement starts at the pattern match.
                    streamText = "System.Linq.Enumerable.Range(" + args[0].Trim() + ", " + adjustedCount + ")";
                    startIdx = idx;
                } 
                else 
                {
                    // Here the end is the first `)` after the match, not the matching bracket. The
                    // stream text comes from `Parentheses.SubstringBetweenParentheses` starting
                    // just after the match position.
                    endIdx = _p0.IndexOf(')', idx);
                    string splitText = Parentheses.SubstringBetweenParentheses(_p0, idx + 1);
                    if (splitText.Length == 0) 
                    {
                        continue;
                    }

                    streamText = splitText;
                    // The replaced span starts where that text first occurs at or after the match.
                    // So only the region from that text through `endIdx` is overwritten, and the
                    // matched pattern before it is kept.
                    startIdx = StringHelper.IndexOfSubstring(_p0, streamText, idx);
                }

                // Nothing is written unless the stream expression is directly followed by a `.`
                // call.
                if (endIdx + 1 < _p0.Length && Common.CharAt(_p0, endIdx + 1) == '.')
                {
                    string streamFunctionName = Identifiers.GetStringBeforeTokenOrCharacter(_p0, endIdx + 2);
                    // Only names in `_g297` start a conversion. Any other call leaves the whole
                    // stream expression as written.
                    if (streamFunctionName.Length > 0 && _g297.Contains(streamFunctionName)) 
                    {
                        int posOfStreamFunctionName = StringHelper.IndexOfOrdinal(_p0, streamFunctionName, endIdx + 2) + streamFunctionName.Length;
                        // The name must be immediately followed by `(`, so that a field or
                        // property access after the dot is not treated as a stream call.
                        if (Common.CharAt(_p0, posOfStreamFunctionName) == '(') 
                        {
                            // This is the first write to `_p0` for this match. For example,
                            // `Arrays.stream(nums).filter(p).count()` becomes
                            // `nums.filter(p).count()` here, and then `nums.Where(p).Count()`
                            // after the loop below.
                            _p0 = StringHelper.ReplaceAt(_p0, startIdx, 1 + endIdx - startIdx, streamText);
                            // The name is located again in the shortened string, searching from
                            // just after the inserted stream text.
                            int posOfStreamFunction = StringHelper.IndexOfOrdinal(_p0, streamFunctionName, startIdx + streamText.Length);

                            string functionName = streamFunctionName;
                            bool convertFunction = true;
                            // Each pass renames the current call. It then moves to the next
                            // `.name(` in the chain and stops at the first link that is not a
                            // parenthesised call.
                            while (convertFunction)
                            {
                                // Names not listed here are left as written, but the loop still
                                // continues past them to later calls in the chain.
                                switch (functionName) 
                                {
                                    case "allMatch":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "All");
                                        break;
                                    case "anyMatch":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Any");
                                        break;
                                    case "average":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Average");
                                        break;
                                    // `collect` is rewritten only for a single `toList()` or
                                    // `toMap(...)` collector. Otherwise it stays as written and
                                    // Collectors support is registered.
                                    case "collect":
                                        {
                                            int posOfOpenParen = _p0.IndexOf('(', posOfStreamFunction);
                                            int posOfCloseParen = Brackets.IndexOfMatchingCloseCharacter(_p0, posOfOpenParen);
                                            if (posOfCloseParen == -1)
                                                return;
                                            string collectParameters = Brackets.GetTextBetween(_p0, posOfOpenParen, posOfCloseParen);
                                            if (collectParameters.Length > 0 && Common.Split(collectParameters, ',', false).Count == 1) 
                                            {   // 1 parameter (2 parameters with a Collector are not supported)
                                                if (StringHelper.EndsWithOrdinal(collectParameters, "toList()")) 
                                                {
                                                    // The whole `collect(...)` call is replaced. For
                                                    // example, `collect(Collectors.toList())` becomes
                                                    // `ToList()`.
                                                    _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, 1 + posOfCloseParen - posOfStreamFunction, "ToList()");
                                                    // This `break` leaves the switch, so the
                                                    // `AssemblyCharacteristics.Uses` call below is
                                                    // skipped for a converted `toList`.
                                                    break;
                                                } 
                                                else if (collectParameters.EndsWith(')')) 
                                                {
                                                    // Despite its name, this variable holds the index of
                                                    // the `(` that matches the final `)` of the single
                                                    // argument, so the text before it is the collector's
                                                    // name.
                                                    int posOfCloseparen = Brackets.GetIndexOfMatchingOpenCharacter(collectParameters, collectParameters.Length - 1);
                                                    // Trailing whitespace is trimmed so that
                                                    // `Collectors.toMap (f)` is also recognised.
                                                    if (posOfCloseparen > -1 && StringHelper.EndsWithOrdinal(collectParameters.Substring(0, posOfCloseparen).TrimEnd(), "toMap")) 
                                                    {
                                                        // convert toMap(...) => toDictionary(...)
                                                        string lambdaExpression = Brackets.GetTextBetween(collectParameters, posOfCloseparen, collectParameters.Length - 1); // lambda expression /requirement: the key with a delegate/
                                                        // The collector's own arguments are moved into
                                                        // `ToDictionary`. For example,
                                                        // `collect(Collectors.toMap(k -> k.id))` becomes
                                                        // `ToDictionary(k -> k.id)`.
                                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, 1 + posOfCloseParen - posOfStreamFunction, "ToDictionary(" + lambdaExpression + ")");
                                                        break;
                                                    }
                                                }
                                            }

                                            // Reached for every `collect` that was not converted
                                            // above, including two-argument forms and empty
                                            // argument lists.
                                            AssemblyCharacteristics.Uses(Packages.JavaStreamCollectors);
                                            break;
                                        }
                                    case "concat":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Concat");
                                        break;
                                    case "count":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Count");
                                        break;
                                    case "distinct":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Distinct");
                                        break;
                                    case "filter":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Where");
                                        break;
                                    case "findAny":
                                    // `findAny` and `findFirst` both become `First`, so any
                                    // ordering guarantees of `findAny` are not distinguished.
                                    case "findFirst": 
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "First");
                                        break;
                                    case "forEach":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "ForEach");
                                        break;
                                    case "limit":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Take");
                                        break;
                                    case "mapToInt":
                                    case "mapToLong":
                                    case "map":
                                    case "mapToDouble":
                                        // All four mapping calls become `Select`; the primitive
                                        // target type of the `mapToX` forms is not recorded.
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Select");
                                        break;
                                    case "max":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Max");
                                        break;
                                    case "min":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Min");
                                        break;
                                    case "parallel":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "AsParallel");
                                        break;
                                    // A zero-seeded sum is collapsed to `Sum()`. Every other
                                    // `reduce` is renamed to `Aggregate` with its arguments
                                    // untouched.
                                    case "reduce":
                                        {
                                            int posOfOpenParen = _p0.IndexOf('(', posOfStreamFunction);
                                            int posOfCloseParen = Brackets.IndexOfMatchingCloseCharacter(_p0, posOfOpenParen);
                                            if (posOfCloseParen == -1)
                                                return;
                                            string parameters = Brackets.GetTextBetween(_p0, posOfOpenParen, posOfCloseParen);
                                            var reduceParams = Common.Split(parameters, ',', false);
                                            if (reduceParams.Count == 2) 
                                            {
                                                string firstParam = reduceParams[0].Trim();
                                                // Only the literal seeds `0` and `0.0` qualify; `0L`
                                                // or `0d` fall through to `Aggregate`.
                                                if (firstParam == "0" || firstParam == "0.0")
                                                {
                                                    if (StringHelper.EndsWithOrdinal(reduceParams[1].Trim(), ".sum")) 
                                                    {
                                                        // The whole call is replaced. For example,
                                                        // `reduce(0, Integer.sum)` becomes `Sum()`, because
                                                        // the second argument ends with `.sum`.
                                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, 1 + posOfCloseParen - posOfStreamFunction, "Sum()");
                                                        break;
                                                    }
                                                }
                                            }

                                            _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Aggregate");
                                            break;
                                        }
                                    case "skip":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Skip");
                                        break;
                                    // `sorted()` with no comparator gets an identity key, so that
                                    // `OrderBy` has the selector it needs. `sorted(cmp)` is only
                                    // renamed, and its argument is kept.
                                    case "sorted":
                                        {
                                            int posOfOpenParen = _p0.IndexOf('(', posOfStreamFunction);
                                            int posOfCloseParen = Brackets.IndexOfMatchingCloseCharacter(_p0, posOfOpenParen);
                                            if (posOfCloseParen == -1)
                                                return;
                                            string parameters = Brackets.GetTextBetween(_p0, posOfOpenParen, posOfCloseParen);
                                            if (parameters.Length == 0) 
                                            {
                                                // For example, `sorted()` becomes `OrderBy(c -> c)`.
                                                // The lambda uses `->`, the same arrow the other
                                                // converted calls keep from their Java arguments.
                                                _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, 1 + posOfCloseParen - posOfStreamFunction, "OrderBy(c -> c)");
                                                break;
                                            }

                                            _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "OrderBy");
                                            break;
                                        }
                                    case "sum":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "Sum");
                                        break;
                                    case "toArray":
                                        _p0 = StringHelper.ReplaceAt(_p0, posOfStreamFunction, functionName.Length, "ToArray");
                                        break;
                                }

                                // `posOfStreamFunction` still points at the start of the current
                                // (possibly renamed) call. So the first `(` after it opens that
                                // call's own argument list, and the matching `)` ends it.
                                int idxOfOpenParen = _p0.IndexOf('(', posOfStreamFunction);
                                int idxOfCloseParen = Brackets.IndexOfMatchingCloseCharacter(_p0, idxOfOpenParen);
                                // As elsewhere, an unmatched bracket ends the whole method.
                                if (idxOfCloseParen == -1)
                                    return;
                                if (idxOfCloseParen + 1 < _p0.Length && Common.CharAt(_p0, idxOfCloseParen + 1) == '.')
                                {
                                    // The identifier after `).` becomes the next call to convert.
                                    functionName = Identifiers.GetStringBeforeTokenOrCharacter(_p0, idxOfCloseParen + 2);
                                    // An empty name means the text after the dot is not an
                                    // identifier, so the chain ends after this pass.
                                    if (functionName.Length == 0)
                                        convertFunction = false;
                                    posOfStreamFunction = StringHelper.IndexOfOrdinal(_p0, functionName, idxOfCloseParen + 2);
                                    int posOfTokenAfterDot = posOfStreamFunction + functionName.Length;
                                    // A name at the very end of the string, or not followed by
                                    // `(`, is a member access rather than a call, so conversion
                                    // stops there.
                                    if (posOfTokenAfterDot == _p0.Length || Common.CharAt(_p0, posOfTokenAfterDot) != '(')
                                        convertFunction = false;
                                } 
                                else 
                                {
                                    // No dot after the call means the chain has ended.
                                    convertFunction = false;
                                }

                                // Checked once per chain link, so a stop request is honoured even
                                // inside a long chain.
                                if (AppCore.StopRequested)
                                    return;
                            } // end while loop
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds one rule that turns a `.name(args)` call into operator form: a function name, the
    /// replacement text, and the number of arguments the call must have. Apply performs the rewrite
    /// when the text at a given position matches the rule; otherwise it leaves the string and
    /// positions untouched.
    /// </summary>
    private sealed class FunctionReplacement
    {
        private readonly string functionName;
        private readonly string replacement;
        private readonly int expectedArgCount;

        public FunctionReplacement(string functionName, string replacement, int expectedArgCount)
        {
            this.functionName = functionName;
            this.replacement = replacement;
            this.expectedArgCount = expectedArgCount;
        }

        /// <summary>
        /// `position` must point at the `.` before the function name, and `posOfFunction` at the
        /// start of the region to replace. `operand` is the text placed around the replacement.
        /// Both positions are `ref`, and only the zero-argument case moves them.
        /// </summary>
        public void Apply(ref string _p0, string operand, ref int posOfFunction, ref int position)
		{
			// All three checks must pass. `position` must be inside the string, `.name` must match
			// there, and the character right after the name must be `(`. This rejects longer names
			// such as `.addAll` for `add`.
			if (position < _p0.Length && Common.MatchesAt(_p0, position, "." + functionName, false, true) && Common.CharAt(_p0, position + 1 + functionName.Length) == '(')
			{
				int openParen = _p0.IndexOf('(', position);
				int closeParen = Brackets.IndexOfMatchingCloseCharacter(_p0, openParen);
				// An unmatched `(` leaves the text unchanged.
				if (closeParen == -1)
					return;
				string args = Brackets.GetTextBetween(_p0, openParen, closeParen);

				if (args.Length == 0)
				{
					// An empty call is rewritten only for a rule expecting no arguments. A rule
					// expecting one or more arguments does nothing when the call is empty.
					if (expectedArgCount == 0) 
					{
						// The replacement is written before the operand. For example, with
						// replacement `-` and operand `x`, the region `x.negate()` becomes `-x`.
						_p0 = StringHelper.ReplaceAt(_p0, posOfFunction, 1 + closeParen - posOfFunction, replacement + operand);

						// Both positions are advanced by the replacement's length, because that
						// text was inserted before them.
						posOfFunction = posOfFunction + replacement.Length;
						position = position + replacement.Length;
						return;
					}
				}
				else 
				{
					// The split is on top-level commas, so commas inside nested calls or generics
					// do not change the count.
					List<string> parameters = Common.Split(args, ',', false);

					// When the count differs from `expectedArgCount`, nothing is rewritten. Only
					// the first argument is ever written into the result.
					if (parameters.Count == expectedArgCount) 
					{
						string firstParam = parameters[0].Trim();

						if (Expressions.NeedsParentheses(firstParam)) 
						{
							// A first argument that `Expressions.NeedsParentheses` flags is
							// wrapped. For example, with replacement `+` and operand `a`, `a.add(b
							// - c)` becomes `a + (b - c)`.
							_p0 = StringHelper.ReplaceAt(_p0, posOfFunction, 1 + closeParen - posOfFunction, operand + " " + replacement + " (" + firstParam + ")");
							return;
						}

						// Otherwise the argument is written bare. For example, `a.add(b)` becomes
						// `a + b`. In both argument cases `posOfFunction` and `position` keep
						// their old values.
						_p0 = StringHelper.ReplaceAt(_p0, posOfFunction, 1 + closeParen - posOfFunction, operand + " " + replacement + " " + firstParam);
						return;
					}
				}
			}
		}
    }

    private sealed partial class FunctionConversion
    {
        /// <summary>
        /// These fields store the function name, replacement text and expected argument count
        /// passed to the constructor; they are set once there and are read-only afterwards.
        /// </summary>
        private readonly string functionName;
        private readonly string replacement;
        private readonly int expectedArgCount;

        public FunctionConversion(string functionName, string replacement, int expectedArgCount)
        {
            this.functionName = functionName;
            this.replacement = replacement;
            this.expectedArgCount = expectedArgCount;
        }
    }
}

/// <summary>The pass state: the statement being converted and the Free Edition state of AppCore.</summary>
internal static class _g5
{
    // the pass state read through `_g5`: the statement being converted and the Free Edition state of AppCore
    // the current statement, without its trailing comment
    internal static string _g7 = "";

    // the line being processed, kept to find what makes a conversion hang
    internal static string _g8 = "";

    /// <summary>
    /// Read from `AppCore.IsFreeEdition` on every access rather than cached, so it always reflects
    /// the current value.
    /// </summary>
    internal static bool _g10 => AppCore.IsFreeEdition;

    /// <summary>
    /// True exactly when `CodeInserter.IsFileConversion` is false at the time of reading.
    /// </summary>
    internal static bool _g14 => !CodeInserter.IsFileConversion;
}
