public enum LicenseEdition
{
    Trial
}
