using Xunit;

// The forms share the host's statics and one X display: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
