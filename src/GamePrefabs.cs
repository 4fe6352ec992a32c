/// <summary>
/// Asset path of a bonus prefab, kept in one place.
/// </summary>
public class GamePrefabs 
{
    public const string SMALL_TREASUE = "Assets/Prefabs/bonus_vodka.prefab";
}
