/*
 * Builds the scenes the game starts with: Init, with Boot and InitScene on a Root-tagged object,
 * and Resident, with the managers. Manager<T> names a child after T, tags it Manager, adds T and
 * applies the optional setter. SoundManager and EnemyManager are built by hand because they also
 * carry an AudioSource, or a collider and a rigidbody. RootSequence is left at the top level,
 * outside AllManager.
 */
using UnityEngine;
using UnityEngine.Audio;
using static Play.Build;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The first scene: Root with Boot (which loads Resident) and InitScene (which asks for Title).</summary>
        static void Init()
        {
            var root = Obj("Root", tag: "Root");
            root.AddComponent<Boot>();
            root.AddComponent<InitScene>();
        }

        /// <summary>AllManager with the ten managers as children, each tagged Manager, and the RootSequence.</summary>
        static void Resident()
        {
            var all = Obj("AllManager", tag: "Manager");
            all.AddComponent<AllManager>();
            Transform t = all.transform;
            Manager<SequenceManager>(t);
            Manager<TransitionManager>(t);
            Manager<UIManager>(t);
            // 50 and 25 match the rates given to UI_HP in the HUD.
            Manager<PlayerManager>(t, m => { m.HP_Y_StartRate = 50; m.HP_R_StartRate = 25; });
            Manager<DataManager>(t, m =>
            {
                // CreateInstance makes the flag data in memory rather than loading an asset.
                m.flagData = ScriptableObject.CreateInstance<FlagData>();
                m.flagData.flagArray = Assets.Flags;
            });
            var sound = Obj("SoundManager", t, "Manager");
            sound.AddComponent<AudioSource>();
            Add<SoundManager>(sound, m =>
            {
                m.arrayGroup = new[] { new AudioMixerGroup { name = "BGM" }, new AudioMixerGroup { name = "SE" }, new AudioMixerGroup { name = "VOICE" } };
                m.soundDataContainer = ScriptableObject.CreateInstance<SoundDataContainer>();
                m.soundDataContainer.arrayData = Assets.Sounds;
            });
            Manager<TimeManager>(t);
            Manager<InputManager>(t);
            var enemy = Obj("EnemyManager", t, "Manager");
            var area = Box(enemy, 24, 14, trigger: true);
            // The body is kinematic, so it carries the 24 by 14 trigger without gravity moving it.
            Add<Rigidbody2D>(enemy, b => b.isKinematic = true);
            Add<EnemyManager>(enemy, m => m.myCollider = area);
            Manager<DamageManager>(t);

            Add<RootSequence>(Obj("RootSequence"), s => s.KeyFreeTime = 0.5f);
        }

        static T Manager<T>(Transform parent, System.Action<T> set = null) where T : ManagerBase
        {
            return Add(Obj(typeof(T).Name, parent, "Manager"), set);
        }
    }
}
