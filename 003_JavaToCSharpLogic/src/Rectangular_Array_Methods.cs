/*
 * Records each distinct kind of Java rectangular array found during a conversion, then emits a
 * helper class with one allocation method per kind. StoreData runs while arrays are being
 * converted. It marks the helper class as used and deduplicates records by a composite key in a
 * shared static dictionary. GetFileContents later reads that dictionary in sorted key order and
 * joins the method text each RectangularArrayData renders, wrapping it in a C# static class or a
 * C++ class. Clear empties the dictionary, so it has to run between conversions, or records from
 * one run carry into the next helper file.
 */
using System.Collections.Generic;
using System.Linq;

internal static class Rectangular_Array_Methods
{
    /// <summary>
    /// Static state shared by StoreData, Clear and GetFileContents. The key combines the element
    /// type, an optional "Generic" marker and the dimension count.
    /// </summary>
    private static readonly Dictionary<string, RectangularArrayData> _rectangularArrayData = new();
    
    internal static void Clear()
    {
        _rectangularArrayData.Clear();
    }

    internal static void StoreData(string elementType, string genericTypes, IReadOnlyList<string> sizeExpressions)
    {
        HelperClasses.MarkAsUsed(HelperClass.Rectangular_Array_Methods);
        
        // Example: "int" with no generic types and three sizes gives "int3"; "List" with generic
        // types and two sizes gives "ListGeneric2". The key omits the type-argument text, so
        // arrays that differ only in it share one entry, and TryAdd keeps the first one stored.
        string key = elementType + (genericTypes.Length > 0 ? "Generic" : "") + sizeExpressions.Count.ToString();
        _rectangularArrayData.TryAdd(key, new RectangularArrayData(elementType, genericTypes, sizeExpressions.Count));
    }

    internal static string GetHelperClassName => "RectangularArrays";

    /// <summary>
    /// C++ output uses a fixed header name; every other target uses a name plus
    /// Converter.Extension.
    /// </summary>
    internal static string GetHelperFilenameWithExtension => Converter.ConvertToCPlusPlus ? "examplesoft_rectangular_arrays.h" : "ExamplesoftRectangularArrays" + Converter.Extension;
    
    /// <summary>
    /// For a dotted type such as "java.util.Date", each part is trimmed, passed through
    /// StringHelper.Capitalize and concatenated, so the dots never reach the method name. Both
    /// branches wrap the result as "Rectangular...Array".
    /// </summary>
    internal static string Get_Method_Name(string elementType)
    {
        string methodName;
        if (elementType.IndexOf('.') > -1)
        {
            List<string> namespaces = StringHelper.Split(elementType, '.', false);
            methodName = "";
            for (int i = 0; i < namespaces.Count; i++)
            {
                methodName += StringHelper.Capitalize(namespaces[i].Trim());
            }
        }
        else
        {
            methodName = StringHelper.Capitalize(elementType);
        }
        return "Rectangular" + methodName + "Array";
    }

    private static string CopyrightText =>
        $"{Comments.CommentStart} ----------------------------------------------------------------------------------------\r\n{Comments.CommentStart} Copyright © {CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum)} Examplesoft Inc.\r\n{Comments.CommentStart} This class can be used by anyone provided that the copyright notice remains intact.\r\n{Comments.CommentStart}\r\n{Comments.CommentStart} This class includes methods to convert Java rectangular arrays (jagged arrays\r\n{Comments.CommentStart} with inner arrays of the same length).\r\n{Comments.CommentStart} ----------------------------------------------------------------------------------------";

    internal static string GetFileContents
    {
        get
        {
            // When nothing was stored, the getter returns an empty string rather than an empty
            // class.
            if (_rectangularArrayData.Count > 0) // I.e. IsNeeded
            {
                string text = "";
                text += CopyrightText;
                if (Converter.ConvertToCSharp)
                {
                    text += "\r\n" + "internal static class " + GetHelperClassName + "\r\n" + "{";
                }
                else if (Converter.ConvertToCPlusPlus)
                {
                    text += "\r\n" + "class ";
                    text += GetHelperClassName + "\r\n" + "{";
                    text += "\r\n" + "public:";
                }

                // Puts a blank line between consecutive methods but none before the first.
                bool firstMethodGenerated = false;

                // Sorting the keys makes the generated file independent of the order in which
                // arrays were stored.
                foreach (string key in _rectangularArrayData.Keys.Order())
                {
                    if (firstMethodGenerated)
                    {
                        text += "\r\n";
                    }
                    else
                    {
                        firstMethodGenerated = true;
                    }

                    text += "\r\n" + _rectangularArrayData[key].AllText();
                }

                if (Converter.ConvertToCSharp)
                {
                    text += "\r\n" + "}";
                }
                else if (Converter.ConvertToCPlusPlus)
                {
                    text += "\r\n" + "};";
                }

                return text;
            }
            return "";
        }
    }
    
    /// <summary>
    /// Renders one stored combination as an allocation method. genericTypes is only tested for
    /// being non-empty, so a generic method always gets the single type parameter T.
    /// </summary>
    private sealed class RectangularArrayData(string elementType, string genericTypes, int sizeExpressionsCount)
    {
        public string AllText()
        {
            string typeParameters = genericTypes.Length > 0 ? "<T>" : "";
            string returnType = elementType + typeParameters;
            int numberArrayLevels = sizeExpressionsCount;
            string text = "";
            string baseArrayReference = "";

            // Example: "int", non-generic, rank 2 gives the signature "public static int[][]
            // RectangularIntArray(int size1, int size2)".
            baseArrayReference = returnType + StringHelper.Replicate(numberArrayLevels, "[]");
            text = Indentation.Comment_Modifier + "public static " + baseArrayReference;
            text = text + " " + Rectangular_Array_Methods.Get_Method_Name(elementType) + typeParameters + "(";
            for (int numberParam = 1; numberParam <= numberArrayLevels; numberParam++)
            {
                if (numberParam > 1)
                {
                    text += ", ";
                }
                text = text + "int size" + numberParam;
            }
            text += ")";
            text = text + "\r\n" + Indentation.Comment_Modifier + "{";
            
            string parameterNewArray = "newArray";
            string indent = "";

            // Opening pass. Level n assigns the slot indexed by array1 through array(n-1) a new
            // array of size n, leaving the remaining ranks as []. It then opens a loop over that
            // level unless the level is the last. For rank 2 this yields "newArray = new
            // int[size1][];", a loop over array1, then "newArray[array1] = new int[size2];".
            for (int numberParam = 1; numberParam <= numberArrayLevels; numberParam++)
            {
                // Levels one and two each add one indent unit. Deeper levels add two, because each
                // of them also sits inside an extra if block.
                if (numberParam == 1 || numberParam == 2)
                {
                    indent += Indentation.Comment_Modifier;
                }
                else
                {
                    indent += StringHelper.Replicate(2, Indentation.Comment_Modifier);
                }

                string parameterArrayIndex = "array" + numberParam.ToString();
                string parameterSize = "size" + numberParam.ToString();

                if (numberParam == 1)
                {
                    text = text + "\r\n" + Indentation.Comment_Modifier + Indentation.Comment_Modifier + baseArrayReference + " " + parameterNewArray;
                }
                else
                {
                    string brackets = "";
                    for (int param_index = 1; param_index < numberParam; param_index++)
                    {
                        brackets = brackets + "[array" + param_index.ToString() + "]";
                    }
                    text = text + "\r\n" + indent + Indentation.Comment_Modifier + parameterNewArray + brackets;

                }
                text = text + " = new " + returnType + "[" + parameterSize + "]" + StringHelper.Replicate(numberArrayLevels - numberParam, "[]") + ";";
                if (numberParam < numberArrayLevels)
                {
                    string initialIndent;
                    if (numberParam + 1 > 2)
                    {
                        initialIndent = indent + Indentation.Comment_Modifier + Indentation.Comment_Modifier;
                    }
                    else
                    {
                        initialIndent = indent + Indentation.Comment_Modifier;
                    }
                    string key = "size" + (numberParam + 1).ToString();
                    // From level three on, the loop sits inside an "if (sizeN > -1)" block, which
                    // adds one extra brace pair per level.
                    if (numberParam + 1 > 2)
                    {
                        text = text + "\r\n" + indent + Indentation.Comment_Modifier + "if (" + key + " > -1)";
                        text = text + "\r\n" + indent + Indentation.Comment_Modifier + "{";
                    }
                    text = text + "\r\n" + initialIndent + "for (int " + parameterArrayIndex + " = 0; " + parameterArrayIndex + " < " + parameterSize + "; " + parameterArrayIndex + "++)";
                    text = text + "\r\n" + initialIndent + "{";
                } //end if numberParam < numberArrayLevels
            } // end numberParam loop

            // Closing pass. It walks the levels back down, removing the same indent amounts the
            // opening pass added, and emits each loop's closing brace. Levels above two also get
            // the extra if-block brace, so the braces balance. Rank 1 opens no loops, so this pass
            // does not run.
            for (int numberParam = numberArrayLevels; numberParam > 1; numberParam--)
            {
                if (numberParam == 2)
                {
                    // The length checks stop Substring from throwing if the indent is shorter than
                    // the amount to remove.
                    if (indent.Length >= Indentation.Comment_Modifier.Length)
                    {
                        indent = indent.Substring(Indentation.Comment_Modifier.Length);
                    }
                }
                else
                {
                    if (indent.Length >= (Indentation.Comment_Modifier.Length * 2))
                    {
                        indent = indent.Substring(Indentation.Comment_Modifier.Length * 2);
                    }
                }

                string lineIndent;
                if (numberParam > 2)
                {
                    lineIndent = indent + Indentation.Comment_Modifier + Indentation.Comment_Modifier;
                }
                else
                {
                    lineIndent = indent + Indentation.Comment_Modifier;
                }
                text = text + "\r\n" + lineIndent + "}";
                if (numberParam > 2)
                {
                    text = text + "\r\n" + indent + Indentation.Comment_Modifier + "}";
                }
            }
            // A blank line separates the nested blocks from the final return of the outermost
            // array.
            text += "\r\n";
            text = text + "\r\n" + Indentation.Comment_Modifier + Indentation.Comment_Modifier + "return " + parameterNewArray + ";";
            text = text + "\r\n" + Indentation.Comment_Modifier + "}";

            return text;
        }
    }

    internal static string ElvaLin_g1076 => GetHelperClassName;
    internal static string Copyright_LorriVik_g1076 => GetHelperClassName;
}
