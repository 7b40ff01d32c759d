/*
 * Ad reward kinds such as power-ups, summons, supply, double income and instant coin.
 */
namespace SydaTia.Game
{
    public enum AdType
    {
        PowerUp,
        SummonGiant,
        SummonReinforcements,
        Supply,
        SummonPowerUp,
        AutoDoubleSummon,
        DoubleIncome,
        InstantCoin
    }
}
