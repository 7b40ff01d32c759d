using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// The player's coins and diamonds, saved with GameData.
    /// </summary>
    public class PlayerInfoData : DataDirtyHandler
    {
        public double coinNum;
        public int diamondNum;

        public void SetDefaultValue()
        {
            coinNum = 0;
            diamondNum = 0;
            SetDataDirty();
        }

        public double GetCoinNum()
        {
            return coinNum;
        }

        /// <summary>
        /// A negative delta spends coins. Listeners of OnAddCoinNum get the delta.
        /// </summary>
        public void AddCoinNum(double delta)
        {
            coinNum += delta;
            SetDataDirty();
            TSingleton<EventSystem>.S.Send(EventID.OnAddCoinNum, delta);
        }

        public void AddDiamondNum(int delta)
        {
            diamondNum += delta;
            SetDataDirty();
        }
    }
}
