/*
 * Makes an object's alpha pulse between min_pow and max_pow. Start reads the starting alpha from
 * the material colour, from _TintColor when tint_flg is set, or from the UISprite if reading the
 * material throws. Each frame Update moves the level by add_pow per second and reverses at the
 * bounds. It clamps the value to 0..1 and writes it to the material (item_type 0) or the UISprite
 * (item_type 1), switching type when a write throws.
 */
using UnityEngine;

public class common_TwincItem : MonoBehaviour
{
    /// <summary>
    /// pow is the unclamped level; pow2 is the clamped copy that gets written.
    /// </summary>
    private float start_pow, pow, pow2;
    public float max_pow = 0.8f, min_pow = 0.2f;
    public float add_pow = 1.0f;
    public bool active_flg, tint_flg;
    public int item_type;
    /// <summary>
    /// Direction of travel: 1 while rising, -1 while falling.
    /// </summary>
    private short vector = 1;

    // Use this for initialization
    private void Start()
    {
        active_flg = true;

        try
        {
            if (!tint_flg)
            {
                pow = this.renderer.material.color.a;
            }
            else
            {
                pow = transform.renderer.material.GetColor("_TintColor").a;
            }

        }
        catch
        {
            pow = gameObject.GetComponent<UISprite>().color.a;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (gameObject.activeSelf)
        {
            if (active_flg)
            {

                // The direction flips only after pow has passed a bound, so it can overshoot by
                // one step. With add_pow 1 and 0.1 s frames, 0.75 rises to 0.85 before turning
                // back.
                if (vector > 0)
                {
                    if (pow >= max_pow)
                    {
                        vector = -1;
                    }
                }
                else if (vector < 0)
                {
                    if (pow <= min_pow)
                    {
                        vector = 1;
                    }
                }

                pow += (vector * add_pow * Time.deltaTime);
                pow2 = pow;

                // The clamp is needed because the overshoot, or a starting alpha outside the
                // bounds, can push pow past 0 or 1.
                if (pow2 >= 1)
                {
                    pow2 = 1;
                }
                if (pow2 <= 0)
                {
                    pow2 = 0;
                }

                if (item_type == 0)
                {
                    try
                    {
                        if (!tint_flg)
                        {
                            this.renderer.material.color = new Color(this.renderer.material.color.r, this.renderer.material.color.g, this.renderer.material.color.b, pow2);
                        }
                        else
                        {
                            Color buf = transform.renderer.material.GetColor("_TintColor");
                            buf.a = pow2;
                            this.renderer.material.SetColor("_TintColor", buf);
                        }
                    }
                    catch
                    {
                        // Switching to 1 lets the UISprite branch below try in the same frame.
                        item_type = 1;
                    }
                }
                if (item_type == 1)
                {
                    try
                    {
                        gameObject.GetComponent<UISprite>().color = new Color(gameObject.GetComponent<UISprite>().color.r, gameObject.GetComponent<UISprite>().color.g, gameObject.GetComponent<UISprite>().color.b, pow2);
                    }
                    catch
                    {
                        // If both writes fail, every frame tries both and ends with item_type 0.
                        item_type = 0;
                    }
                }
            }
        }
    }
}
