/*
 * Once the component's Start runs, waits for the end of that frame and then plays the assigned
 * EasyTween's open/close animation.
 */
using System.Collections;
using UnityEngine;

public class ActivateOnEnable : MonoBehaviour
{
    public EasyTween EasyTweenStart;

    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        EasyTweenStart.OpenCloseObjectAnimation();
    }
}
