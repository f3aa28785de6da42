using System.Collections.Generic;
using System.Text;

// the obfuscated names callers use for LambdaBlockConverter (_g2101) members
internal static partial class LambdaBlockConverter
{
	public static void _g2105(ref string line, List<string> lines, int lineIndex, ref int currentIndex, _g2119 state, StringBuilder output) => ExtractLambdaBlocks(ref line, lines, lineIndex, ref currentIndex, state, output);
}
