/*
 * Defines keyboard kinds and LED colour states, each with a fixed numeric value.
 */
namespace Avalaunch
{
	public enum keyboardType
	{
		xbFtp = 1,
		xToolBox = 2,
	}

	public enum led
	{
		off = 0,
		red = 1,
		green = 2,
		orange = 3,
	}
}
