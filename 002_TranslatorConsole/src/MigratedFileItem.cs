/*
 * Carries one output file's text, the encoding to write it with and its destination path, for
 * SaveMigratedFile to write out.
 */
using System.Text;

public sealed class MoveMeMigratedFileItem
{
    public string Original { get; private set; }
    public Encoding Encoding { get; private set; }
    public string SourcePath { get; private set; }

    public MoveMeMigratedFileItem(string fileContents, Encoding encoding, string sourcePath)
    {
        this.Original = fileContents;
        this.SourcePath = sourcePath;
        this.Encoding = encoding;
    }
}
