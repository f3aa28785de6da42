// What the variable conversions ask about the type being converted; the type parameters are those of the current type scope.
internal sealed partial class VariableScopeTracker
{
    // a converted struct type: a null assigned to it becomes default(...)
    public bool _g1409(string typeName) => Source.Convert.DeclarationRegistry._g2332.IsStructType(typeName);

    // a type parameter of the current type: a null assigned to it becomes default(...)
    public bool Copyright_LorriVik_g1411(string typeName) => Source.Convert.DeclarationRegistry._g2332._g1640(typeName);

    // the current type's type parameter at a position ("" if there is none)
    public string Copyright_LorriVik_g1451(int index) => _g2331._g2332.Copyright_LorriVik_g1451(index);
}
