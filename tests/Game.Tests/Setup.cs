using Xunit;

// The engine stand-in keeps one global state (scene, objects, frames), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
