using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace Play
{
    /// <summary>
    /// Placeholder art and sound: blank sprites and clips with names only. Every clip the game plays is
    /// listed here with the volume and loop flag the SoundManager reads from its SoundDataContainer.
    /// </summary>
    public static partial class Assets
    {
        // Filled by the clip fields of every part of this class, whatever order their files initialise in.
        static List<SoundFileData> sounds;

        static AudioClip Clip(string name, float length, float volume = 1, bool loop = false)
        {
            (sounds ??= new List<SoundFileData>()).Add(new SoundFileData { name = name, guid = name, volume = volume, isLoop = loop });
            return Host.Clip(name, length);
        }

        public static SoundFileData[] Sounds { get { return sounds.ToArray(); } }

        static List<Flag> flags;

        /// <summary>A save flag with a fixed guid, so saved data finds it again.</summary>
        static Flag NewFlag(string name, FlagType type)
        {
            var flag = Flag.CreateNewFlag();
            flag.name = name;
            flag.guid = name;
            flag.type = type;
            (flags ??= new List<Flag>()).Add(flag);
            return flag;
        }

        public static Flag[] Flags { get { return flags == null ? new Flag[0] : flags.ToArray(); } }

        public static Sprite Blank(string name) { return Host.Sprite(name); }

        public static readonly AudioClip BgmForest = Clip("bgm_forest", 60, 0.6f, true);
        public static readonly AudioClip SeSwing = Clip("se_swing", 0.3f, 0.8f);
        public static readonly AudioClip[] VoiceAttack = { Clip("voice_attack1", 0.5f), Clip("voice_attack2", 0.5f) };
        public static readonly AudioClip SeBowInit = Clip("se_bow_init", 0.3f, 0.8f);
        public static readonly AudioClip SeBowRelease = Clip("se_bow_release", 0.3f, 0.8f);
        public static readonly AudioClip[] VoiceDamage = { Clip("voice_damage1", 0.5f), Clip("voice_damage2", 0.5f) };
        public static readonly AudioClip VoiceDead = Clip("voice_dead", 1);
        public static readonly AudioClip SeHit = Clip("se_hit", 0.3f);
        public static readonly AudioClip SeFinish = Clip("se_finish", 0.5f);
    }
}
