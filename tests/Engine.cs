using Xunit;

// The engine stand-in is one process-wide world: tests that run it take turns.
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }
