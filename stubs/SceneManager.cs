// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): loads by build index through
// the host's scene builder.
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager {
    public static Action<int> build;   // set by the host: builds a scene's objects by build index
    public static bool building;
    private static int next = -1;
    private static AsyncOperation loading;

    public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;

    public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => loading = new AsyncOperation { scene = sceneBuildIndex };

    // At the start of a frame: an asynchronous load goes on, then a pending scene opens.
    internal static void Advance() {
        if (loading?.progress >= 0.9f && loading.allowSceneActivation) {
            next = loading.scene;
            loading.progress = 1;
            loading.isDone = true;
            loading = null;
        }
        else if (loading != null) {
            loading.progress = Math.Min(loading.progress + 0.3f, 0.9f);
        }
        if (next < 0) return;
        foreach (var g in Engine.objects) g.destroyed = true;
        Engine.objects.Clear();
        building = true;
        build(next);
        building = false;
        Engine.Log($"Scene {next} opened");
        next = -1;
    }
}
