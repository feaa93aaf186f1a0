/*
 * The room's touch input, told to a listener each frame (UpdateStatus): with one finger (or the
 * mouse) a tap, a drag (from where it began, and since the last frame) and its release; with two
 * fingers a zoom (the change of their distance since the last frame, as a rate) and a rotation (the
 * sine and cosine of the turn since the last frame), with a last call on release.
 */
using UnityEngine;

public class RoomPointingDevice
{
	public interface RoomPointingDeviceListener
	{
		void onTap(int id, float x, float y);
		void onDrag(int id, float x, float y, ref Vector2 vec);
		void onDragFrame(int id, float x, float y, ref Vector2 vec);
		void onRelease(int id, float x, float y, ref Vector2 vec);
		void onRotate(bool is_release, float sin_t, float cos_t);
		void onZoom(bool is_release, float rate);
	}

	// a drag shorter than this (in pixels) is a tap
	const float TAP_DISTANCE = 10f;

	private RoomPointingDeviceListener listener;
	private bool isDown;
	private bool isDrag;
	private Vector2 startPosition;
	private Vector2 lastPosition;
	private bool isMulti;
	private Vector2 lastSpan;

	public static RoomPointingDevice CreateInstance()
	{
		return new RoomPointingDevice();
	}

	public void Init()
	{
		isDown = false;
		isDrag = false;
		isMulti = false;
	}

	public void SetListener(RoomPointingDeviceListener in_listener)
	{
		listener = in_listener;
	}

	public void UpdateStatus()
	{
		if (Input.touchCount >= 2)
		{
			UpdateMulti(Input.GetTouch(1).position - Input.GetTouch(0).position);
			return;
		}
		if (isMulti)
		{
			isMulti = false;
			listener.onZoom(true, 1f);
			listener.onRotate(true, 0f, 1f);
		}

		Vector2 position = Input.mousePosition;
		if (Input.GetMouseButtonDown(0))
		{
			isDown = true;
			isDrag = false;
			startPosition = position;
			lastPosition = position;
		}
		else if (isDown && Input.GetMouseButton(0))
		{
			Vector2 drag = position - startPosition;
			Vector2 frame = position - lastPosition;
			isDrag |= drag.magnitude >= TAP_DISTANCE;
			if (isDrag)
			{
				listener.onDrag(0, position.x, position.y, ref drag);
				listener.onDragFrame(0, position.x, position.y, ref frame);
			}
			lastPosition = position;
		}
		else if (isDown)
		{
			isDown = false;
			Vector2 drag = position - startPosition;
			if (isDrag) listener.onRelease(0, position.x, position.y, ref drag);
			else listener.onTap(0, position.x, position.y);
		}
	}

	void UpdateMulti(Vector2 in_span)
	{
		if (isMulti && lastSpan.magnitude > 0f && in_span.magnitude > 0f)
		{
			listener.onZoom(false, in_span.magnitude / lastSpan.magnitude);
			float angle = Mathf.Atan2(in_span.y, in_span.x) - Mathf.Atan2(lastSpan.y, lastSpan.x);
			listener.onRotate(false, Mathf.Sin(angle), Mathf.Cos(angle));
		}
		isMulti = true;
		isDown = false;
		lastSpan = in_span;
	}
}
