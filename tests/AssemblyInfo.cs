using Xunit;

// The tests share the one in-memory job of the host stand-in.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
