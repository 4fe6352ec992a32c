public class HarmDTO {
    public HarmDTO (float h, DeathType t) {
        this.Harm = h;
        this.DeathType = t;
    }
    
    public float Harm { get; set; }
    public DeathType DeathType { get; set; }
}
