/*
 * Pairs fixed source-language snippets with their converted C# text, each built as one
 * concatenated literal, and selects them by a Sample value. DisplayedName turns a Sample into a
 * readable label, and GetSourceAndTarget routes the same value to a matching private source and
 * target method, filling both out parameters together. Nothing is stored between calls, so the
 * methods can be called in any order. Lines inside every snippet are separated by a bare carriage
 * return, with none after the last line.
 */
using AvaloniaMVVM;
using AvaloniaMVVM.ViewModels;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Platform.Storage;
using System.Collections.Generic;

// This class provides code snippets that show conversions used in this app to demonstrate how it works.
public static class Samples
{
	/// <summary>
	/// Maps a Sample to its label, splitting joined words with spaces; any value without a case,
	/// such as one cast from an out-of-range integer, yields an empty string.
	/// </summary>
	public static string DisplayedName(Sample sample)
	{
		switch (sample)
		{
			case Sample.Annotations:
				return "Annotations";
			case Sample.AnonymousInnerClasses:
				return "Anonymous Inner Classes";
			case Sample.Collections:
				return "Collections";
			case Sample.Enums:
				return "Enums";
			case Sample.FileHandling:
				return "File Handling";
			case Sample.FunctionalInterfaces:
				return "Functional Interfaces";
			case Sample.GenericClasses:
				return "Generic Classes";
			case Sample.GenericMethods:
				return "Generic Methods";
			case Sample.Inheritance:
				return "Inheritance";
			case Sample.Interfaces:
				return "Interfaces";
			case Sample.PatternMatching:
				return "Pattern Matching";
			case Sample.Records:
				return "Records";
			case Sample.SwitchExpressions:
				return "Switch Expressions";
			default:
				return "";
		}
	}

	/// <summary>
	/// Adding a sample takes a case here, a label in DisplayedName and both snippet methods; both
	/// out parameters are assigned on every path, as C# requires.
	/// </summary>
	public static void GetSourceAndTarget(Sample sample, out string source, out string target)
	{
		switch (sample)
		{
			case Sample.Annotations:
				source = AnnotationsSource();
				target = AnnotationsTarget();
				break;
			case Sample.AnonymousInnerClasses:
				source = AnonymousInnerClassesSource();
				target = AnonymousInnerClassesTarget();
				break;
			case Sample.Collections:
				source = CollectionsSource();
				target = CollectionsTarget();
				break;
			case Sample.Enums:
				source = EnumsSource();
				target = EnumsTarget();
				break;
			case Sample.FileHandling:
				source = FileHandlingSource();
				target = FileHandlingTarget();
				break;
			case Sample.FunctionalInterfaces:
				source = FunctionalInterfacesSource();
				target = FunctionalInterfacesTarget();
				break;
			case Sample.GenericClasses:
				source = GenericClassesSource();
				target = GenericClassesTarget();
				break;
			case Sample.GenericMethods:
				source = GenericMethodsSource();
				target = GenericMethodsTarget();
				break;
			case Sample.Inheritance:
				source = InheritanceSource();
				target = InheritanceTarget();
				break;
			case Sample.Interfaces:
				source = InterfacesSource();
				target = InterfacesTarget();
				break;
			case Sample.PatternMatching:
				source = PatternMatchingSource();
				target = PatternMatchingTarget();
				break;
			case Sample.Records:
				source = RecordsSource();
				target = RecordsTarget();
				break;
			case Sample.SwitchExpressions:
				source = SwitchExpressionsSource();
				target = SwitchExpressionsTarget();
				break;
			// Unmatched values give two empty strings, matching the empty label DisplayedName
			// returns for them.
			default:
				source = "";
				target = "";
				break;
		}
	}

	/// <summary>
	/// Sets a constant-only enum beside one with a constructor, a field and a method; only the
	/// second needs a class-based rewrite.
	/// </summary>
	private static string EnumsSource()
	{
		return "public enum SimpleEnum\r" +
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
			"}";
	}

	/// <summary>
	/// The constant-only enum stays a C# enum, while the richer one becomes a sealed class: each
	/// constant is a static readonly instance, InnerEnum gives each instance a plain enum
	/// counterpart, and values, ordinal, ToString and valueOf stand in for the source enum's
	/// built-in members. Ordinals come from nextOrdinal++ in declaration order, so FOO gets 0 and
	/// BAR gets 1; valueOf throws ArgumentException for an unknown name.
	/// </summary>
	private static string EnumsTarget()
	{
		return "using System;\r" +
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
			"}";
	}

	/// <summary>
	/// Covers type parameters with single and '&amp;'-joined bounds, a base class, an implemented
	/// interface, and both together.
	/// </summary>
	private static string GenericClassesSource()
	{
		return "class Foo1<T1 extends aa, T2> extends foobase<f>\r" +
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
			"}";
	}

	/// <summary>
	/// Bounds leave the parameter list for where clauses, '&amp;' becomes a comma, extends and
	/// implements merge into one colon list with the base class first, and classes with no access
	/// modifier become internal; for Foo4, 'T1 extends aa &amp; bb' becomes 'where T1 : aa, bb'.
	/// </summary>
	private static string GenericClassesTarget()
	{
		return "internal class Foo1<T1, T2> : foobase<f> where T1 : aa\r" +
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
			"}";
	}

	private static string FunctionalInterfacesSource()
	{
		return "@FunctionalInterface\r" +
			"public interface FooFunctional\r" +
			"{\r" +
			"\tvoid invoke();\r" +
			"}\r" +
			"\r" +
			"public class UseFunctionalInterface\r" +
			"{\r" +
			"\tvoid method()\r" +
			"\t{\r" +
			"\t\tFooFunctional funcVar = () -> voidMethod();\r" +
			"\t\tfuncVar.invoke();\r" +
			"\t}\r" +
			"\tvoid voidMethod()\r" +
			"\t{\r" +
			"\t}\r" +
			"}";
	}

	/// <summary>
	/// The interface becomes a delegate, so 'funcVar.invoke()' turns into the direct call
	/// 'funcVar()' and '-&gt;' into '=&gt;'; methods without an access modifier become internal
	/// virtual, because source methods can be overridden by default.
	/// </summary>
	private static string FunctionalInterfacesTarget()
	{
		return "public delegate void FooFunctional();\r" +
			"\r" +
			"public class UseFunctionalInterface\r" +
			"{\r" +
			"\tinternal virtual void method()\r" +
			"\t{\r" +
			"\t\tFooFunctional funcVar = () => voidMethod();\r" +
			"\t\tfuncVar();\r" +
			"\t}\r" +
			"\tinternal virtual void voidMethod()\r" +
			"\t{\r" +
			"\t}\r" +
			"}";
	}

	/// <summary>
	/// A generic method whose type parameter list comes before the return type.
	/// </summary>
	private static string GenericMethodsSource()
	{
		return "public <T> void Generic()\r" +
			"{\r" +
			"}";
	}

	/// <summary>
	/// The type parameter moves after the method name, and the public method gains virtual.
	/// </summary>
	private static string GenericMethodsTarget()
	{
		return "public virtual void Generic<T>()\r" +
			"{\r" +
			"}";
	}

	/// <summary>
	/// Contrasts anonymous classes built from a single-method interface and from a two-method one.
	/// </summary>
	private static string AnonymousInnerClassesSource()
	{
		return "@FunctionalInterface\r" +
			"public interface Functional\r" +
			"{\r" +
			"\tvoid method();\r" +
			"}\r" +
			"\r" +
			"public interface NonFunctional\r" +
			"{\r" +
			"\tvoid method1();\r" +
			"\tvoid method2(int i, boolean b);\r" +
			"}\r" +
			"\r" +
			"public class ConversionOfAnonymousInnerClasses\r" +
			"{\r" +
			"\tprivate void Test()\r" +
			"\t{\r" +
			"\t\tFunctional funcVar = new Functional()\r" +
			"\t\t{\r" +
			"\t\t\tpublic void method()\r" +
			"\t\t\t{\r" +
			"\t\t\t\tsomeCode();\r" +
			"\t\t\t}\r" +
			"\t\t};\r" +
			"\r" +
			"\t\tNonFunctional localVar = new NonFunctional()\r" +
			"\t\t{\r" +
			"\t\t\tpublic void method1()\r" +
			"\t\t\t{\r" +
			"\t\t\t\tsomeCode();\r" +
			"\t\t\t}\r" +
			"\t\t\tpublic void method2(int i, boolean b)\r" +
			"\t\t\t{\r" +
			"\t\t\t\tsomeCode();\r" +
			"\t\t\t}\r" +
			"\t\t};\r" +
			"\t}\r" +
			"}";
	}

	/// <summary>
	/// The single-method case collapses to a lambda over a delegate, while the two-method case
	/// becomes a private nested class named after the interface plus 'AnonymousInnerClass', which
	/// takes the enclosing instance through its constructor in place of the implicit outer
	/// reference; boolean becomes bool.
	/// </summary>
	private static string AnonymousInnerClassesTarget()
	{
		return "public delegate void Functional();\r" +
			"\r" +
			"public interface NonFunctional\r" +
			"{\r" +
			"\tvoid method1();\r" +
			"\tvoid method2(int i, bool b);\r" +
			"}\r" +
			"\r" +
			"public class ConversionOfAnonymousInnerClasses\r" +
			"{\r" +
			"\tprivate void Test()\r" +
			"\t{\r" +
			"\t\tFunctional funcVar = () =>\r" +
			"\t\t{\r" +
			"\t\t\tsomeCode();\r" +
			"\t\t};\r" +
			"\r" +
			"\t\tNonFunctional localVar = new NonFunctionalAnonymousInnerClass(this);\r" +
			"\t}\r" +
			"\r" +
			"\tprivate class NonFunctionalAnonymousInnerClass : NonFunctional\r" +
			"\t{\r" +
			"\t\tprivate readonly ConversionOfAnonymousInnerClasses outerInstance;\r" +
			"\r" +
			"\t\tpublic NonFunctionalAnonymousInnerClass(ConversionOfAnonymousInnerClasses outerInstance)\r" +
			"\t\t{\r" +
			"\t\t\tthis.outerInstance = outerInstance;\r" +
			"\t\t}\r" +
			"\r" +
			"\t\tpublic void method1()\r" +
			"\t\t{\r" +
			"\t\t\tsomeCode();\r" +
			"\t\t}\r" +
			"\t\tpublic void method2(int i, bool b)\r" +
			"\t\t{\r" +
			"\t\t\tsomeCode();\r" +
			"\t\t}\r" +
			"\t}\r" +
			"}";
	}

	/// <summary>
	/// Shows built-in annotations, a marker interface and a user-defined annotation type with a
	/// default element value.
	/// </summary>
	private static string AnnotationsSource()
	{
		return "@Override\r" +
			"public void SampleOverride()\r" +
			"{\r" +
			"}\r" +
			"\r" +
			"@Deprecated\r" +
			"public void SampleDeprecated()\r" +
			"{\r" +
			"}\r" +
			"\r" +
			"class ImplementsSerializable implements Serializable\r" +
			"{\r" +
			"}\r" +
			"\r" +
			"// conversion of a user annotation:\r" +
			"@Retention(RetentionPolicy.RUNTIME)\r" +
			"@Target({ElementType.TYPE, ElementType.METHOD})\r" +
			"@Inherited\r" +
			"@interface DocNotes {\r" +
			"\tString author();\r" +
			"\tString date();\r" +
			"\tint currentRevision() default 1;\r" +
			"}\r" +
			"@DocNotes(author = \"A.J.\", date = \"April 2014\", currentRevision = 2)\r" +
			"class UsesAnnotation\r" +
			"{\r" +
			"}";
	}

	private static string AnnotationsTarget()
	{
		return "using System;\r" +
			"\r" +
			"public override void SampleOverride()\r" +
			"{\r" +
			"}\r" +
			"\r" +
			"[Obsolete]\r" +
			"public virtual void SampleDeprecated()\r" +
			"{\r" +
			"}\r" +
			"\r" +
			"[Serializable]\r" +
			"internal class ImplementsSerializable\r" +
			"{\r" +
			"}\r" +
			"\r" +
			"// conversion of a user annotation:\r" +
			"[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]\r" +
			"internal class DocNotes : Attribute\r" +
			"{\r" +
			"\tinternal string author;\r" +
			"\tinternal string date;\r" +
			"\tinternal int currentRevision;\r" +
			"\r" +
			"\tpublic DocNotes(String author, String date, int currentRevision = 1)\r" +
			"\t{\r" +
			"\t\tthis.author = author;\r" +
			"\t\tthis.date = date;\r" +
			"\t\tthis.currentRevision = currentRevision;\r" +
			"\t}\r" +
			"}\r" +
			"[DocNotes(author : \"A.J.\", date : \"April 2014\", currentRevision : 2)]\r" +
			"internal class UsesAnnotation\r" +
			"{\r" +
			"}";
	}

	/// <summary>
	/// An interface and a class that implements it, both without access modifiers.
	/// </summary>
	private static string InterfacesSource()
	{
		return "interface IFoo\r" +
			"{\r" +
			"\tvoid InterfaceMethod();\r" +
			"}\r" +
			"\r" +
			"class Foo implements IFoo\r" +
			"{\r" +
			"\tvoid InterfaceMethod()\r" +
			"\t{\r" +
			"\t}\r" +
			"}";
	}

	/// <summary>
	/// Missing access modifiers become internal and 'implements' becomes ':'; the implementing
	/// method is written as internal virtual.
	/// </summary>
	private static string InterfacesTarget()
	{
		return "internal interface IFoo\r" +
			"{\r" +
			"\tvoid InterfaceMethod();\r" +
			"}\r" +
			"\r" +
			"internal class Foo : IFoo\r" +
			"{\r" +
			"\tinternal virtual void InterfaceMethod()\r" +
			"\t{\r" +
			"\t}\r" +
			"}";
	}

	/// <summary>
	/// An arrow-form switch expression with a combined case label and a default, over an enum
	/// declared beside it.
	/// </summary>
	private static string SwitchExpressionsSource()
	{
		return "void method()\r" +
			"{\r" +
			"\tFruit fruit = Fruit.APPLE;\r" +
			"\tint numberOfLetters = switch (fruit) {\r" +
			"\t\tcase PEAR -> 4;\r" +
			"\t\tcase APPLE, MANGO -> 5;\r" +
			"\t\tcase PAPAYA -> 6;\r" +
			"\t\tdefault -> 0;\r" +
			"\t};\r" +
			"}\r" +
			"\r" +
			"enum Fruit\r" +
			"{\r" +
			"\tAPPLE,\r" +
			"\tMANGO,\r" +
			"\tPAPAYA,\r" +
			"\tPEAR\r" +
			"}";
	}

	/// <summary>
	/// The switched value moves in front of the switch keyword, labels gain the enum type name,
	/// 'APPLE, MANGO' becomes 'Fruit.APPLE or Fruit.MANGO', default becomes the discard '_', and
	/// arms end in commas; for APPLE the expression yields 5.
	/// </summary>
	private static string SwitchExpressionsTarget()
	{
		return "internal virtual void method()\r" +
			"{\r" +
			"\tFruit fruit = Fruit.APPLE;\r" +
			"\tint numberOfLetters = fruit switch\r" +
			"\t{\r" +
			"\t\tFruit.PEAR => 4,\r" +
			"\t\tFruit.APPLE or Fruit.MANGO => 5,\r" +
			"\t\tFruit.PAPAYA => 6,\r" +
			"\t\t_ => 0\r" +
			"\t};\r" +
			"}\r" +
			"\r" +
			"internal enum Fruit\r" +
			"{\r" +
			"\tAPPLE,\r" +
			"\tMANGO,\r" +
			"\tPAPAYA,\r" +
			"\tPEAR\r" +
			"}";
	}

	/// <summary>
	/// A record with three components and a method that calls the implicit accessor brand().
	/// </summary>
	private static string RecordsSource()
	{
		return "public record Laptop(String brand, String cpu, int memory) {\r" +
			"    public String lowerCaseBrand() {\r" +
			"        return brand().toLowerCase();\t// uses the hidden auto-generated getter \"brand()\"\r" +
			"\t}\r" +
			"}";
	}

	/// <summary>
	/// The record becomes 'record class' with string types, the accessor call becomes the
	/// positional property brand, toLowerCase maps to ToLower, and the trailing comment is carried
	/// over unchanged.
	/// </summary>
	private static string RecordsTarget()
	{
		return "public record class Laptop(string brand, string cpu, int memory)\r" +
			"{\r" +
			"\tpublic string lowerCaseBrand()\r" +
			"\t{\r" +
			"\t\treturn brand.ToLower(); // uses the hidden auto-generated getter \"brand()\"\r" +
			"\t}\r" +
			"}";
	}

	/// <summary>
	/// Type patterns in an instanceof test, a switch statement and a switch expression, each of
	/// which binds a variable.
	/// </summary>
	private static string PatternMatchingSource()
	{
		return "public void PatternMatching(Object obj)\r" +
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
			"}";
	}

	/// <summary>
	/// instanceof becomes 'is'; the arrow switch statement becomes classic case labels that each
	/// end in break, with System.out.println mapped to Console.WriteLine; the switch expression
	/// puts obj before switch, and Integer and Object become int and object.
	/// </summary>
	private static string PatternMatchingTarget()
	{
		return "using System;\r" +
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
			"}";
	}

	/// <summary>
	/// A final method and an ordinary one in a derived class.
	/// </summary>
	private static string InheritanceSource()
	{
		return "class Foo extends FooBase\r" +
			"{\r" +
			"\tpublic final void SealedMethod()\r" +
			"\t{\r" +
			"\t}\r" +
			"\tpublic void VirtualMethod()\r" +
			"\t{\r" +
			"\t}\r" +
			"}";
	}

	/// <summary>
	/// Source methods can be overridden unless they are final, so the final one drops the keyword
	/// and stays non-virtual, while the ordinary one gains virtual.
	/// </summary>
	private static string InheritanceTarget()
	{
		return "internal class Foo : FooBase\r" +
			"{\r" +
			"\tpublic void SealedMethod()\r" +
			"\t{\r" +
			"\t}\r" +
			"\tpublic virtual void VirtualMethod()\r" +
			"\t{\r" +
			"\t}\r" +
			"}";
	}

	/// <summary>
	/// Byte streams wrapped in buffered readers and writers with named encodings, covering several
	/// write and read overloads.
	/// </summary>
	private static string FileHandlingSource()
	{
		return "import java.io.*;\r" +
			"\r" +
			"public class FileHandling\r" +
			"{\r" +
			"\tpublic void SampleOutput()\r" +
			"\t{\r" +
			"\t\tOutputStream fos = new FileOutputStream(new File(outputFile));\r" +
			"\t\tBufferedWriter bw = new BufferedWriter(new OutputStreamWriter(fos, \"UTF8\"));\r" +
			"\r" +
			"\t\tbw.write(i);\r" +
			"\t\tbw.write(charArray, offset, length);\r" +
			"\t\tString aString;\r" +
			"\t\tbw.write(aString, offset, length);\r" +
			"\t\tbw.close();\r" +
			"\t}\r" +
			"\r" +
			"\tpublic void SampleInput()\r" +
			"\t{\r" +
			"\t\tInputStream fis = new FileInputStream(new File(inputFile));\r" +
			"\t\tBufferedReader br = new BufferedReader(new InputStreamReader(fis, \"unicode\"));\r" +
			"\r" +
			"\t\tint i = br.read();\r" +
			"\t\ti = br.read(charArray, offset, length);\r" +
			"\t\tString s = br.readLine();\r" +
			"\t\tbr.close();\r" +
			"\t}\r" +
			"}";
	}

	/// <summary>
	/// Each stream-over-File constructor collapses into one FileStream that takes the path, mode
	/// and access; the encoding names map to Encoding.UTF8 and Encoding.Unicode; writing an int
	/// goes to BaseStream.WriteByte, and the string write with offset and length becomes Write of a
	/// Substring.
	/// </summary>
	private static string FileHandlingTarget()
	{
		return "using System.IO;\r" +
			"using System.Text;\r" +
			"\r" +
			"public class FileHandling\r" +
			"{\r" +
			"\tpublic virtual void SampleOutput()\r" +
			"\t{\r" +
			"\t\tStream fos = new FileStream(outputFile, FileMode.Create, FileAccess.Write);\r" +
			"\t\tStreamWriter bw = new StreamWriter(fos, Encoding.UTF8);\r" +
			"\r" +
			"\t\tbw.BaseStream.WriteByte(i);\r" +
			"\t\tbw.Write(charArray, offset, length);\r" +
			"\t\tstring aString;\r" +
			"\t\tbw.Write(aString.Substring(offset, length));\r" +
			"\t\tbw.Close();\r" +
			"\t}\r" +
			"\r" +
			"\tpublic virtual void SampleInput()\r" +
			"\t{\r" +
			"\t\tStream fis = new FileStream(inputFile, FileMode.Open, FileAccess.Read);\r" +
			"\t\tStreamReader br = new StreamReader(fis, Encoding.Unicode);\r" +
			"\r" +
			"\t\tint i = br.Read();\r" +
			"\t\ti = br.Read(charArray, offset, length);\r" +
			"\t\tstring s = br.ReadLine();\r" +
			"\t\tbr.Close();\r" +
			"\t}\r" +
			"}";
	}

	/// <summary>
	/// List and map calls that use fully qualified collection types and the boxed Integer.
	/// </summary>
	private static string CollectionsSource()
	{
		return "private void Collections()\r" +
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
			"}";
	}

	/// <summary>
	/// ArrayList and HashMap become List and Dictionary with int for Integer; add with an index
	/// becomes Insert, while set, get and put become indexer accesses, size becomes Count, and
	/// isEmpty becomes 'Count == 0'. For example, add(1) then add(1, 2) give [1, 2], and set(0, i)
	/// writes myList[0].
	/// </summary>
	private static string CollectionsTarget()
	{
		return "using System.Collections.Generic;\r" +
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
			"}";
	}
}
