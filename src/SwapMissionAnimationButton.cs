/// <summary>
/// The two buttons of the side-story clear reward popup. FairyHeart is the type handed to
/// csBuyFHItemGet (its SubStoryClearItem); SubStoryClear is the Animation scene's init type for the
/// mission clear animation (csAnimation.AnimationType.MissionClear).
/// </summary>
public enum SwapMissionAnimationButton
{
    FairyHeart = 3,
    SubStoryClear = 7,
}
