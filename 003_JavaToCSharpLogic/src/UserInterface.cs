using System.Collections.Generic;

/// <summary>An interface declared in the converted code, with its abstract methods.</summary>
internal sealed class UserInterface
{
    public List<(string Name, string ReturnType, string GenericTypes)> AbstractMethods { get; } = new List<(string Name, string ReturnType, string GenericTypes)>();

    // an interface with exactly one abstract method converts to a delegate
    public bool IsDelegate(out string methodName, out string returnType, out string genericTypes)
    {
        // Exactly one abstract method makes a delegate. With none or with several, the outs are
        // all "" and the result is false.
        bool isDelegate = AbstractMethods.Count == 1;
        (methodName, returnType, genericTypes) = isDelegate ? AbstractMethods[0] : ("", "", "");
        return isDelegate;
    }
}
