using System.Collections.Generic;

namespace Source.Convert;

internal sealed partial class DeclarationRegistry {
	/// <summary>"variable.getName()" / "variable.setName(value)" on a variable whose type is declared in the converted code: the call becomes the property's (MakeGlobalInnerMethodReferencesExplicit, for the getters and setters that became properties only) (hq2).</summary>
	public void ConvertPropertyAccessorUses(ref string text, string typeName) {
		int dotIndex = -1;
		// The search resumes one character after dotIndex, which after a conversion is the
		// position ConvertGlobalUsage left in memberStart, so the rewritten text is not scanned
		// again.
		while((dotIndex = StringHelper._g1562(text, '.', dotIndex + 1)) > -1) {
			int memberStart = dotIndex + 1;
			string memberName = IdentifierHelper._g930(text, memberStart);
			string qualifier = memberName.Length == 0 ? "" : _g1688._g1753(text, dotIndex, Copyright_LorriVik_g1686.None);
			_g422? qualifierType = qualifier.Length == 0 ? null : MemberReferenceMatcher.ResolveQualifierType(qualifier, out _);
			// A dot with no member name after it, no qualifier, or a qualifier whose type does not
			// resolve is skipped.
			if(qualifierType == null || !_g1597.TryGetValue(qualifierType.Copyright_LorriVik_g401, out List<GenericTypeInfo>? fields))
				continue;
			foreach(GenericTypeInfo field in fields) {
				// Only the first field that converts is used; the loop then breaks.
				if(field.HasPropertyName && field.Declaration._g409 == memberName && field.ConvertGlobalUsage(ref text, typeName, ref memberStart, false)) {
					dotIndex = memberStart;
					break;
				}
			}
		}
	}
}
