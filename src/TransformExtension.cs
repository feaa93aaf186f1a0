/*
 * Extension methods on Transform that set the world position, local position or local scale, as a
 * whole or one axis at a time, and add offsets to local axes. All of them fill one shared static
 * Vector3 and then assign it to the transform. The single-axis setters copy the other two axes
 * from the transform's current value in the same space, so only the named axis changes.
 */
using UnityEngine;

public static class TransformExtension
{
	/// <summary>
	/// A shared scratch value. Each method sets all three components before assigning, so nothing
	/// carries over between calls. Because Vector3 is a value type, the assignment copies it, and
	/// later reuse cannot move an earlier transform.
	/// </summary>
	static Vector3	temp	= Vector3.zero;
	

	/// <summary>
	/// All parameters default to 0, so calling it with no arguments moves the transform to the
	/// world origin.
	/// </summary>
	public static void SetPosition(this Transform in_transform, float in_x = 0.0f, float in_y = 0.0f, float in_z = 0.0f)
	{
		temp.Set( in_x , in_y , in_z );
		in_transform.position	= temp;
	}

	public static void SetPositionX(this Transform in_transform, float in_x)
	{
		temp.Set( in_x , in_transform.position.y , in_transform.position.z );
		in_transform.position	= temp;
	}

	public static void SetPositionY(this Transform in_transform, float in_y)
	{
		temp.Set( in_transform.position.x , in_y , in_transform.position.z );
		in_transform.position	= temp;
	}

	public static void SetPositionZ(this Transform in_transform, float in_z)
	{
		temp.Set( in_transform.position.x , in_transform.position.y , in_z );
		in_transform.position	= temp;
	}
	
	public static void SetLocalPosition(this Transform in_transform, float in_x = 0.0f, float in_y = 0.0f, float in_z = 0.0f)
	{
		temp.Set( in_x , in_y , in_z );
		in_transform.localPosition	= temp;
	}
	
	public static void SetLocalPositionX(this Transform in_transform, float in_x)
	{
		temp.Set( in_x , in_transform.localPosition.y , in_transform.localPosition.z );
		in_transform.localPosition	= temp;
	}
	
	public static void SetLocalPositionY(this Transform in_transform, float in_y)
	{
		temp.Set( in_transform.localPosition.x , in_y , in_transform.localPosition.z );
		in_transform.localPosition	= temp;
	}
	
	public static void SetLocalPositionZ(this Transform in_transform, float in_z)
	{
		temp.Set( in_transform.localPosition.x , in_transform.localPosition.y , in_z );
		in_transform.localPosition	= temp;
	}
	
	/// <summary>
	/// Adds to the current value. A local position of (1,2,3) with in_x 0.5 becomes (1.5,2,3).
	/// </summary>
	public static void AddLocalPositionX(this Transform in_transform, float in_x)
	{
		temp.Set( in_transform.localPosition.x + in_x , in_transform.localPosition.y , in_transform.localPosition.z );
		in_transform.localPosition	= temp;
	}
	
	public static void AddLocalPositionY(this Transform in_transform, float in_y)
	{
		temp.Set( in_transform.localPosition.x , in_transform.localPosition.y + in_y , in_transform.localPosition.z );
		in_transform.localPosition	= temp;
	}
	
	public static void AddLocalPositionZ(this Transform in_transform, float in_z)
	{
		temp.Set( in_transform.localPosition.x , in_transform.localPosition.y , in_transform.localPosition.z + in_z );
		in_transform.localPosition	= temp;
	}

	/// <summary>
	/// With no arguments every axis defaults to 0, which gives a zero scale.
	/// </summary>
	public static void SetLocalScale(this Transform in_transform, float in_x = 0.0f, float in_y = 0.0f, float in_z = 0.0f)
	{
		temp.Set( in_x , in_y , in_z );
		in_transform.localScale	= temp;
	}
	
	public static void SetLocalScaleX(this Transform in_transform, float in_x)
	{
		temp.Set( in_x , in_transform.localScale.y , in_transform.localScale.z );
		in_transform.localScale	= temp;
	}
	
	public static void SetLocalScaleY(this Transform in_transform, float in_y)
	{
		temp.Set( in_transform.localScale.x , in_y , in_transform.localScale.z );
		in_transform.localScale	= temp;
	}
	
	public static void SetLocalScaleZ(this Transform in_transform, float in_z)
	{
		temp.Set( in_transform.localScale.x , in_transform.localScale.y , in_z );
		in_transform.localScale	= temp;
	}
}
