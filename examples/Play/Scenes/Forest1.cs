using ARPG.Common;
using UnityEngine;
using static Play.Build;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The camera the stage is seen through: Camera, ShakeCamera (scene setup waits for it), CameraTransform.</summary>
        static GameObject MainCamera(Transform parent, float x, float y)
        {
            var cam = Obj("Main Camera", parent, "MainCamera", null, x, y);
            cam.transform.localPosition = new Vector3(x, y, -10);
            cam.AddComponent<Camera>();
            cam.AddComponent<CameraTransform>();
            cam.AddComponent<ShakeCamera>();
            return cam;
        }

        static GameObject Ground(Transform parent, string name, float x, float y, float width, float height)
        {
            var ground = Obj(name, parent, null, "Ground", x, y);
            Box(ground, width, height);
            return ground;
        }

        static void Entrance(Transform parent, string name, float x, float y, TypeDirection direction, bool isDefault = false)
        {
            Add<ScenePosition>(Obj("position_" + name, parent, x: x, y: y), p => { p.positionName = name; p.defaultDirection = direction; p.isDefault = isDefault; });
        }

        /// <summary>The first stage: ground, the player, the camera and the default entrance "left".</summary>
        static void Forest1()
        {
            var stage = Build.Root<Stage>("Root");
            stage.bgmClip = Assets.BgmForest;
            stage.isRestartScene = true;
            var root = stage.transform;
            Ground(root, "ground", 0, -1.5f, 40, 1);
            Entrance(root, "left", -8, 0, TypeDirection.Right, isDefault: true);
            Player(root, -8, 0);
            // The camera eases toward its point; scene setup resets it there.
            var point = Obj("camera_point", root, x: 0, y: 2);
            Add<InterpolationCamera>(MainCamera(root, 0, 2), c => c.targetObject = point);
            Obj("enemy", root);
            Forest1Combat(root);
            Forest1Enemies(root);
            Forest1Gimmicks(root);
        }

        /// <summary>What the combat jobs need in Forest1 (Scenes/Combat.cs).</summary>
        static partial void Forest1Combat(Transform root);

        /// <summary>The behaviour-tree enemies of Forest1 (Scenes/Enemies.cs).</summary>
        static partial void Forest1Enemies(Transform root);

        /// <summary>Doors, areas, cameras, the stage select book and the small insect (Scenes/Gimmicks.cs).</summary>
        static partial void Forest1Gimmicks(Transform root);
    }
}
