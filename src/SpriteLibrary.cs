/*
 * Swaps the sprite on the attached SpriteRenderer by name, choosing from the Sprites array. Awake
 * fills in the renderer and the alpha component if they were not set, and copies each sprite's
 * name into SpriteNames at the same index. GetSprite and SetSprite depend on that copy, so they
 * only work after Awake.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
/// <summary>
/// 差し替え用スプライトを管理・呼出しするクラス
/// </summary>
public class SpriteLibrary : MonoBehaviour
{
    public SpriteRenderer SpriteRender;
    private string _nowSpriteName;
    /// <summary>
    /// This reads the renderer's current sprite each time and does not use _nowSpriteName.
    /// </summary>
    public string nowSpriteName { get { return SpriteRender.sprite.name; } }

    public SRendererAlpha srAlpha { get; set; }

    public Sprite[] Sprites;
    private string[] SpriteNames;

    void Awake()
    {
        if (SpriteRender == null) {
            SpriteRender = gameObject.GetComponent<SpriteRenderer>();
        }
        
        if(gameObject.GetComponent<SRendererAlpha>() != null && srAlpha == null){
            //アルファ発生時、スプライトアルファ取得する用
            srAlpha = gameObject.GetComponent<SRendererAlpha>();
        }


        // This reads SpriteRender.sprite.name when a sprite is set, and uses an empty string otherwise.
        _nowSpriteName = SpriteRender.sprite != null ? SpriteRender.sprite.name : string.Empty;

        SpriteNames = new string[Sprites.Length];

        for (int i = 0; i < Sprites.Length; i++) {
            // A null entry in Sprites throws here.
            SpriteNames[i] = Sprites[i].name;
        }
    }
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// スプライト取得
    /// </summary>
    public Sprite GetSprite(string name)
    {
        for (int i = 0; i < Sprites.Length; i++) {
            // The search is linear, and when two sprites share a name the lower index wins.
            if (name == SpriteNames[i]) {
                return Sprites[i];
            }
        }
        return null;
    }

    /// <summary>
    /// スプライト設定
    /// </summary>
    public Sprite SetSprite(string name)
    {
        SpriteRender.sprite = this.GetSprite(name);
        // The renderer has already been given the null result, so an unknown name leaves it blank
        // and _nowSpriteName unchanged.
        if(SpriteRender.sprite == null){
            Debug.LogError("name:" + name);
            return null;
        }
        _nowSpriteName = name;
        return SpriteRender.sprite;
    }
}
