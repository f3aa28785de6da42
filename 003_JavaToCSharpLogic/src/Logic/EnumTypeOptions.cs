/*
 * Holds two boolean settings, fixed at construction, for EnumTypeInfo.
 */
using System.Collections.Concurrent;

	internal sealed class EnumTypeOptions
{
	public bool _g2418 {get;}
	public bool _g2419 {get;}

	public EnumTypeOptions(bool firstSetting, bool secondSetting)
	{
		_g2418 = firstSetting;
		_g2419 = secondSetting;
	}
}
