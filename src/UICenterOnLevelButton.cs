/*
 * Sits on the level grid, the parent of the LoadLevelButtons. Recenter moves the draggable panel
 * above it so the given button stands at the panel's centre (x = 0 in the panel's parent space)
 * and makes that button alone clickable; OnDragFinished centres the button nearest the centre.
 */
using UnityEngine;

public class UICenterOnLevelButton : MonoBehaviour
{
	public void Recenter(GameObject button)
	{
		Transform panel = GetPanel();
		panel.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(-XInPanel(button.transform, panel) - panel.localPosition.x, 0f, 0f));
		
		foreach (Transform child in transform)
		{
			LoadLevelButton levelButton = child.GetComponent<LoadLevelButton>();
			if (levelButton != null)
			{
				levelButton.clickable = child.gameObject == button;
			}
		}
	}
	
	void OnDragFinished()
	{
		Transform panel = GetPanel();
		GameObject nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf && child.GetComponent<LoadLevelButton>() != null)
			{
				float distance = Mathf.Abs(panel.localPosition.x + XInPanel(child, panel));
				if (distance < nearestDistance)
				{
					nearestDistance = distance;
					nearest = child.gameObject;
				}
			}
		}
		
		if (nearest != null)
		{
			Recenter(nearest);
		}
	}
	
	Transform GetPanel()
	{
		Transform t = transform;
		while (t.GetComponent<UIDraggablePanel>() == null)
		{
			t = t.parent;
		}
		return t;
	}
	
	// The x of t in the panel's own space: the local x offsets from t up to the panel.
	float XInPanel(Transform t, Transform panel)
	{
		float x = 0f;
		for (; t != panel; t = t.parent)
		{
			x += t.localPosition.x;
		}
		return x;
	}
}
