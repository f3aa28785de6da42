// The program item a NameValuePair belongs to.
internal sealed class Programming
{
}
