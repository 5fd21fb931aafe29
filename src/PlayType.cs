/// <summary>
/// What a tap does next in the story scenes: NONE re-reads the row's page, PLAY shows the next
/// row, SELECT opens the choices, MOVE shows the row a jump landed on, FINISH ends the scene,
/// QUIT ends the stage and COMPLETE ends the scenario.
/// </summary>
public enum PlayType
{
    NONE,
    PLAY,
    SELECT,
    FINISH,
    MOVE,
    QUIT,
    COMPLETE,
}
