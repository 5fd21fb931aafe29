/// <summary>
/// Init type values put in swap data. Raffle is 1, the value the love data screen passes as
/// ScenePrevInitType so that going back reopens MyRoom on its love data view.
/// </summary>
public enum SceneInitializeType
{
    None = 0,
    Raffle = 1,
}
