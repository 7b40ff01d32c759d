/*
 * Weapon kinds with explicit values 0 to 29; None is -1, so default(WeaponType) is Bat rather than
 * None.
 */
namespace SydaTia.Game
{
    public enum WeaponType
    {
        /// <summary>
        /// A field left uninitialized reads as Bat, so None must be set explicitly.
        /// </summary>
        None = -1,

        Bat = 0,
        Baton = 1,
        ChainSaw = 2,
        Cleaver = 3,
        CrowBar = 4,
        FireAxe = 5,
        FryPan = 6,
        GolfClub = 7,
        Hammer = 8,
        Knife = 9,
        Machete = 10,
        MetalPipe = 11,
        Plunger = 12,
        ScrewDriver = 13,
        SledgeHammer = 14,
        Spade = 15,
        Spanner = 16,
        Spatula = 17,
        Sword = 18,
        Weight = 19,
        Wrench = 20,
        Knife2 = 21,
        Lamp = 22,
        RoadCone = 23,
        WarningSign = 24,
        BrokenBottle = 25,
        Rake = 26,
        Chair = 27,
        FireExtinguisher = 28,
        Guitar = 29,
    }
}
