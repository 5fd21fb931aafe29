/// <summary>
/// Values shared by several screens.
/// </summary>
public class csCommon
{
    /// <summary>
    /// Character numbers as CurrentStoryInfo.CurrentChar holds them (a byte), so they are
    /// constants rather than an enum. The store's fullshot compares the same numbers: 1 goes with
    /// style CH, 2 with LO and 3 with MD.
    /// </summary>
    public class eCHARACTER
    {
        public const byte SERERI = 1;
        public const byte RIRICO = 2;
        public const byte KARIA = 3;
    }
}
