using Xunit;

// The engine stand-in is one process-wide world (like Unity's): tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
