/// <summary>
/// Five naming conventions, with None first and therefore the enum's default value.
/// </summary>
public enum NamingStyle
{
    None,
    LowerCamelCase,
    UpperCamelCase,
    SnakeCase,
    AllCaps
}
