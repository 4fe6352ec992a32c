/// <summary>
/// Carries an amount of harm together with the death type it would cause.
/// </summary>
public class HarmDTO {
    public HarmDTO (float harm, DeathType deathType) {
        this.Harm = harm;
        this.DeathType = deathType;
    }
    
    public float Harm { get; set; }
    public DeathType DeathType { get; set; }
}
