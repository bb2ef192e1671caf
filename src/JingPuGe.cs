using UnityEngine;

/// <summary>
/// The attack buttons: G1, G2, G3 and U.
/// </summary>
public class JingPuGe
{
    public enum attackType
    {
        normalAttack = 1,
        spacialAttack = 2,
        dashAttack = 3,
        ultimateAttack = 4
    }
}
