using Xunit;

// The device library and the program keep static state (the host interconnect, the product
// list, the language table) and WinForms needs one UI thread at a time: tests run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
