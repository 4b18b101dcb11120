// The stand-in engine is one static player, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class TestData
{
    /// <summary>The tests' own data folder (PlayerPrefs), apart from the start's and other runs'.</summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init() =>
        Example.Host.DataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "teeth-game-tests-" + System.Environment.ProcessId);
}
