using Xunit;

// The forms share one Mono WinForms driver and UniErrorHandler is a singleton: run tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
