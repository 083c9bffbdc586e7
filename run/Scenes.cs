// The player's scenes: build index, name and the root objects each scene holds when loaded.
using UnityEngine;

static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene(0, "Start", () => { });
        EngineHost.RegisterScene(1, "Menu", () => { });
        EngineHost.RegisterScene(2, "Game", () => { });
    }
}
