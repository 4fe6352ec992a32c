/*
 * Finds scene-wide objects by GameObject name on every call, since nothing is cached; renaming a
 * scene object breaks its lookup. The social API comes from ApplicationController instead of a
 * scene search.
 */
using UnityEngine;

public class GameSingletons
{
	public static GameObject GetStairsContainer()
    {
        return GameObject.Find("StairsContainer");
    }

    public static UserGUI GetGUIController()
    {
        return GameObject.Find("GUIController").GetComponent<UserGUI>();
    }

    public static PrefabController GetPrefabController()
    {
        return GameObject.Find("PrefabController").GetComponent<PrefabController>();
    }

    public static GameObject GetEnemyContainer()
    {
        return GameObject.Find(ENEMY_CONTAINER_NAME);
    }

    public static SocialApiController GetSocialApi()
    {
        return ApplicationController.GetInstance().getSocialController();
    }

    public const string ENEMY_CONTAINER_NAME = "EnemyContainer";
}
