/*
 * Draws one cartridge sprite per ammo slot in a grid and colors each one full or empty from the
 * current ammo count. Init must run before UpdateAmmo.
 */
using UnityEngine;

public class AmmoIndicator : MonoBehaviour
{
	public UIGrid  patronsGrid;
	public UISprite patronPrefab;
	public Color normalAmmoColor;
	public Color emtyAmmoColor;
	
	UISprite[]     patrons;

	public void Init(int maxAmmoCount)
	{
		patrons = new UISprite[maxAmmoCount];
		for (int i = 0; i < maxAmmoCount; i++)
		{
			patrons[i] = Instantiate(patronPrefab) as UISprite;
			patrons[i].transform.parent = patronsGrid.transform;
			patrons[i].transform.localScale = patronPrefab.transform.localScale;
			patronsGrid.repositionNow = true;
		}
		
		// The prefab itself is hidden, so only the instantiated copies show in the grid.
		patronPrefab.gameObject.SetActive(false);
	}
	
	public void UpdateAmmo(int ammoCount)
	{
		for (int i = 0; i < patrons.Length; i++)
		{
			// Example: with 6 slots and ammoCount 4, slots 0 to 3 get normalAmmoColor and slots 4
			// and 5 get emtyAmmoColor.
			if (i < ammoCount)
			{
				 patrons[i].color = normalAmmoColor;
			}
			else
			{
				 patrons[i].color = emtyAmmoColor;
			}										
		}
	}
}
