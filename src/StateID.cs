/// <summary>
/// The states of a fighter's state machine; NullStateID stands for no state.
/// </summary>
public enum StateID
{
    NullStateID = 0,
    Idle,
    Attack,
    BeAttacked,
    Lie,
    StandUp,
    StandUpBack,
    Pa,
    Tanqi,
    BeTanqi,
    Win
}
