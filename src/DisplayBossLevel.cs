/*
 * Lights the first boss_level star sprites of a boss level display, and for levels above 6 first
 * widens the panel so that stars 7 and 8 appear.
 */
using UnityEngine;

public class DisplayBossLevel : SBRBehaviour
{
    public UISprite[] starObjects;
    public UISprite background;
    Color grayScaleColor = new Color(0.313f, 0.313f, 0.313f, 1.0f);
    Color activeColor = new Color(1, 1, 1, 1.0f);

    public void SetBossLevel(int boss_level)
    {
        // Moves the display 20 units left and stretches the background 120 units to fit the stars
        // at indices 6 and 7.
        if(boss_level > 6)
        {
            var pos = gameObject.transform.localPosition;
            pos.x += -20f;
            gameObject.transform.localPosition = pos;
            var scale = background.transform.localScale;
            scale.x += 120f;
            background.transform.localScale = scale;
            starObjects[6].gameObject.SetActive(true);
            starObjects[7].gameObject.SetActive(true);
        }

        for(int i = 0; i < boss_level; i++)
        {
            starObjects[i].color = activeColor;
        }
    }
}
