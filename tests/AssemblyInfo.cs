// MonoGame ties graphics calls to the thread that made the first device, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
