namespace SydaTia.Game
{
    /// <summary>
    /// The game's constants: TDConstTable.InitArrays sets each static field from the Const table
    /// row of its name. The game reads no constant from the table, so there is none.
    /// </summary>
    public static class ConstType
    {
    }
}
