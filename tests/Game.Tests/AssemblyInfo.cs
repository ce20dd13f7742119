// The game keeps its state in static singletons and one save folder, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
