using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts every test on a fresh engine and an empty save file, as a first launch of the player would.
static class Boot
{
    public static void Fresh()
    {
        EngineHost.Reset(Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N") + ".json"));
    }
}
