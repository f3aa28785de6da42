/*
 * Supplies strings on demand through parameterless static accessors on the partial EncodedStrings
 * class. Each accessor either returns a literal as is or passes a literal through
 * StringDecoder.Decode and returns the result. Most accessors decode their own inline literal.
 * Get_string_09 and Get_string_11 instead decode the raw literal returned by Get_string_10 and
 * Get_string_12, so each of those pairs exposes both the stored and the decoded form of one value.
 * No accessor keeps state, so callers may use them in any order. Every accessor carries
 * DebuggerHidden, which makes the debugger step over it rather than into it.
 */
namespace Sharp_Conversion_Logic;

public static partial class EncodedStrings
{
    /// <summary>
    /// Each call runs the decoder again, because nothing here caches the result.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_01()
    { return StringDecoder.Decode("ibsesrearwotgfeobsa ostichpte leesauc nootp ndrepzcihraoahrteumac redniot Methrtl ktwoanp fsoio sdaenrcertbndeo nerdbosce rneomidtsacrottsdilgeepra uerhnTTsid"); }

    /// <summary>
    /// Internal rather than public, so only code in this assembly can reach it.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static string Get_string_02()
    { return StringDecoder.Decode("yHClVmotMhk.ocPrnLtN"); }

    [System.Diagnostics.DebuggerHidden]
    internal static string Get_string_03()
    { return StringDecoder.Decode("zHrlVmotMhk.moobPpnktV"); }

    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_04()
    { return StringDecoder.Decode("pOr.jcmnbId psunFojirtTuflDoiSo reWr2aowytufgo4Sa AenlbbFidgSnlaDTe c©xtUhygrirrRyopkopCgVon"); }

    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_05()
    { return StringDecoder.Decode("UmneSdOoHcl_EgzeqrN_JdwrNa_dRndaKtGsQjCs"); }

    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_06()
    { return StringDecoder.Decode("uyhrsenbPmGugnn_GrkegdQrWownSH"); }

    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_07()
    { return StringDecoder.Decode("XppstkociiEtxDfB"); }

    /// <summary>
    /// Returns its literal without decoding, unlike most accessors around it.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_08()
    { return "klaesdkoqcf_egbebri_ndaeptuardmiblgatvznxisxds"; }

    /// <summary>
    /// Decodes the raw value of Get_string_10 rather than an inline literal, so changing that
    /// literal also changes this result.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_09()
    { return StringDecoder.Decode(Get_string_10()); }

    /// <summary>
    /// Returned undecoded, and Get_string_09 feeds this same value through the decoder.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_10()
    { return "sochmcmtdiawpsp_sltloihkehop"; }

    /// <summary>
    /// Decodes the raw value of Get_string_12, so the two accessors stay tied to one literal.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_11()
    { return StringDecoder.Decode(Get_string_12()); }

    /// <summary>
    /// Returned undecoded, and Get_string_11 feeds this same value through the decoder.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_12()
    { return "iso?!riestjruebvpneoacq lswiphftz cetdiawmp soghkWehoP"; }

    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_13()
    { return StringDecoder.Decode("pOrsunFojirtTuflDoiSo reWr2aowytufgo4Sa AenlbbFidgSnlaDTe UtycrartRnoopCgVon"); }

    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_14()
    { return StringDecoder.Decode("XNRnAoYidsFrpeevunwoHcz qeenjiUlz qdknkaImJmQoLcX ztOrco pcpluxs  ptloTnI KsBeboHdj JndoIiqtqiSdGET weGerrlFj xeqhKTYBYg"); }

    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_15()
    { return StringDecoder.Decode("LbLebtCijsYbxeDwL CrzuuoJ RtViVssiPvp C,aepspnvercmillx lnsoQiEtcixdFEO vmvuSiGmoemrePo WaA zymunbo aozTIUwz"); }

    [System.Diagnostics.DebuggerHidden]
    internal static string Get_string_16()
    { return StringDecoder.Decode("CXlnMoAiltriudDEK XePeYrWFd veKhbtu wrOotfm  tvuYpzttuEor hdVeowVoAlBlCaF deXhHtE pfzoR GdBnPEaptS"); }

    [System.Diagnostics.DebuggerHidden]
    public static string Get_string_17()
    { return StringDecoder.Decode("LBHnooHiTtaipdCEn weLeKrgFrvUk"); }

    [System.Diagnostics.DebuggerHidden]
    internal static string Get_string_18()
    { return StringDecoder.Decode("BQ tmuUpMtRuMoW rnBoAiqsprAeavcnHoocn SsUtKiomiiblRJLe"); }

    [System.Diagnostics.DebuggerHidden]
    internal static string Get_string_19()
    { return StringDecoder.Decode("AS tkedpapPianCsS prreYpc jsPeHnKiKlAODj"); }

    [System.Diagnostics.DebuggerHidden]
    internal static string Get_string_20()
    { return StringDecoder.Decode("W LeTlBiKfT OrjeWpD lsUeRnPiPlVTIY"); }

    /// <summary>
    /// Returns the three-dot text as is, with no decoding. This is the same text that Messages
    /// treats as its detail placeholder.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static string Get_string_21()
    { return "..."; }
}
