using Xunit;

// The game keeps static state (singletons, the engine's player loop): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
