// The engine stand-in is one player per process: tests run one at a time.
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]
