/*
 * Scrolls the panel at start so the cell of the highest unlocked story level lines up, moving by
 * the gap between that cell's offset and the current x.
 */
using UnityEngine;

internal class StoryLevelDraggablePanel : MonoBehaviour {

    public UIGrid grid;

    private void Start()
    {
        NavigateToPosition(ApplicationController.instance.GetMaxUnlockedStoryLevel() - 1);
    }

    private void NavigateToPosition(int position)
    {
        UIDraggablePanel panel = this.GetComponent<UIDraggablePanel>();
        panel.MoveRelative(new Vector3(position * -grid.cellWidth - transform.localPosition.x, 0f, 0f));
        grid.SendMessage("OnDragFinished");
    }
}
