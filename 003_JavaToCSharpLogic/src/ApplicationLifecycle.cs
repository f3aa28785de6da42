/*
 * Gathers the start-up, reset, option-reset, cache-clearing and pre-conversion calls of the
 * translator's static components in one place. Initialize starts AppCore first, then the options,
 * mapping tables, generics handling and member registry; Reset empties the type, member and local
 * registries and clears the latest logs.
 */
using System;
using System.Net.Http;

public static class ApplicationLifecycle
{
	public static void Initialize()
	{
		AppCore.Initialize();
		ConversionSettings.Options.Initialize();
		TypeMappings.Initialize();
		MethodMappings.Initialize();
		KeywordMappings.Initialize();
		ImportMappings.Initialize();
		GenericsHandler.Initialize();
		MemberRegistry.Initialize();
	}

	public static void Reset()
	{
		TypeRegistry.Reset();
		MemberRegistry.Reset();
		LocalRegistry.Reset();
		CSTranslatorLog.ClearMostRecentFileLog();
		CSTranslatorLog.ClearMostRecentSnippetLog();
	}

	internal static void ResetOptions()
	{
		ConversionSettings.Options.ResetOptions();
	}

	internal static void ClearCaches()
	{
		ConversionCache.ClearCaches();
		NameCache.ClearCaches();
		ConversionSettings.Options.ClearCaches();
	}

	internal static void PrepareConversion()
	{
		Converter.Prepare();

		ConversionSettings.Options.PrepareConversion();
	}
}
