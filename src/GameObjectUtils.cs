/*
 * Moves a GameObject under a new parent while keeping its local position, rotation and scale. The
 * values are saved in a TransformDTO before the parent is set and written back afterwards.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameObjectUtils {
    public class TransformDTO {
        private Vector3 pos;
        private Quaternion rot;
        private Vector3 scale;

        public TransformDTO(Transform from) {
            pos = from.localPosition;
            rot = from.localRotation;
            scale = from.localScale;
        }

        public void CopyTo(Transform to) {
            to.localPosition = pos;
            to.localRotation = rot;
            to.localScale = scale;
        }
    }

    public static void SetParentWithoutScaleTransform(GameObject obj, GameObject parent) {
        TransformDTO transform = new TransformDTO(obj.transform);
        obj.transform.parent = parent.transform;
        transform.CopyTo(obj.transform);
    }
}
