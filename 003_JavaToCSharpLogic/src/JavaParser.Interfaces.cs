using Source.Convert;

public static partial class JavaParser
{
    // the interface declared in the converted code under this (simple or qualified) name, with its abstract methods
    internal static UserInterface FindUserInterfaceContainingName(string name)
    {
        // A name that is not registered, or is registered as something other than an interface,
        // yields null rather than an empty UserInterface.
        if (!Source.Convert.DeclarationRegistry._g2332._g1615(name, out EnumTypeInfo type) || type.Copyright_LorriVik_g1396 != _g160.InterfaceType)
            return null;

        // A registered interface with no abstract methods still returns a non-null UserInterface
        // with an empty list.
        UserInterface userInterface = new UserInterface();
        foreach (NestedTypeInfo member in Source.Convert.DeclarationRegistry._g2332.DeclaredMembersOf(type._g1459))
        {
            // recorded by AddMethodOrConstructorInfo: IsTopLevel = constructor, IsStatic = abstract, attribute type arguments = return type
            if (!member.IsTopLevel && member.IsStatic)
                userInterface.AbstractMethods.Add((member.TypeName, member.ConversionAttribute._g2254, ""));
        }
        return userInterface;
    }
}
