using UnityEngine;

namespace Play
{
    public static partial class Assets
    {
        /// <summary>The player's last cry when the swamp swallows it (SinkAction hands it to DeadAction).</summary>
        public static readonly AudioClip VoiceSink = Clip("voice_sink", 1);
    }
}
