/// <summary>
/// The transitions between fighter states; NullTransition stands for no transition.
/// </summary>
public enum Transition
{
    NullTransition = 0,
    Attack,
    BeAttacked,
    AnimationOver,
    StandUp,
    StandUpBack,
    Lie,
    Pa,
    Tanqi,
    BeTanqi,
    Win
}
