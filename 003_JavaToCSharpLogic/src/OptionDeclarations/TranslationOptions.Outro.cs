/*
 * Exposes two translation settings as static properties that read and write through OptionsHelper
 * under string keys: a boolean defaulting to false, and a MultilineStringConversion choice whose
 * getter passes the default "VerbatimString" and a name-to-value map.
 */
namespace OptionDeclarations
{
public static class TranslationOptions
{
    private const string nameof__UseTargetTypedNew = "use_target_typed_new";
    
    public static bool UseTargetTypedNew 
    { get => OptionsHelper.GetBool(nameof__UseTargetTypedNew, false); 
        set => OptionsHelper.Set(nameof__UseTargetTypedNew, value); 
    }

	private const string _name = "multiline_string_conversion";
	/// <summary>
	/// Keys spell the enum member names, so the string default on the getter can be resolved
	/// through this map.
	/// </summary>
	private static readonly System.Collections.Generic.IReadOnlyDictionary<string, MultilineStringConversion> MultilineStringConversion_EnumMap = new System.Collections.Generic.Dictionary<string, MultilineStringConversion>
	{
		{ "VerbatimString", MultilineStringConversion.VerbatimString },
		{ "RawStringLiteral", MultilineStringConversion.RawStringLiteral },
	};
	    public static MultilineStringConversion MultilineStringConversion
	    {
		get => OptionsHelper.GetEnum<MultilineStringConversion>(_name, "VerbatimString", MultilineStringConversion_EnumMap);
		set => OptionsHelper.SetEnum<MultilineStringConversion>(_name, value);
	    }
}
}
