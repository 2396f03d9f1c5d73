using Xunit;

// Frame.Instance and CPLClient.The are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
