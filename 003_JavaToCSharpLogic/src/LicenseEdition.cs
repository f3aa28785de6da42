/// <summary>
/// The edition AppCore.SetEdition takes: Trial while free, else Premium.
/// </summary>
public enum LicenseEdition
{
    Trial,
    Premium
}
