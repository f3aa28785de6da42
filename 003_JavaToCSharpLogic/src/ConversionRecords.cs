/// <summary>
/// Immutable records that bundle related flags or name parts, so conversion steps can pass or
/// return them together; records compare by value, not by reference.
/// </summary>
internal readonly record struct ConsoleCandidates(bool System, bool Out, bool Err, bool In);

internal sealed record MethodReference(string Name, int OverloadIndex);

internal sealed record TypeAlias(string Name, string TypeArguments);

internal sealed record ReturnTypeInfo(string TypeName, string Generics, string ArraySuffix);

internal sealed record TokenContext(bool ExpressionsContainUntranslated, bool UntranslatedOrHelperClasses, bool UnqualifiedThreadMethodsPossible);
