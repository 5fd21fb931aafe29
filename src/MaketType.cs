/// <summary>
/// The store the game was installed from; csNetManager sends it as a one-letter market code and
/// csPurchaseManager picks its billing kit by it.
/// </summary>
public enum MaketType
{
	ANDROID,
	IPHONE,
	KT,
	SK,
	LG,
	PC,
	Naver,
	Rakuten,
}
