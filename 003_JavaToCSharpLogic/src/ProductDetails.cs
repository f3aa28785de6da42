/*
 * Maps each ConverterProduct value to fixed strings for naming, linking and packaging a product:
 * display names, web page names and URLs, executable, console and installer names, ids, folder
 * names and package file names. Each method is a plain switch with no state; the only outside
 * value is the UpdateInfo.WebsiteUrl prefix, so calls can come in any order. GetWebsite builds on
 * GetDownloadFile, and GetAppID forwards to GetComponentID, so editing those two switches also
 * changes their callers' results. A product value without a case gets an empty string rather than
 * an exception, and callers must treat that as unknown.
 */
using System;

public static partial class ProductDetails
{
    /// <summary>
    /// Returns the display name with the language symbols spelled as users see them, such as "C++"
    /// and "C#". The other lookups below use their own spellings and are not derived from this one.
    /// </summary>
    public static String GetProductName(ConverterProduct product)
    {
        switch (product)
        {
            case ConverterProduct.InstantCSharp:
                return "Instant C#";
            case ConverterProduct.InstantVB:
                return "Instant VB";
            case ConverterProduct.CPlusToCSharpConverter:
                return "C++ to C# Converter";
            case ConverterProduct.CPlusToJavaConverter:
                return "C++ to Java Converter";
            case ConverterProduct.CPlusToPythonConverter:
                return "C++ to Python Converter";
            case ConverterProduct.JavaToCSharpConverter:
                return "Java to C# Converter";
            case ConverterProduct.JavaToCPlusConverter:
                return "Java to C++ Converter";
            case ConverterProduct.JavaToPythonConverter:
                return "Java to Python Converter";
            case ConverterProduct.CSharpToJavaConverter:
                return "C# to Java Converter";
            case ConverterProduct.CSharpToCPlusConverter:
                return "C# to C++ Converter";
            case ConverterProduct.CSharpToPythonConverter:
                return "C# to Python Converter";
            // An unlisted product, or an integer cast to ConverterProduct that matches no member,
            // lands here and gets an empty name instead of an error.
            default:
                return "";
        }
    }

    /// <summary>
    /// Joins the site root, a fixed "/product-details/" segment and the page file from
    /// GetDownloadFile. Example: JavaToCSharpConverter gives WebsiteUrl +
    /// "/product-details/java-to-csharp-converter.html". For an unlisted product GetDownloadFile
    /// returns "", so the result is the root plus "/product-details/" with nothing after it, not
    /// the empty string the other lookups return.
    /// </summary>
    public static String GetWebsite(ConverterProduct product)
    {
        return UpdateInfo.WebsiteUrl + "/product-details/" + GetDownloadFile(product);
    }

    /// <summary>
    /// Returns the HTML page file name, lowercase and hyphenated, with C++ written as "cplus".
    /// InstantCSharp and InstantVB use their conversion direction ("vb-to-csharp", "csharp-to-vb")
    /// rather than their product names. GetWebsite appends this value, so renaming an entry changes
    /// the product-details URL too.
    /// </summary>
    public static String GetDownloadFile(ConverterProduct product)
    {
        switch (product)
        {
            case ConverterProduct.InstantCSharp:
                return "vb-to-csharp-converter.html";
            case ConverterProduct.InstantVB:
                return "csharp-to-vb-converter.html";
            case ConverterProduct.CPlusToCSharpConverter:
                return "cplus-to-csharp-converter.html";
            case ConverterProduct.CPlusToJavaConverter:
                return "cplus-to-java-converter.html";
            case ConverterProduct.CPlusToPythonConverter:
                return "cplus-to-python-converter.html";
            case ConverterProduct.JavaToCSharpConverter:
                return "java-to-csharp-converter.html";
            case ConverterProduct.JavaToCPlusConverter:
                return "java-to-cplus-converter.html";
            case ConverterProduct.JavaToPythonConverter:
                return "java-to-python-converter.html";
            case ConverterProduct.CSharpToJavaConverter:
                return "csharp-to-java-converter.html";
            case ConverterProduct.CSharpToCPlusConverter:
                return "csharp-to-cplus-converter.html";
            case ConverterProduct.CSharpToPythonConverter:
                return "csharp-to-python-converter.html";
            default:
                return "";
        }
    }

    /// <summary>
    /// Builds the full order URL from UpdateInfo.WebsiteUrl and an "/order/order-..." path for each
    /// product. These paths drop the "-converter" suffix that the GetDownloadFile pages carry.
    /// Example: CSharpToPythonConverter gives WebsiteUrl + "/order/order-csharp-to-python.html". A
    /// new product needs a case here as well as in each other switch.
    /// </summary>
    public static String GetOrderPage(ConverterProduct product)
    {
        switch (product)
        {
            case ConverterProduct.InstantCSharp:
                return UpdateInfo.WebsiteUrl + "/order/order-instant-csharp.html";
            case ConverterProduct.InstantVB:
                return UpdateInfo.WebsiteUrl + "/order/order-instant-vb.html";
            case ConverterProduct.CPlusToCSharpConverter:
                return UpdateInfo.WebsiteUrl + "/order/order-cplus-to-csharp.html";
            case ConverterProduct.CPlusToJavaConverter:
                return UpdateInfo.WebsiteUrl + "/order/order-cplus-to-java.html";
            case ConverterProduct.CPlusToPythonConverter:
                return UpdateInfo.WebsiteUrl + "/order/order-cplus-to-python.html";
            case ConverterProduct.JavaToCSharpConverter:
                return UpdateInfo.WebsiteUrl + "/order/order-java-to-csharp.html";
            case ConverterProduct.JavaToCPlusConverter:
                return UpdateInfo.WebsiteUrl + "/order/order-java-to-cplus.html";
            case ConverterProduct.JavaToPythonConverter:
                return UpdateInfo.WebsiteUrl + "/order/order-java-to-python.html";
            case ConverterProduct.CSharpToJavaConverter:
                return UpdateInfo.WebsiteUrl + "/order/order-csharp-to-java.html";
            case ConverterProduct.CSharpToCPlusConverter:
                return UpdateInfo.WebsiteUrl + "/order/order-csharp-to-cplus.html";
            case ConverterProduct.CSharpToPythonConverter:
                return UpdateInfo.WebsiteUrl + "/order/order-csharp-to-python.html";
            // Unlike GetWebsite, an unlisted product gets an empty string here, not a partial URL.
            default:
                return "";
        }
    }

    /// <summary>
    /// Returns the desktop executable file name, which may contain spaces and the symbols "+" and
    /// "#". The spellings differ between entries: CSharpToCPlusConverter uses "C#" while
    /// CSharpToJavaConverter and CSharpToPythonConverter use "CSharp". A name must therefore be
    /// copied from here rather than derived from GetProductName.
    /// </summary>
    public static String GetExeName(ConverterProduct product)
    {
        switch (product)
        {
            case ConverterProduct.InstantCSharp:
                return "Instant CSharp.exe";
            case ConverterProduct.InstantVB:
                return "Instant VB.exe";
            case ConverterProduct.CPlusToCSharpConverter:
                return "C++ to C# Converter.exe";
            case ConverterProduct.CPlusToJavaConverter:
                return "C++ to Java Converter.exe";
            case ConverterProduct.CPlusToPythonConverter:
                return "C++ to Python Converter.exe";
            case ConverterProduct.JavaToCSharpConverter:
                return "Java to C# Converter.exe";
            case ConverterProduct.JavaToCPlusConverter:
                return "Java to C++ Converter.exe";
            case ConverterProduct.JavaToPythonConverter:
                return "Java to Python Converter.exe";
            case ConverterProduct.CSharpToJavaConverter:
                return "CSharp to Java Converter.exe";
            case ConverterProduct.CSharpToCPlusConverter:
                return "C# to C++ Converter.exe";
            case ConverterProduct.CSharpToPythonConverter:
                return "CSharp to Python Converter.exe";
            default:
                return "";
        }
    }

    /// <summary>
    /// Returns a console executable file name with no spaces and a lowercase "to" between the
    /// language names, such as "JavatoCSharpConsole.exe" for JavaToCSharpConverter.
    /// </summary>
    public static String GetConsoleTitle(ConverterProduct product)
    {
        switch (product)
        {
            case ConverterProduct.InstantCSharp:
                return "InstantCSharpConsole.exe";
            case ConverterProduct.InstantVB:
                return "InstantVBConsole.exe";
            case ConverterProduct.CPlusToCSharpConverter:
                return "CPlustoCSharpConsole.exe";
            case ConverterProduct.CPlusToJavaConverter:
                return "CPlustoJavaConsole.exe";
            case ConverterProduct.CPlusToPythonConverter:
                return "CPlustoPythonConsole.exe";
            case ConverterProduct.JavaToCSharpConverter:
                return "JavatoCSharpConsole.exe";
            case ConverterProduct.JavaToCPlusConverter:
                return "JavatoCPlusConsole.exe";
            case ConverterProduct.JavaToPythonConverter:
                return "JavatoPythonConsole.exe";
            case ConverterProduct.CSharpToJavaConverter:
                return "CSharptoJavaConsole.exe";
            case ConverterProduct.CSharpToCPlusConverter:
                return "CSharptoCPlusConsole.exe";
            case ConverterProduct.CSharpToPythonConverter:
                return "CSharptoPythonConsole.exe";
            default:
                return "";
        }
    }

    /// <summary>
    /// Returns a lowercase hyphenated id in which C++ is written "cplusplus", unlike the "cplus" of
    /// GetDownloadFile and GetOrderPage. For example, JavaToCPlusConverter gives
    /// "java-to-cplusplus". GetAppID returns the same value, so a change here changes both ids.
    /// </summary>
    public static String GetComponentID(ConverterProduct product)
    {
        switch (product)
        {
            case ConverterProduct.InstantCSharp:
                return "instant-csharp";
            case ConverterProduct.InstantVB:
                return "instant-vb";
            case ConverterProduct.CPlusToCSharpConverter:
                return "cplusplus-to-csharp";
            case ConverterProduct.CPlusToJavaConverter:
                return "cplusplus-to-java";
            case ConverterProduct.CPlusToPythonConverter:
                return "cplusplus-to-python";
            case ConverterProduct.JavaToCSharpConverter:
                return "java-to-csharp";
            case ConverterProduct.JavaToCPlusConverter:
                return "java-to-cplusplus";
            case ConverterProduct.JavaToPythonConverter:
                return "java-to-python";
            case ConverterProduct.CSharpToJavaConverter:
                return "csharp-to-java";
            case ConverterProduct.CSharpToCPlusConverter:
                return "csharp-to-cplusplus";
            case ConverterProduct.CSharpToPythonConverter:
                return "csharp-to-python";
            default:
                return "";
        }
    }

    /// <summary>
    /// Forwards to GetComponentID, so the app id and the component id are equal for every product,
    /// including the empty string for unlisted ones.
    /// </summary>
    public static String GetAppID(ConverterProduct product)
    {
        return GetComponentID(product);
    }

    /// <summary>
    /// Returns a folder-style name with spaces but without "+" or "#", spelling the languages
    /// "CPlusPlus" and "CSharp". InstantCSharp becomes "Instant CSharp", while its display name is
    /// "Instant C#".
    /// </summary>
    public static String GetFolderName(ConverterProduct product)
    {
        switch (product)
        {
            case ConverterProduct.InstantCSharp:
                return "Instant CSharp";
            case ConverterProduct.InstantVB:
                return "Instant VB";
            case ConverterProduct.CPlusToCSharpConverter:
                return "CPlusPlus to CSharp Converter";
            case ConverterProduct.CPlusToJavaConverter:
                return "CPlusPlus to Java Converter";
            case ConverterProduct.CPlusToPythonConverter:
                return "CPlusPlus to Python Converter";
            case ConverterProduct.JavaToCSharpConverter:
                return "Java to CSharp Converter";
            case ConverterProduct.JavaToCPlusConverter:
                return "Java to CPlusPlus Converter";
            case ConverterProduct.JavaToPythonConverter:
                return "Java to Python Converter";
            case ConverterProduct.CSharpToJavaConverter:
                return "CSharp to Java Converter";
            case ConverterProduct.CSharpToCPlusConverter:
                return "CSharp to CPlusPlus Converter";
            case ConverterProduct.CSharpToPythonConverter:
                return "CSharp to Python Converter";
            default:
                return "";
        }
    }

    /// <summary>
    /// Returns the installer base name with hyphens and no file extension; C++ is written "CPlus"
    /// here.
    /// </summary>
    public static String GetInstallerName(ConverterProduct product)
    {
        switch (product)
        {
            case ConverterProduct.InstantCSharp:
                return "Instant-CSharp-Setup";
            case ConverterProduct.InstantVB:
                return "Instant-VB-Setup";
            case ConverterProduct.CPlusToCSharpConverter:
                return "CPlus-to-CSharp-Converter-Setup";
            case ConverterProduct.CPlusToJavaConverter:
                return "CPlus-to-Java-Converter-Setup";
            case ConverterProduct.CPlusToPythonConverter:
                return "CPlus-to-Python-Converter-Setup";
            case ConverterProduct.JavaToCSharpConverter:
                return "Java-to-CSharp-Converter-Setup";
            case ConverterProduct.JavaToCPlusConverter:
                return "Java-to-CPlus-Converter-Setup";
            case ConverterProduct.JavaToPythonConverter:
                return "Java-to-Python-Converter-Setup";
            case ConverterProduct.CSharpToJavaConverter:
                return "CSharp-to-Java-Converter-Setup";
            case ConverterProduct.CSharpToCPlusConverter:
                return "CSharp-to-CPlus-Converter-Setup";
            case ConverterProduct.CSharpToPythonConverter:
                return "CSharp-to-Python-Converter-Setup";
            default:
                return "";
        }
    }

    /// <summary>
    /// Returns a package file name ending in ".msix", formed like the console names with no spaces
    /// and a lowercase "to", for example "JavatoCSharpConverter.msix".
    /// </summary>
    public static String GetAppPackageFileName(ConverterProduct product)
    {
        switch (product)
        {
            case ConverterProduct.InstantCSharp:
                return "InstantCSharp.msix";
            case ConverterProduct.InstantVB:
                return "InstantVB.msix";
            case ConverterProduct.CPlusToCSharpConverter:
                return "CPlustoCSharpConverter.msix";
            case ConverterProduct.CPlusToJavaConverter:
                return "CPlustoJavaConverter.msix";
            case ConverterProduct.CPlusToPythonConverter:
                return "CPlustoPythonConverter.msix";
            case ConverterProduct.JavaToCSharpConverter:
                return "JavatoCSharpConverter.msix";
            case ConverterProduct.JavaToCPlusConverter:
                return "JavatoCPlusConverter.msix";
            case ConverterProduct.JavaToPythonConverter:
                return "JavatoPythonConverter.msix";
            case ConverterProduct.CSharpToJavaConverter:
                return "CSharptoJavaConverter.msix";
            case ConverterProduct.CSharpToCPlusConverter:
                return "CSharptoCPlusConverter.msix";
            case ConverterProduct.CSharpToPythonConverter:
                return "CSharptoPythonConverter.msix";
            default:
                return "";
        }
    }
}
