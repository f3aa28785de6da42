global using BraceTracker = BraceCounter;
global using _g99 = BraceCounter;
global using UserDefinedType = EnumTypeInfo;
global using EnumFeatures = EnumTypeOptions;
global using ClassType = _g160;
global using KeyValueTypeCodeConverter = ConverterBehavior;
global using _g2270 = ConverterBehavior;
