/*
 * Converts Java source text to C# line by line, with one _g2119 state object carrying context
 * across lines. ConvertFragment and ConvertLambdaBody set the static sharedState around a nested
 * Execute call, so a fragment reuses its parent's state; each clears it again in finally. For a
 * whole file, Execute may prepend the default package, then resets the per-file registries through
 * FileConversionReset before walking the lines. After the walk it may append a closing brace, and
 * it places the using lines ahead of the output.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>This logic converts Java to C#</summary>
public static partial class MainPass
{
	/// <summary>
	/// Set only while ConvertFragment or ConvertLambdaBody runs. Execute reads it only for
	/// fragments.
	/// </summary>
	private static _g2119 sharedState;

	internal static string ConvertFragment(string code, bool stateFlag = true, _g2119 parentState = null, bool isNested = false)
	{
		try
		{
			// A null parent leaves sharedState null, so Execute builds a fresh state from
			// stateFlag.
			sharedState = parentState == null ? null : parentState._g139;
			return Execute(code, true, isNested, stateFlag, "");
		}
		finally
		{
			sharedState = null;
		}
	}

	internal static string ConvertLambdaBody(string code, _g2119 state)
	{
		// Without a state there is nothing to share, so the body is returned unconverted.
		if (state == null)
			return code;
		try
		{
			sharedState = state._g139;
			// The shared state is reinitialised with _g2145(true) before the lambda body is
			// converted into it.
			sharedState._g2145(true);
			return Execute(code, true, true, true, "");
		}
		finally
		{
			sharedState = null;
		}
	}


	public static string Execute(string code, bool isFragment, bool isNested, bool stateFlag, string fileName)
	{
		int startTicks = Environment.TickCount;
		StringBuilder output = new StringBuilder(code.Length);

		_g2119 state;

		// Fragments reuse the shared state when one is set; whole files and parentless fragments
		// get a new state.
		if (isFragment && sharedState != null)
			state = sharedState;
		else
		{
			state = new _g2119();
			state._g2145(stateFlag);
		}

		bool packageAdded = false;
		if (!isFragment)
		{
			// The default package is prepended only when one is configured and no match for
			// CSharpConstants.ElvaLin_g576 is found. packageAdded is handed to every line's
			// conversion.
			packageAdded = Options._g2284._g2297.Length > 0 && StringHelper._g1565(code, CSharpConstants.ElvaLin_g576, 0, true) == -1;
			if (packageAdded)
			{ // imbue the default package
				code = "package " + Options._g2284._g2297 + ";\r\n" + code;
			}

			ElvaLin_g2331._g2332._g1445(false, fileName);
			TypeRegistry.Select(fileName); // the locals its Members pass recorded
			FileConversionReset.ResetImports();
			FileConversionReset.ResetHelperClasses();
			FileConversionReset.ResetTypeCache();
		}



		List<string> lines = StringHelper._g1538(code);

		bool tracing = CSTranslatorLog._g610;

		int lineIndex = -1;

		// lineIndex is passed by ref, so a line handler can consume the lines that follow it.
		// Lines equal to "ignore" are skipped.
		while (lineIndex < lines.Count - 1)
		{
			if (AppCore._g43)
				return "";

			lineIndex++;
			String line = lines[lineIndex];
			if (!(line == "ignore"))
			{
				if (tracing)
					CSTranslatorLog._g614(line, "MainPass.Execute", fileName, isFragment);
				state.ElvaLin_g2146(ref line, lines, ref lineIndex, isFragment, isNested, output, fileName, packageAdded);
			}
		}

		if (!isFragment)
		{
			// When the state records _g2142, a closing brace prefixed by state._g2143 ends the
			// file.
			if (state._g2142)
			{
				output.Append("\r\n" + state._g2143 + "}");
			}
		}

		string usings = String.Empty;
		if (!isFragment)
		{
			// With _g2289 set, a namespace becomes a using only if state._g2144 lacks that line,
			// and the _g2144 lines follow. Otherwise a using is added only when the output text
			// does not already contain it.
			foreach (var namespaceName in state._g2140._g628)
			{

				string usingLine = "using " + namespaceName + ";";
				if (Options._g2284._g2289)
				{
					if (!state._g2144.Contains(usingLine))
						usings += usingLine + "\r\n";
				}
				else if (StringHelper._g1562(output.ToString(), usingLine, 0, true) == -1)
					usings += usingLine + "\r\n";
			}
			if (Options._g2284._g2289)
			{
				foreach (string existingUsing in state._g2144)
				{
					usings += existingUsing + "\r\n";
				}
			}
		}

		if (!isFragment)
			_g5._g8 = String.Empty;

		if (tracing)
			CSTranslatorLog.AddToMostRecentFileLog(fileName, Environment.TickCount - startTicks, "MP");


		// Usings go first, followed by a blank line, and leading line breaks are trimmed from the
		// converted body.
		if (usings.Length > 0)
			return usings + "\r\n" + output.ToString().TrimStart(['\r', '\n']);
		else
			return output.ToString();
	}
}

///<summary>
///Clears the per-file state of the registries before a file is converted.
///</summary>
internal static class FileConversionReset
{
	public static void ResetImports()
	{
		JavaToCSharpLogic.ImportedTypes.ClearKnownNames();
		JavaToCSharpLogic.ImportedTypes.ClearImportedPackages();
		KnownNamespaces.Clear(); // the packages of the last file's "import package.*;" lines
		JavaLibraryConversion.StaticImports = new JavaToCSharpLogic.StaticImportFlags(); // the last file's "import static" lines
		ConversionState.Current.Imports.Clear(); // the last file's imports
	}

	public static void ResetHelperClasses()
	{
		Rectangular_Array_Methods.Clear();
		JMethodPropertyGetterSetterHelper.ClearInterfaceContains();
	}

	public static void ResetTypeCache()
	{
		JavaToCSharpLogic.DataTypeHelperClass.ClearCache();
		ClassRegistry.LoadMembers(); // the options' member replacements
	}

}
