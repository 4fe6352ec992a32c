/*
 * Lets objects inside the trigger pass up through stair colliders from below and stand on them
 * from above. Start collects every child GameObject as a stair, and the trigger callbacks keep a
 * watch list of entering objects. Each Update turns on collision with a stair only while the
 * object's bottom is at or above that stair's top and the object is not in the disabled list kept
 * by StairsCollisionDisabled and StairsCollisionEnabled.
 */
using System.Collections.Generic;

using UnityEngine;


public class StairsTrigger : MonoBehaviour {
    private IList<GameObject> watchList;
    private IList<GameObject> stairList;
    private IList<GameObject> disabledCollisionObjects;

    private void Awake() {
        gameObject.layer = GameTechConstants.LADDER_TRIGGER_LAYER;
    }

    private void Start() {
        watchList = new List<GameObject>();
        stairList = new List<GameObject>();
        disabledCollisionObjects = new List<GameObject>();

        foreach (Transform stairTransform in gameObject.GetComponentsInChildren<Transform>()) {
            if (stairTransform.gameObject != gameObject) {
                stairList.Add(stairTransform.gameObject);
            }
        }
    }

    private void Update() {
        // Destroyed objects compare equal to null in Unity and are dropped first, because reading
        // their collider would throw.
        for (int i = 0; i < watchList.Count; ++i) {
            if (watchList[i] == null) {
                watchList.RemoveAt(i);
                --i;
            }
        }

        foreach (GameObject gameObject in watchList) {
            foreach (GameObject stairObj in stairList) {
                // Re-evaluated every frame per stair, so an object can stand on a lower step while
                // passing through a higher one.
                if (!disabledCollisionObjects.Contains(gameObject) && gameObject.collider.bounds.min.y >= stairObj.collider.bounds.max.y) {
                    Physics.IgnoreCollision(gameObject.collider, stairObj.collider, false);
                }
                else {
                    Physics.IgnoreCollision(gameObject.collider, stairObj.collider, true);
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        watchList.Add(other.gameObject);
    }

    private void OnTriggerExit(Collider other) {
        watchList.Remove(other.gameObject);
    }

    private void StairsCollisionDisabled(GameObject obj) {
        disabledCollisionObjects.Add(obj);
    }

    private void StairsCollisionEnabled(GameObject obj) {
        disabledCollisionObjects.Remove(obj);
    }
}
