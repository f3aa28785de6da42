/*
 * Holds a name and value together with their parent Programming, an address, an argument list,
 * comments and a unit-test name, each set once in the constructor and exposed through get-only
 * properties.
 */
using System.Collections.Generic;

internal sealed class NameValuePair
{
    public Programming ParentProgramming { get; }
    public string Name { get; }
    public string Value { get; }
    public string Address { get; }
    public List<string> Arguments { get; }
    public string Comments { get; }
    public string UnitTestCSharpName { get; }

    public NameValuePair(Programming parentProgramming, string name, string value, string address, List<string> arguments, string comments, string unitTestCSharpName)
    {
        ParentProgramming = parentProgramming;
        Name = name;
        Value = value;
        Address = address;
        Arguments = arguments;
        Comments = comments;
        UnitTestCSharpName = unitTestCSharpName;
    }
}
