using UnityEngine;

public class ShotDTO {
    public ShotDTO (Vector3 pt, Vector3 n, float d, DeathType t) {
        this.Point = pt;
        this.Normal = n;
        this.Damage = d;
        this.DeathType = t;
    }
    
    public Vector3 Point { get; set; }
    public Vector3 Normal { get; set; }
    public float Damage { get; set; }
    public DeathType DeathType { get; set; }
}
