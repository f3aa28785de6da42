public enum OperatorParseOptions
{
    None
}
