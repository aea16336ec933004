// The engine and the project's statics are shared, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
