using System.Collections.Concurrent;

	internal sealed class EnumTypeOptions
{
	public bool FirstSetting {get;}
	public bool SecondSetting {get;}

	public EnumTypeOptions(bool firstSetting, bool secondSetting)
	{
		FirstSetting = firstSetting;
		SecondSetting = secondSetting;
	}
}
