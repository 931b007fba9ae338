/// <summary>
/// Screens for SetBannerPosition; tests expect Loading at bottom, others top-right.
/// </summary>
public enum MyBannerScreen
{
	Setting,
	Loading,
	Pause,
	Pass,
	Fail
}
