/// <summary>
/// Game state values, including an explicit Null, and six monster kinds.
/// </summary>
public enum GameState {
    Init,
    Meun,
    Run,
    Wait,
    End,
    Null
}

public enum MonsterType
{
    Monster0,
    Monster1,
    Monster2,
    Monster3,
    Monster4,
    Monster5
}
