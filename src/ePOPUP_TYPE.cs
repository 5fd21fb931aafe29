/// <summary>
/// Which buttons a csPopup shows: none, OK only, or yes and no.
/// </summary>
public enum ePOPUP_TYPE
{
	NOBTN,
	OK,
	YESNO,
}
