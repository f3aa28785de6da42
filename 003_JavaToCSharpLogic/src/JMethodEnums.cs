/// <summary>
/// Two enums classify a Java method: its kind and its accessor prefix.
/// </summary>
internal enum JMethodKindEnum
{
    NormalMethod,
    InterfaceMethod,
    AbstractMethod
}

internal enum JMethodTypeEnum
{
    None,
    Get,
    Set,
    Is
}
