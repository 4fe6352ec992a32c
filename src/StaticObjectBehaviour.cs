/*
 * Answers shots on solid scenery with a spray effect at the hit point, along its normal.
 */
using UnityEngine;

public class StaticObjectBehaviour : MonoBehaviour 
{
    void Start () 
    {
    
    }
    
    void Update () 
    {
    
    }

    void ApplyShot(ShotDTO dto)
    {
        EffectDispatcher.PlaySolidSpray(dto.Point, dto.Normal);
    }
}
