/*
 * Screen-size helpers: they scale a rectangle given as screen fractions to pixels, and measure how
 * many screen pixels a world-space scale vector spans through a camera. They can also read the x
 * lossy scale of a transform, with Camera.main as the default camera and transform.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 유니티 엔진에서 management화면에 사용되는 유틸성 기능을 모은 클래스
/// </summary>
public class UtilScreen
{
	public UtilScreen ()
	{
	}

	/// <summary>
	/// 현재 스크린 크기에 대비 해서 Rect 사이즈를 조절 해줍니다.
	/// </summary>
	/// <returns>The rect screen ratio.</returns>
	/// <param name="left">Left.</param>
	/// <param name="top">Top.</param>
	/// <param name="width">Width.</param>
	/// <param name="height">Height.</param>
	public static Rect InstanceRectScreenRatio(float left, float top, float width, float height)
	{
		float widthRatio = Screen.width;
		float heightRatio = Screen.height;

		// Inputs are fractions of the screen. A left of 0.5 on a 1080-pixel-wide screen gives 540.
		return new Rect(left * widthRatio, top * heightRatio, width * widthRatio, height * heightRatio);
	}

	/// <summary>
	/// 로컬 좌표의 스케일을 스크린 좌표로 변경하여 변경.
	/// </summary>
	/// <returns>The to screen scale unit.</returns>
	/// <param name="targetCamera">Target camera.</param>
	public static float LocalToScreenScaleUnit(Camera targetCamera = null)
	{
		if (targetCamera == null)
		{
			targetCamera = Camera.main;
		}

		// Uses the camera's own lossy scale and returns only the x pixel span.
		return LocalToScreenScale(targetCamera, targetCamera.transform.lossyScale).x;
	}

	/// <summary>
	/// 월드에서의 스케일을 특정 스크린 좌표로 변경.
	/// WorldToScreenPoint 스케일을 이용하여
	/// 1 Unit 단위가 해당 스크린에 출력 되는 픽셀 단위로 출력 해 준다.
	/// </summary>
	public static Vector2 LocalToScreenScale(Camera targetCamera, Vector2 lossyScale)
	{
		Vector2 vecTarget = targetCamera.WorldToScreenPoint(lossyScale);
		Vector2 vec0 = targetCamera.WorldToScreenPoint(Vector2.zero);
		// Both points are projected with z = 0, and their difference is the pixel span of
		// lossyScale. With a perspective camera this depends on how far the camera is from that
		// plane.
		Vector2 latestPos = new Vector2(vecTarget.x - vec0.x, vecTarget.y - vec0.y);

		return latestPos;
	}

	/// <summary>
	/// Camera의 WorldToScreenPoint의 스케일을 통해 로컬 상의 Scale에 기준점에 대한 기준 비율을 표출.
	/// (0,0,0) 상의 좌표에 대한 기준 비율
	/// </summary>
	public float LocalToWorldScaleUnit(Transform standardPoint = null)
	{
		if(standardPoint == null)
		{
			standardPoint = Camera.main.transform;
		}

		// This is an instance method, so it needs a UtilScreen object. It returns the x lossy
		// scale, taken from the main camera's transform when none is given.
		return standardPoint.lossyScale.x;
	}
}
