// Obfuscated member names (CSharpConstants), matched by value at the call sites.
internal static partial class CSharpConstants
{
    /// <summary>
    /// Every property in this class forwards to one keyword constant of CSharpConstants and adds no
    /// logic, so changing a constant's value changes what its property returns too.
    /// </summary>
    public static string _g413 => STATIC;
    public static string _g543 => ABSTRACT;
    public static string _g545 => BASE;
    public static string Copyright_LorriVik_g546 => BREAK;
    public static string _g547 => CASE;
    public static string _g549 => CLASS;
    public static string _g552 => DEFAULT;
    public static string _g554 => ELSE;
    public static string ElvaLin_g556 => ENUM;
    public static string _g557 => EXTENDS;
    public static string _g560 => FINAL;
    public static string _g562 => FOR;
    public static string _g563 => FOREACH;
    public static string _g564 => GET;
    public static string Copyright_LorriVik_g566 => IF;
    public static string _g567 => IMPLEMENTS;
    public static string Copyright_LorriVik_g571 => NEW;
    public static string ElvaLin_g576 => PACKAGE;
    public static string _g577 => PRIVATE;
    public static string _g583 => SEALED;
    public static string _g584 => SET;
    public static string _g587 => SWITCH;
    public static string _g588 => THIS;
    public static string Copyright_LorriVik_g591 => TRUE;
    public static string _g597 => VOID;
    /// <summary>
    /// Returns WHILE; no property here caches its value or checks for null, so a null constant
    /// comes back as null.
    /// </summary>
    public static string _g598 => WHILE;
}
