

namespace TS_Conversion_Console
{
    public static class EUAText
    {
        /// <summary>
        /// Kept in the order the headings appear in LicenseText; editing a heading in only one
        /// place makes the list and the text disagree.
        /// </summary>
        public static readonly System.Collections.Generic.List<string> SectionTitles =
        [
            "License Agreement",
            "Free Edition vs Premium Edition License",
            "Use of the Software",
            "Governing Law",
            "Disclaimer of Warranty"
        ];

        /// <summary>
        /// Builds the text by plain concatenation with CRLF line ends, each heading and paragraph
        /// followed by a blank line. sourceLanguage is inserted several times and targetLanguage
        /// once: with "Java" and "C#" the text reads "the original Java source code" and "indicated
        /// by the C# compiler".
        /// </summary>
        public static string LicenseText(string sourceLanguage, string targetLanguage)
        {
            string returnString;

            returnString = AppCore.CurrentProductName + "® Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " by LorriVik Inc.\r\nAll rights reserved.\r\n\r\n";
            returnString += "This license applies to " + AppCore.CurrentProductName + ", hereafter referred to as \"the converter\".\r\n\r\n";
            // Heading lines must match the strings in SectionTitles exactly.
            returnString += "License Agreement\r\n\r\n";
            returnString += "You should carefully read the following terms and conditions before using this software. Your use of this software indicates your acceptance of this license agreement.\r\n\r\n";
            returnString += "Free Edition vs Premium Edition License\r\n\r\n";
            returnString += "Before being unlocked, the Free Edition license is in effect. The Free Edition allows a single person to use the software on one or more computers, but has some feature restrictions.\r\n\r\n";
            returnString += "When unlocked with a valid registration code issued by LorriVik, the Premium Edition license is in effect. The Premium Edition allows a single person to use the software on one or more computers without the restrictions of the Free Edition.\r\n\r\n";
            returnString += "The Premium Edition license is a subscription license which includes updates (access to the latest version) and support. Support only applies to the latest version of the converter.\r\n\r\n";
            returnString += "When the license period is over, the converter will default to the Free Edition until you purchase a new subscription license.\r\n\r\n";
            returnString += "LorriVik has the right to invalidate an existing registration code and revoke the Premium Edition license if a refund is issued or the terms of this agreement are violated by the user.\r\n\r\n";
            returnString += "Use of the Software\r\n\r\n";
            returnString += "You are not authorized to modify or reverse-engineer this software. You are not authorized to distribute this software. Valid copies of this software are only available through the LorriVik website or the Microsoft Store.\r\n\r\n";
            returnString += "LorriVik places no ownership claim or restriction on any portion of the conversion output. Helper classes inserted by the converter have copyright notices, but these classes can be freely used provided that the copyright notices remain intact.\r\n\r\n";
            returnString += "Ownership of the source code is not changed by conversion to another programming language. The user should recognize that the original source code ownership applies to the converted code also.\r\n\r\n";
            returnString += "You are not authorized to display any portion of the converter output in another automated conversion utility.\r\n\r\n";
            returnString += "Governing Law\r\n\r\n";
            returnString += "The laws of the Province of British Columbia, Canada shall govern this agreement.\r\n\r\n";
            returnString += "Disclaimer of Warranty\r\n\r\n";
            returnString += "This software is sold \"as is\" and without warranties as to performance or accuracy or any other warranties whether expressed or implied. Because of the diverse hardware and software environments into which the converter may be placed, no warranty of fitness for a particular purpose is offered.\r\n\r\n";
            // The only paragraphs that depend on the arguments; null arguments would simply be
            // concatenated as empty text.
            returnString += "Most conversions of " + sourceLanguage + " source code may require many adjustments to the conversion output since some of the complexity or ambiguity of the original " + sourceLanguage + " code may be unresolved by the converter. Comments may be inserted into the output to indicate some of the adjustments that cannot be handled by the converter; some adjustments may be indicated by the " + targetLanguage + " compiler when attempting to compile the converted code; and testing may reveal that further adjustments are required to achieve the same results as the original " + sourceLanguage + " source code.\r\n\r\n";
            returnString += "The converter does not delete any of the original " + sourceLanguage + " source code, and LorriVik strongly advises that the original " + sourceLanguage + " source code not be deleted. Any program must be thoroughly tested before relying on it. The user must assume the entire risk of using the program. Any liability of the seller will be limited exclusively to improving the software and making new versions available or refunding the license purchase price. Improvement of the software will be at the discretion of LorriVik.\r\n\r\n";
            // Repeats the year range from a second call with the same product, so the first and
            // last lines agree.
            returnString += "Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " LorriVik Inc.\r\n";

            // Unlike the paragraphs, the closing line ends with a single CRLF and no blank line
            // after it.
            return returnString;
        }
    }

}
