/*
 * Scales a target transform from zoom gestures reported by a RoomPointingDevice created in Start.
 * onZoom may push scale past the limits by the margins, and each Update pulls it back toward
 * MIN_SCALE to MAX_SCALE and writes it to the target's x and y. isPinch is cleared at the start of
 * Update, so the drag panel is disabled only in frames where onZoom ran after that reset.
 */
using UnityEngine;

public class PinchInOutComponent : MonoBehaviour , RoomPointingDevice.RoomPointingDeviceListener {

	
	[SerializeField]
	private Transform target;

	[SerializeField]
	private UIDraggablePanel dragPanel;

	[SerializeField]
	private float MAX_SCALE = 1;
	[SerializeField]
	private float MIN_SCALE = 1;

	[SerializeField]
	private float MAX_SCALE_MARGIN;
	[SerializeField]
	private float MIN_SCALE_MARGIN;

	[SerializeField]
	[Range(0.001f, 1.0f)]
	private float BOUND_SPEED = 1.0f;

	private RoomPointingDevice pointingDevice;

	public float scale { get; set; }
	public bool isPinch { get; private set; }


	// Use this for initialization
	void Awake () {
		this.scale = 1;
		this.isPinch = false;
		if(target == null){
			target = this.transform;
		}
	}

	void Start () {
		this.pointingDevice =  RoomPointingDevice.CreateInstance();
		this.pointingDevice.Init();
		this.pointingDevice.SetListener(this);
	}

	// Update is called once per frame
	void Update () {

		this.isPinch = false;
		// 入力処理
		this.pointingDevice.UpdateStatus();

		// 跳ね返り処理
		if(this.scale < MIN_SCALE){
			// Each frame closes BOUND_SPEED of the gap: scale 0.8, MIN_SCALE 1 and BOUND_SPEED 0.5
			// give 0.9, then 0.95; at 1.0 it returns in one frame.
			this.scale += ( MIN_SCALE - this.scale ) * BOUND_SPEED;
		}
		if(this.scale > MAX_SCALE){
			this.scale += ( MAX_SCALE - this.scale ) * BOUND_SPEED;
		}

		// スケール反映
		this.UpdateScale();

	}


	protected virtual void UpdateScale(){
		var scale = this.target.localScale;
		scale.Set(this.scale, this.scale, scale.z);
		this.target.localScale = scale;
		if(this.dragPanel != null ){
			this.dragPanel.enabled = !this.isPinch;
		}
	}


	public void onTap(int id, float x, float y)
	{
		
	}
	
	public void onDrag(int id, float x, float y, ref Vector2 vec)
	{

	}
	
	public void onDragFrame(int id, float x, float y, ref Vector2 vec)
	{

	}
	
	public void onRelease(int id, float x, float y, ref Vector2 vec)
	{
		
	}

	public void onRotate(bool is_release, float sin_t, float cos_t)
	{
		
	}

	
	public void onZoom(bool is_release, float rate)
	{
		this.isPinch = true;
		// rate acts as an offset, not a factor: a rate of 1.1 adds 0.1 to scale before clamping.
		this.scale = Mathf.Clamp( this.scale + ( rate - 1f), MIN_SCALE - MIN_SCALE_MARGIN, MAX_SCALE + MAX_SCALE_MARGIN);
	}
}
