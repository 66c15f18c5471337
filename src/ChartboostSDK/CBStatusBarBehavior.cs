/*
 * Defines three status bar options, numbered zero to two by default.
 */
namespace ChartboostSDK
{
public enum CBStatusBarBehavior {
	Ignore,
	RespectButtons,
	Respect
}
}
