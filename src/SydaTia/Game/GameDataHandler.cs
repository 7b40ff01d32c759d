using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Loads and saves GameData (GameData.json in the save folder); GameData and its parts mark
    /// s_DataDirtyRecorder when they change.
    /// </summary>
    public class GameDataHandler : DataClassHandler<GameData>
    {
    }
}
