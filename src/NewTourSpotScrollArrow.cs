/*
 * Controls four scroll arrows whose alpha pulses between min and 1 every frame. Appear and Hide
 * show or hide all of them and set isEnable, and the per-side setters only take effect while
 * enabled, so Hide keeps them all hidden.
 */
using UnityEngine;

public class NewTourSpotScrollArrow : common_Controller
{
    public UISprite spriteArrowLeft;
    public UISprite spriteArrowRight;
    public UISprite spriteArrowTop;
    public UISprite spriteArrowBottom;

    /// <summary>
    /// Half the pulse period in seconds; with 0.40 the pulse repeats every 0.8 seconds.
    /// </summary>
    public float speed = 0.40f;
    /// <summary>
    /// Lowest alpha the pulse reaches.
    /// </summary>
    public float min = 0.5f;

    float timer = 0;
    float power = 0;
    float alpha = 0;

    bool isEnable = true;

    public NewTourSpotScrollArrow()
    {
        timer = 0.0f;
        power = 0.0f;
        alpha = 0.0f;
        isEnable = true;
    }

    void Update()
    {
        timer += Time.deltaTime;
        // The absolute sine repeats every 2 * speed seconds: with speed 0.4, timer 0 gives 0 and
        // timer 0.4 gives sin(π/2) = 1.
        alpha = Mathf.Sin(timer * Mathf.PI * 0.5f / speed);
        alpha = Mathf.Abs(alpha);
        // Equal to alpha * (1 - min) + min, which maps 0..1 onto min..1; with min 0.5, 0 becomes
        // 0.5 and 1 stays 1.
        alpha = alpha / (1f / (1f - min)) + min;
        spriteArrowLeft.alpha = alpha;
        spriteArrowRight.alpha = alpha;
        spriteArrowTop.alpha = alpha;
        spriteArrowBottom.alpha = alpha;
    }

    public  void    Appear()
    {
        spriteArrowLeft.gameObject.SetActive( true );
        spriteArrowRight.gameObject.SetActive( true );
        spriteArrowTop.gameObject.SetActive( true );
        spriteArrowBottom.gameObject.SetActive( true );

        isEnable = true;
    }

    public  void    Hide()
    {
        spriteArrowLeft.gameObject.SetActive( false );
        spriteArrowRight.gameObject.SetActive( false );
        spriteArrowTop.gameObject.SetActive( false );
        spriteArrowBottom.gameObject.SetActive( false );

        isEnable = false;
    }

    public  void    SetDisplayLeft( bool in_isActive )
    {
        // Ignored after Hide, so hidden arrows stay hidden until Appear.
        if ( isEnable == true )
        {
            spriteArrowLeft.gameObject.SetActive(in_isActive);
        }
    }
    public  void    SetDisplayRight( bool in_isActive )
    {
        if ( isEnable == true )
        {
            spriteArrowRight.gameObject.SetActive(in_isActive);
        }
    }

    public  void    SetDisplayTop( bool in_isActive )
    {
        if ( isEnable == true )
        {
            spriteArrowTop.gameObject.SetActive(in_isActive);
        }
    }
    public  void    SetDisplayBottom( bool in_isActive )
    {
        if ( isEnable == true )
        {
            spriteArrowBottom.gameObject.SetActive(in_isActive);
        }
    }
}
