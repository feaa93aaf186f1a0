/*
 * Plays the configured clip on its Animation when StartAnimationNewIcon is called, as the card
 * unit does for new cards.
 */
using UnityEngine;

public class SuperGachaNewIconAnimation : MonoBehaviour
{
    [SerializeField] Animation animationNew;

    [SerializeField] AnimationClip animationClipNew;

    public void StartAnimationNewIcon()
    {
        this.animationNew.Play(this.animationClipNew.name);
    }
}
