/*
 * Routes Unity's lifecycle and physics messages to overridable hooks, so subclasses override Init,
 * Progress, FixedProgress, OnPostProgress, OnCollision, OnCollisionEnded and OnDestroy instead of
 * the raw Unity messages. Trigger entries and solid collisions both arrive at the same OnCollision
 * hook.
 */
using UnityEngine;

public class BaseEntityBehaviour : MonoBehaviour
{
    private void Start()
    {
        Init();
    }

    private void Update()
    {
        Progress();
    }

    /// <summary>
    /// Unity also invokes a method named OnDestroy on destruction, so an object that is disabled
    /// and then destroyed runs OnDestroy twice. Disabling the component alone also runs it.
    /// Overrides must tolerate repeated calls.
    /// </summary>
    private void OnDisable()
    {
        OnDestroy();
    }

    private void FixedUpdate()
    {
        FixedProgress();
    }

    private void LateUpdate()
    {
        OnPostProgress();
    }

    public virtual void Init()
    {
    }

    public virtual void Progress()
    {
    }

    public virtual void FixedProgress()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        OnCollision(other);
    }

    public virtual void OnCollision(Collider collider)
    {
    }

    private void OnTriggerExit(Collider other)
    {
        OnCollisionEnded(other);
    }

    public virtual void OnCollisionEnded(Collider collider)
    {
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void OnPostProgress()
    {
    }

    public void SetLayerRecursively(int newLayer)
    {
        SetLayerRecursively(base.gameObject, newLayer);
    }

    /// <summary>
    /// Walks depth-first over every descendant, giving the whole hierarchy the same layer.
    /// </summary>
    public void SetLayerRecursively(GameObject obj, int newLayer)
    {
        obj.layer = newLayer;
        foreach (Transform item in obj.transform)
        {
            SetLayerRecursively(item.gameObject, newLayer);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        OnCollision(collision.collider);
    }

    /// <summary>
    /// Needs a legacy Animation component on this object. It changes the speed of every clip state
    /// in it.
    /// </summary>
    protected void SetAllAnimationsSpeed(float speed)
    {
        foreach (AnimationState animationState in base.animation)
        {
            animationState.speed = speed;
        }
    }
}
