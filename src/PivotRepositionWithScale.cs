/*
 * Keeps a sprite's bottom edge in place while its Y scale changes, in edit mode as well as in play
 * mode. Begin records the current local position and enables the component. Each Update then moves
 * the local Y away from that recorded value by an amount worked out from the sprite's height,
 * scale and pivot. End puts the recorded position back and disables the component. The renderer is
 * fetched lazily and the cache is cleared by Begin and End, so the hierarchy is searched again
 * after either one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PivotRepositionWithScale : SBRBehaviour {

	private Vector3 baseMovePosition;
	public PIVOT pivot { get; private set; }
	public enum PIVOT
	{
		BOTTOM = 1
	}
	private SpriteRenderer _spriteRenderer;
	public SpriteRenderer spriteRenderer
	{
		get
		{
			if( null == _spriteRenderer )
				_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

			// Falls back to a depth-first search of the descendants, which takes the first
			// renderer found on a child whose own GameObject is active.
			if( null == _spriteRenderer )
				SearchSpriteRenderer(transform);

			return _spriteRenderer;
		}
	}
	public float width
	{
		get
		{
			if( null != spriteRenderer )
				return spriteRenderer.sprite.bounds.size.x;

			return 0.0f;
		}
	}
	public float height
	{
		get
		{
			if( null != spriteRenderer )
				return spriteRenderer.sprite.bounds.size.y;

			return 0.0f;
		}
	}

	// ========================================================================	
	// 制御
	// ========================================================================	
	public void Begin(PIVOT in_pivot)
	{
		// Acts only while the component is disabled, so a second Begin does not overwrite the
		// recorded base position.
		if( false == enabled )
		{
			this.pivot = in_pivot;
			_spriteRenderer = null;
			enabled = true;

			baseMovePosition	= transform.localPosition;
		}
	}
	
	public void End()
	{
		if( true == enabled )
		{
			_spriteRenderer = null;
			enabled = false;

			transform.localPosition	= baseMovePosition;
		}
	}

	// ========================================================================	
	void Update () 
	{
		if( null != spriteRenderer )
			Reposition();
	}

	private void Reposition()
	{
		var scale = transform.localScale;
		var moveOffset = Vector2.zero;

		switch( pivot )
		{
			case PIVOT.BOTTOM:
				if( scale.y != 1.0f )
				{
					// pivot.y over rect.height gives the pivot as a fraction of the sprite's
					// height. For example, height 2, scale 0.5 and a pivot at mid-height give (2 -
					// 1) * 0.5 = 0.5, negated to -0.5, so the bottom edge stays where it was.
					moveOffset.y = (height - (height * scale.y)) * (spriteRenderer.sprite.pivot.y / spriteRenderer.sprite.rect.height);
					moveOffset.y = -moveOffset.y;
				}
			break;
		}

		var localPosition = transform.localPosition;
		localPosition.y = baseMovePosition.y + moveOffset.y;
		
		transform.localPosition = localPosition;
	}

	private void SearchSpriteRenderer( Transform in_parent )
	{
		if( null == in_parent )	return;

		// 1つのみ

		foreach( Transform child in in_parent )
		{
			if( null == _spriteRenderer && child.gameObject.activeSelf )
				_spriteRenderer = child.gameObject.GetComponent<SpriteRenderer>();

			if( null != _spriteRenderer ) break;

			SearchSpriteRenderer( child );
		}
	}
}
