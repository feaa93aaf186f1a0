using UnityEngine;

/// <summary>
/// A sparkle over an event's piece or star: shown, it plays once.
/// </summary>
public class EventSparkEffect : SBRBehaviour
{
	public virtual void SetActive()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// A flying spark (Event06_SparkEffect): its picture and the ranges its flight is drawn from;
	/// the flight plays in the variant's Update.
	/// </summary>
	public UIWidget animationImage;
	public float minTime;
	public float maxTime;
	public Vector2 moveRange;
	public float minRoll;
	public float maxRoll;
	public float minStartScale;
	public float maxStartScale;
	public float minEndScale;
	public float maxEndScale;
	public float minAlpha;
	public float maxAlpha;

	protected Vector3 basePosition;
	protected Vector2 target;
	protected float time;
	protected float timer;
	protected float roll;
	protected float baseScale;
	protected float endScale;
	protected float alpha;
	protected bool isAnimationRuntime;

	protected virtual void Update()
	{
	}
}
