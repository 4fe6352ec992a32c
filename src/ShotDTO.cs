/*
 * Bundles a shot's hit point, surface normal, damage and death type into one object, the type
 * ApplyShotEffect receives.
 */
using UnityEngine;

public class ShotDTO {
    public ShotDTO (Vector3 point, Vector3 normal, float damage, DeathType deathType) {
        this.Point = point;
        this.Normal = normal;
        this.Damage = damage;
        this.DeathType = deathType;
    }
    
    public Vector3 Point { get; set; }
    public Vector3 Normal { get; set; }
    public float Damage { get; set; }
    public DeathType DeathType { get; set; }
}
