/*
 * Opens once: the first interaction marks the closet opened and plays its animation, and every
 * later interaction is ignored.
 */
using UnityEngine;

public class Closet : InteractiveObject
{
    private Vector3 offset;
    private bool opened = false;
    private Transform doorTransform;

    public override void Init()
    {
        base.Init();
        offset = new Vector3(0, -1, -1);
    }

    private void PlayOpenAnimation()
    {
        if (!opened)
        {
            opened = true;
            animation.Play();
        }
    }

    public override void OnInterraction(GameObject gameObject)
    {
        PlayOpenAnimation();
    }
}
