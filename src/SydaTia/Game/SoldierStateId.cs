namespace SydaTia.Game
{
    /// <summary>
    /// Members take implicit values 0 to 6, so inserting one shifts every later number.
    /// </summary>
    public enum SoldierStateId
    {
        // 不可更改顺序
        Idle,           //站立
        Move,           //行走
        RushMove,       //冲刺
        Die,            //死亡
        Attack,         //攻击
        Cheer,          //欢呼
        OutDoorRandomPos,  //野外随机行走
    }
}
