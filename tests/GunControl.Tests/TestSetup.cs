using Xunit;

// The tests share the virtual board's settings file, its TCP port and the WinForms message loop.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
