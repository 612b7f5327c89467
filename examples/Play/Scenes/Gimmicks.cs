using ARPG.Common;
using UnityEngine;
using UnityEngine.StandIn;
using static Play.Build;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Past the ground's right end: more ground, the entrance "right" and the door to Forest2.</summary>
        static partial void Forest1Gimmicks(Transform root)
        {
            Ground(root, "ground_east", 26, -1.5f, 12, 1);
            Entrance(root, "right", 26, 0, TypeDirection.Left);
            Door(root, "door_forest2", 30, "Forest2", "left", ChangeScene.MoveState.Right);
        }

        /// <summary>
        /// The second stage, walked from left to right: the door back to Forest1, the stage select book, a slow area, a
        /// slime whose touch slows, a swamp (sink area between two resume areas) and the small insect. The camera hangs
        /// from a rig that follows the player along a rail, so the book can pan the camera itself; a parallax layer, a
        /// mask and a light follow the camera or the player.
        /// </summary>
        static void Forest2()
        {
            var stage = Build.Root<Stage>("Root");
            stage.bgmClip = Assets.BgmForest;
            stage.isRestartScene = true;
            var root = stage.transform;
            Ground(root, "ground", 10, -1.5f, 60, 1);
            Door(root, "door_forest1", -19, "Forest1", "right", ChangeScene.MoveState.Left);
            Entrance(root, "left", -16, 0, TypeDirection.Right, isDefault: true);
            var player = Player(root, -16, 0);
            Add<SinkAction>(player, s => { s.deadDepth = 1; s.deadVoice = Assets.VoiceSink; });

            var rail = Add<TrackRail>(Obj("rail", root));
            Obj("point", rail.transform, x: -10, y: 2);
            Obj("point", rail.transform, x: 10, y: 2);
            Obj("point", rail.transform, x: 30, y: 4);
            var rig = Obj("camera", root, x: -10, y: 2);
            Add<CameraTransform>(rig);
            Add<DelegatableControl>(rig);
            Add<TrackRailCamera>(rig, c => { c.follower = player; c.trackRail = rail; });
            MainCamera(rig.transform, 0, 0);
            Add<CameraFollower>(Obj("background", root, x: -10, y: 2), f => f.rate = 0.5f);
            Add<CameraFollowMask>(Obj("mask", root), m => { m.material = new Material(); m.textureColor = new Color(0, 0, 0, 0.3f); });
            Add<Follower>(Obj("light", root), f => { f.targetObject = player; f.offset = Vector3.up; });

            StageSelectBook(root, -12, 0, 20);
            Add<SlowArea>(Area(root, "slow_area", -6, 0.5f, 4, 3), a => { a.slowRate = 0.5f; a.isOnlyPlayer = true; });
            Slime(root, 0);
            Add<SinkArea>(Area(root, "swamp_left", 5.5f, -0.5f, 1, 3), a => { a.areaType = SinkArea.AreaType.ResumeLeft; a.parameter = 1; });
            Add<SinkArea>(Area(root, "swamp", 8, -0.5f, 4, 3), a => { a.areaType = SinkArea.AreaType.Sink; a.parameter = 0.5f; });
            Add<SinkArea>(Area(root, "swamp_right", 10.5f, -0.5f, 1, 3), a => { a.areaType = SinkArea.AreaType.ResumeRight; a.parameter = 1; });
            Area(root, "kagimushi_area", 20, 0.5f, 10, 3);
            Area(root, "player_area", 20, 0.5f, 6, 3);
            var insect = Obj("kagimushi", root, x: 22, y: 0);
            Add<SpriteRenderer>(insect, r => r.sprite = Assets.Blank("kagimushi"));
            Add<SmallKagimushi>(insect, k => { k.min = 0.5f; k.max = 2; k.speed = 2; k.idleTimeMin = 0.5f; k.idleTimeMax = 1.5f; });
        }

        /// <summary>A ChangeScene trigger: whoever enters it is walked on while the stage changes.</summary>
        static void Door(Transform parent, string name, float x, string scene, string position, ChangeScene.MoveState move)
        {
            Add<ChangeScene>(Area(parent, name, x, 0.5f, 1, 3), c => { c.sceneName = scene; c.scenePositionName = position; c.moveState = move; });
        }

        static GameObject Area(Transform parent, string name, float x, float y, float width, float height)
        {
            var area = Obj(name, parent, x: x, y: y);
            Box(area, width, height, trigger: true);
            return area;
        }

        /// <summary>The book (shown while the player touches it) and the MapSelect canvas high above: its camera point, a cursor and two stage icons.</summary>
        static void StageSelectBook(Transform parent, float x, float mapX, float mapY)
        {
            var map = Obj("MapSelect", parent, x: mapX, y: mapY);
            Add<Canvas>(map);
            Obj("move_pos", map.transform);
            var cursor = Obj("map_cursor", map.transform);
            Add<Rigidbody2D>(cursor, b => b.gravityScale = 0);
            Box(cursor, 0.2f, 0.2f, trigger: true);
            Add<StageSelectCursor>(cursor, c => c.speed = 4);
            foreach (var icon in new[] { Area(map.transform, "icon_forest1", -3, 0, 0.5f, 0.5f), Area(map.transform, "icon_forest2", 3, 0, 0.5f, 0.5f) })
                Add<SpriteRenderer>(icon, r => r.sprite = Assets.Blank(icon.name));

            var book = Area(parent, "book", x, -0.25f, 1, 1.5f);
            Add<SpriteRenderer>(book, r => r.sprite = Assets.Blank("book"));
            Add<StageSelectBook>(book);
        }

        /// <summary>A slime lying on the ground: a weapon of its own that hurts a little and slows for two seconds.</summary>
        static void Slime(Transform parent, float x)
        {
            var slow = Host.Prefab(Add<Slow_Status>(Obj("slow"), s => { s.statusName = "slow"; s.animName = "slow"; s.slowScaleMove = 0.5f; s.time = 2; }));
            var slime = Area(parent, "slime", x, -0.75f, 0.8f, 0.5f);
            Add<SpriteRenderer>(slime, r => r.sprite = Assets.Blank("slime"));
            Add<WeaponOwner>(slime);
            Add<Weapon>(slime, w => { w.attackParameter = new AttackParameter { power = 1, hitAudioClip = Assets.SeHit, finishAudioClip = Assets.SeFinish }; w.additiveStatusArray = new AdditiveStatus[] { slow }; });
        }
    }
}
