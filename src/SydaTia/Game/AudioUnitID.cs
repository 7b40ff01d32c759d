using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Both IDs are static ints that stay 0 until something assigns them.
    /// </summary>
    public class AudioUnitID
    {
        /// <summary>
        /// 背景音乐资源ID
        /// </summary>
        public static int MUSIC_BGID;

        /// <summary>
        /// 背景音乐资源ID
        /// </summary>
        public static int MUSIC_MONSTERBATTLE;
    }
}
