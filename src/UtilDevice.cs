/*
 * Reports fixed device answers: Android is true while iPhone and low-spec are false. GetFrameRate
 * therefore returns 60 as the code stands.
 */
using UnityEngine;

public static class UtilDevice
{
	// 60FPS 코드 
	const int FRAME_RATE_HIGH = 60;

	// 30FPS 코드
	const int FRAME_RATE_LOW = 30;

	/// <summary>
	/// Gets a value indicating whether this <see cref="UtilDevice"/> is I phone.
	/// </summary>
	/// <value><c>true</c> if is I phone; otherwise, <c>false</c>.</value>
	public static bool isIPhone 
	{
		get{ return false; }
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="UtilDevice"/> is android.
	/// </summary>
	/// <value><c>true</c> if is android; otherwise, <c>false</c>.</value>
	public static bool isAndroid
	{
		get{ return true; }
	}

	public static bool isLowSpec 
	{ 
		get 
		{ 
			return false;
		}
	}

	/// <summary>
	/// Gets the frame rate.
	/// </summary>
	/// <returns>The frame rate.</returns>
	public static int GetFrameRate()
	{
		// Since isLowSpec returns false, this always picks FRAME_RATE_HIGH (60). FRAME_RATE_LOW
		// (30) would need isLowSpec to return true.
		return isLowSpec ? FRAME_RATE_LOW : FRAME_RATE_HIGH ;
	}

	static bool IsIPhoneLowTerminal()
	{

		return false;
	}
}
