/* The engine stand-in is one global scene: tests run one at a time. */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
