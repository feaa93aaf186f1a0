/*
 * Small Unity helpers for checking whether a GameObject is missing or inactive, making a sized UI
 * spacer under a parent, turning 0–255 colour channels into a Color, and reassigning a material's
 * shader by name.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;

/// <summary>
/// Unity Engine 쪽에서 사용하는 기능 모음 
/// </summary>
public static class UtilEngine
{
	/// <summary>
	/// Multiplying by 1/255 maps a 0–255 channel to 0–1. For example, 128 gives about 0.502 and 255
	/// gives 1.
	/// </summary>
	private static float divisor = 1f / 255;

	public static bool IsNullOrInactive(GameObject target)
	{
		return target == null || !target.activeInHierarchy || !target.activeSelf;
	}

	/// <summary>
	/// 빈 공간을 표시해 주기 위한 오브젝트를 출력합니다.
	/// </summary>
	/// <param name="size">Size.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="name">Name.</param>
	public static GameObject MakeSpacer(Vector2 size , Transform parent , string name = null)
	{
		GameObject item = new GameObject();

		// Adding an Image brings a RectTransform with it, which is why rectTransform can be sized
		// on the next line.
		Image tempImage = item.AddComponent<Image>();

		tempImage.rectTransform.sizeDelta = size;

		if(name != null)
		{
			item.name = name;
		}

		item.transform.parent = parent;

		// Setting transform.parent keeps the world scale, so under a scaled parent the local scale
		// would otherwise differ. Resetting it makes size apply in the parent's units.
		item.transform.localScale = Vector3.one;

		return item;
	}


	/// <summary>
	/// 컬러를 변경해주는 함수 
	/// </summary>
	/// <returns>The color.</returns>
	/// <param name="r">The red component.</param>
	/// <param name="g">The green component.</param>
	/// <param name="b">The blue component.</param>
	/// <param name="a">The alpha component.</param>
	public static Color ConvertColor(int r, int g, int b, float a=255)
	{
		// Alpha defaults to 255, which gives full opacity, 1.
		return new Color(r * divisor, g * divisor, b * divisor, a * divisor);
	}

	/// <summary>
	/// UnityEngine의 메모리 누수로 인해 쉐이더를 재설정 해주는 함수 
	/// </summary>
	/// <param name="mat">Mat.</param>
	/// <param name="shaderName">Shader name.</param>
	public static void ResetShader(Material mat, string shaderName= null)
	{
		if(mat == null)
		{
			return;
		}

		// shaderName 체크 
		if(string.IsNullOrEmpty (shaderName))
		{
			// 현재 머테리얼의 Shader가 있는지 확인 
			if(mat.shader != null)
			{
				// With no name given, the material's current shader name is used, so the same
				// shader is looked up again and reassigned.
				shaderName = mat.shader.name;
			}
		}

		// 체크를 거친 후에도 shaderName이 없을 경우 리턴 한다 
		if(string.IsNullOrEmpty(shaderName))
		{
			return;
		}

		Shader resultShader = Shader.Find(shaderName);

		// When Shader.Find finds nothing, the material keeps its current shader.
		if(resultShader != null)
		{
			mat.shader = resultShader;
		}
	}
}
