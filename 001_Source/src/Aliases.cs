// The desktop's names for the library's conversion passes (003 src/Aliases/Pipeline.cs has the forwarders under these names).
global using SharedLogic = PassConverter;
global using PostProcessing = PassConverter;
global using PostProcessingStep = ConversionPass;
global using CommentOutUnconvertedCode = PassConverter;
global using CommentProcessing = PassConverter;
global using ProgramComments = PassConverter;
