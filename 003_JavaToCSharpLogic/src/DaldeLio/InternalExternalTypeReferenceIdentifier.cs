/*
 * Tags each occurrence of a registered external type name, and of its last dotted segment, by
 * appending a fixed marker string; RemoveMarkers deletes every copy of the marker.
 */
using System;
using System.Collections.Concurrent;

namespace DaldeLio
{
    public static partial class InternalExternalTypeReferenceIdentifier
    {
        /// <summary>
        /// The marker is appended directly after the matched name.
        /// </summary>
        private const string END_CURRENT_TYPE_CHAR = "_northwind_bypass_conversion";

        public static void MarkReferences(ref string convertedCode)
        {
            foreach (string currExternalType in ExternalTypeRegistry.EXTERNAL_TYPES)
            {
                int nextIndex = -1;
                // The search starts one character after each hit, so each occurrence is tagged
                // once in this pass.
                while ((nextIndex = StringHelperClass.IndexOfIgnoreCase(convertedCode, currExternalType, nextIndex + 1, true)) > -1)
                    convertedCode = convertedCode.Insert(nextIndex + currExternalType.Length, END_CURRENT_TYPE_CHAR);

                // the last part of the fully qualified class name in case it is encountered through a 'using' statement with a partial name
                int lastPeriod = currExternalType.LastIndexOf('.');
                // Names without a dot are only tagged in the full-name pass above.
                if (lastPeriod > -1)
                {
                    string truncatedType = currExternalType.Substring(lastPeriod + 1);
                    int nextTruncatedIndex = -1;
                    while ((nextTruncatedIndex = StringHelperClass.IndexOfIgnoreCase(convertedCode, truncatedType, nextTruncatedIndex + 1, true)) > -1)
                       convertedCode = convertedCode.Insert(nextTruncatedIndex + truncatedType.Length, END_CURRENT_TYPE_CHAR);
                }
            }

        }
        public static void RemoveMarkers(ref string convertedCode)
        {
            // Every copy is removed, whichever pass inserted it.
            convertedCode = convertedCode.Replace(END_CURRENT_TYPE_CHAR, "");
        }
    }
}
