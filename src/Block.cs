using UnityEngine;
using VacuumShaders.CurvedWorld;

public class Block : ABlock
{
    /// <summary>
    /// return 加分
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public override int HitBlock(Player other)
    {
        // Returns the base score unchanged.
        return base.HitBlock(other);
    }
}
