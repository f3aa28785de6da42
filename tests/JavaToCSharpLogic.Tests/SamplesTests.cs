using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;


namespace JavaToCSharpLogic.Tests;

// Issue 13: the desktop's samples (001_Source/.../Samples.cs, GetSourceAndTarget: a Java source and the C# target this converter
// gives), converted in snippet mode as the desktop's snippet converter calls the library, compared line by line (whitespace
// at line ends aside). Samples.cs needs the desktop's Avalonia types, so the strings are copied here.
public class SamplesTests
{
    // the samples whose rules the library converts to their targets
    private static readonly string[] Converted = { "GenericClasses", "Collections", "Enums", "GenericMethods", "Inheritance", "Interfaces", "PatternMatching" };

    // not converted to their targets (README, known limits): Annotations (annotation type members), AnonymousInnerClasses and
    // FunctionalInterfaces (functional interfaces to delegates), Records (record accessor calls), SwitchExpressions (enum labels
    // unqualified), FileHandling (the java.io stream constructors and calls)

    private static readonly Dictionary<string, (string Source, string Target)> samples = new Dictionary<string, (string, string)>
    {
        ["GenericClasses"] = (
            "class Foo1<T1 extends aa, T2> extends foobase<f>\r" +
            "{\r" +
            "}\r" +
            "class Foo2 implements IFoo<g>\r" +
            "{\r" +
            "}\r" +
            "class Foo3<T1 extends aa, T2> extends foobase<f> implements IFoo<g>\r" +
            "{\r" +
            "}\r" +
            "class Foo4<T1 extends aa & bb, T2 extends cc & dd> extends foobase<f>\r" +
            "{\r" +
            "}",
            "internal class Foo1<T1, T2> : foobase<f> where T1 : aa\r" +
            "{\r" +
            "}\r" +
            "internal class Foo2 : IFoo<g>\r" +
            "{\r" +
            "}\r" +
            "internal class Foo3<T1, T2> : foobase<f>, IFoo<g> where T1 : aa\r" +
            "{\r" +
            "}\r" +
            "internal class Foo4<T1, T2> : foobase<f> where T1 : aa, bb where T2 : cc, dd\r" +
            "{\r" +
            "}"),
        ["Collections"] = (
            "private void Collections()\r" +
            "{\r" +
            "\tjava.util.ArrayList<Integer> myList = new java.util.ArrayList<Integer>();\r" +
            "\tmyList.add(1);\r" +
            "\tmyList.add(1, 2);\r" +
            "\tint i = 1;\r" +
            "\tmyList.set(0, i);\r" +
            "\ti = myList.get(0);\r" +
            "\r" +
            "\tjava.util.HashMap<String, Integer> myDictionary = new java.util.HashMap<String, Integer>();\r" +
            "\tString s = \"test\";\r" +
            "\tmyDictionary.put(s, 1);\r" +
            "\tint j = myDictionary.get(s);\r" +
            "\tj = myDictionary.size();\r" +
            "\tboolean b = myDictionary.isEmpty();\r" +
            "\tmyDictionary.remove(s);\r" +
            "}",
            "using System.Collections.Generic;\r" +
            "\r" +
            "private void Collections()\r" +
            "{\r" +
            "\tList<int> myList = new List<int>();\r" +
            "\tmyList.Add(1);\r" +
            "\tmyList.Insert(1, 2);\r" +
            "\tint i = 1;\r" +
            "\tmyList[0] = i;\r" +
            "\ti = myList[0];\r" +
            "\r" +
            "\tDictionary<string, int> myDictionary = new Dictionary<string, int>();\r" +
            "\tstring s = \"test\";\r" +
            "\tmyDictionary[s] = 1;\r" +
            "\tint j = myDictionary[s];\r" +
            "\tj = myDictionary.Count;\r" +
            "\tbool b = myDictionary.Count == 0;\r" +
            "\tmyDictionary.Remove(s);\r" +
            "}"),
        ["Enums"] = (
            "public enum SimpleEnum\r" +
            "{\r" +
            "\tFOO,\r" +
            "\tBAR\r" +
            "}\r" +
            "\r" +
            "public enum ComplexEnum\r" +
            "{\r" +
            "\tFOO(\"Foo\"),\r" +
            "\tBAR(\"Bar\");\r" +
            "\r" +
            "\tprivate final String value;\r" +
            "\r" +
            "\tComplexEnum(String enumValue)\r" +
            "\t{\r" +
            "\t\tthis.value = enumValue;\r" +
            "\t}\r" +
            "\r" +
            "\tpublic void InstanceMethod()\r" +
            "\t{\r" +
            "\t\t// ...\r" +
            "\t}\r" +
            "}",
            "using System;\r" +
            "using System.Collections.Generic;\r" +
            "\r" +
            "public enum SimpleEnum\r" +
            "{\r" +
            "\tFOO,\r" +
            "\tBAR\r" +
            "}\r" +
            "\r" +
            "public sealed class ComplexEnum\r" +
            "{\r" +
            "\tpublic static readonly ComplexEnum FOO = new ComplexEnum(\"FOO\", InnerEnum.FOO, \"Foo\");\r" +
            "\tpublic static readonly ComplexEnum BAR = new ComplexEnum(\"BAR\", InnerEnum.BAR, \"Bar\");\r" +
            "\r" +
            "\tprivate static readonly List<ComplexEnum> valueList = new List<ComplexEnum>();\r" +
            "\r" +
            "\tstatic ComplexEnum()\r" +
            "\t{\r" +
            "\t\tvalueList.Add(FOO);\r" +
            "\t\tvalueList.Add(BAR);\r" +
            "\t}\r" +
            "\r" +
            "\tpublic enum InnerEnum\r" +
            "\t{\r" +
            "\t\tFOO,\r" +
            "\t\tBAR\r" +
            "\t}\r" +
            "\r" +
            "\tpublic readonly InnerEnum innerEnumValue;\r" +
            "\tprivate readonly string nameValue;\r" +
            "\tprivate readonly int ordinalValue;\r" +
            "\tprivate static int nextOrdinal = 0;\r" +
            "\r" +
            "\tprivate readonly string value;\r" +
            "\r" +
            "\tinternal ComplexEnum(string name, InnerEnum innerEnum, string enumValue)\r" +
            "\t{\r" +
            "\t\tthis.value = enumValue;\r" +
            "\r" +
            "\t\tnameValue = name;\r" +
            "\t\tordinalValue = nextOrdinal++;\r" +
            "\t\tinnerEnumValue = innerEnum;\r" +
            "\t}\r" +
            "\r" +
            "\tpublic void InstanceMethod()\r" +
            "\t{\r" +
            "\t\t// ...\r" +
            "\t}\r" +
            "\r" +
            "\tpublic static ComplexEnum[] values()\r" +
            "\t{\r" +
            "\t\treturn valueList.ToArray();\r" +
            "\t}\r" +
            "\r" +
            "\tpublic int ordinal()\r" +
            "\t{\r" +
            "\t\treturn ordinalValue;\r" +
            "\t}\r" +
            "\r" +
            "\tpublic override string ToString()\r" +
            "\t{\r" +
            "\t\treturn nameValue;\r" +
            "\t}\r" +
            "\r" +
            "\tpublic static ComplexEnum valueOf(string name)\r" +
            "\t{\r" +
            "\t\tforeach (ComplexEnum enumInstance in ComplexEnum.valueList)\r" +
            "\t\t{\r" +
            "\t\t\tif (enumInstance.nameValue == name)\r" +
            "\t\t\t{\r" +
            "\t\t\t\treturn enumInstance;\r" +
            "\t\t\t}\r" +
            "\t\t}\r" +
            "\t\tthrow new ArgumentException(name);\r" +
            "\t}\r" +
            "}"),
        ["GenericMethods"] = (
            "public <T> void Generic()\r" +
            "{\r" +
            "}",
            "public virtual void Generic<T>()\r" +
            "{\r" +
            "}"),
        ["Inheritance"] = (
            "class Foo extends FooBase\r" +
            "{\r" +
            "\tpublic final void SealedMethod()\r" +
            "\t{\r" +
            "\t}\r" +
            "\tpublic void VirtualMethod()\r" +
            "\t{\r" +
            "\t}\r" +
            "}",
            "internal class Foo : FooBase\r" +
            "{\r" +
            "\tpublic void SealedMethod()\r" +
            "\t{\r" +
            "\t}\r" +
            "\tpublic virtual void VirtualMethod()\r" +
            "\t{\r" +
            "\t}\r" +
            "}"),
        ["Interfaces"] = (
            "interface IFoo\r" +
            "{\r" +
            "\tvoid InterfaceMethod();\r" +
            "}\r" +
            "\r" +
            "class Foo implements IFoo\r" +
            "{\r" +
            "\tvoid InterfaceMethod()\r" +
            "\t{\r" +
            "\t}\r" +
            "}",
            "internal interface IFoo\r" +
            "{\r" +
            "\tvoid InterfaceMethod();\r" +
            "}\r" +
            "\r" +
            "internal class Foo : IFoo\r" +
            "{\r" +
            "\tinternal virtual void InterfaceMethod()\r" +
            "\t{\r" +
            "\t}\r" +
            "}"),
        ["PatternMatching"] = (
            "public void PatternMatching(Object obj)\r" +
            "{\r" +
            "\t// with 'instanceof' expression:\r" +
            "\tif (obj instanceof String stringVar)\r" +
            "\t{\r" +
            "\t\t// use stringVar\r" +
            "\t}\r" +
            "\r" +
            "\t// in switch statement:\r" +
            "\tswitch (obj)\r" +
            "\t{\r" +
            "\t\tcase String s -> System.out.println(stringMessage);\r" +
            "\t\tcase Integer i -> System.out.println(intMessage);\r" +
            "\t\tcase Object o -> System.out.println(objectMessage);\r" +
            "\t}\r" +
            "\r" +
            "\t// in switch expression:\r" +
            "\tString message = switch(obj)\r" +
            "\t{\r" +
            "\t\tcase String s -> stringMessage;\r" +
            "\t\tcase Integer i -> intMessage;\r" +
            "\t\tcase Object o -> objectMessage;\r" +
            "\t};\r" +
            "}",
            "using System;\r" +
            "\r" +
            "public virtual void PatternMatching(object obj)\r" +
            "{\r" +
            "\t// with 'instanceof' expression:\r" +
            "\tif (obj is string stringVar)\r" +
            "\t{\r" +
            "\t\t// use stringVar\r" +
            "\t}\r" +
            "\r" +
            "\t// in switch statement:\r" +
            "\tswitch (obj)\r" +
            "\t{\r" +
            "\tcase string s:\r" +
            "\t\tConsole.WriteLine(stringMessage);\r" +
            "\t\tbreak;\r" +
            "\tcase int i:\r" +
            "\t\tConsole.WriteLine(intMessage);\r" +
            "\t\tbreak;\r" +
            "\tcase object o:\r" +
            "\t\tConsole.WriteLine(objectMessage);\r" +
            "\t\tbreak;\r" +
            "\t}\r" +
            "\r" +
            "\t// in switch expression:\r" +
            "\tstring message = obj switch\r" +
            "\t{\r" +
            "\t\tstring s => stringMessage,\r" +
            "\t\tint i => intMessage,\r" +
            "\t\tobject o => objectMessage\r" +
            "\t};\r" +
            "}"),
    };

    private static string[] Lines(string code) => code.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n').Select(line => line.TrimEnd()).ToArray();

    [Fact]
    public void SamplesConvertToTheirTargets()
    {
        List<string> mismatches = new List<string>();
        foreach (string name in Converted)
        {
            string[] converted = Lines(PassConverter.Convert(samples[name].Source, true, ""));
            string[] target = Lines(samples[name].Target);
            if (!converted.SequenceEqual(target))
                mismatches.Add(name + ":\n" + string.Join("\n", converted));
        }
        Assert.True(mismatches.Count == 0, string.Join("\n\n", mismatches));
    }
}
