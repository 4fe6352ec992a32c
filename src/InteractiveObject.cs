/*
 * Base for objects the player activates, found by their tag.
 */
using UnityEngine;

public class InteractiveObject : BaseEntityBehaviour
{
    public const string INTERACTIVE_OBJECT_TAG = "interactive";

    public virtual void OnInterraction(GameObject gameObject)
    {

    }
}
