static partial class OptionsFile
{
    // The defaults or the persisted options have been loaded (InitializeOptions ran).
    public static bool DefaultsLoaded => _optionsFileName != null;
}
