// Builds the gameplay scene (build index 1) as the Unity scene would be.
using UnityEngine;

public static class GameScene
{
    public static void Build()
    {
    }
}
