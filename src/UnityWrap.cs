/*
 * An empty class with only a parameterless constructor, holding no state.
 */
using UnityEngine;

public class UnityWrap
{
	public UnityWrap ()
	{
	}
}
