/*
 * Chains two listeners so each one's callback plays the other. Init starts A, and playback then
 * alternates between A and B for as long as the callbacks fire.
 */
using UnityEngine;

public class SuperGachaLoopAnimationSwitchComponent : MonoBehaviour
{
    [SerializeField] SuperGachaAnimationEventListener listenerA;

    [SerializeField] SuperGachaAnimationEventListener listenerB;

    public void Init()
    {
        this.listenerA.Init(CallbackA);

        this.listenerB.Init(CallbackB);

        this.listenerA.Play();

    }

    void CallbackA()
    {
        this.listenerB.Play();
    }

    void CallbackB()
    {
        this.listenerA.Play();
    }
}
