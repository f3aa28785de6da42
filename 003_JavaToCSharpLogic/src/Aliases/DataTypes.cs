// One enum for the primitive/value kind of a type, under all the names the files use.
global using UnderlyingType = CorrespondenceSearch.MetadataType;
global using TypeKind = CorrespondenceSearch.MetadataType;
global using DataKind = CorrespondenceSearch.MetadataType;
global using OptionalType = CorrespondenceSearch.MetadataType;
global using LanguageType = CodeKind;
