using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A cell of the fighter selection. Its fighter item is its last child. A fighter dropped on one
/// of the two final cells lands there; the fighter it replaces goes back to the cell it came
/// from, kept in DragAndDropPlayer.previousCell.
/// </summary>
public class DragAndDropPlayerCell : MonoBehaviour, IDropHandler
{
    public void OnDrop(PointerEventData eventData)
    {
        DragAndDropPlayer item = DragAndDropPlayer.draggedItem;
        DragAndDropPlayerCell source = DragAndDropPlayer.sourceCell;
        PlayerSelectionMenuListener menu = PlayerSelectionMenuListener.Share;
        int slot = Array.IndexOf(menu.finalCells, gameObject);
        // Only the final cells take a drop, and only of a fighter that is unlocked (item "1" is
        // fighter 17).
        if (item == null || source == null || source == this || slot < 0
            || !GameConstants.isItemUnlocked("Player" + (int.Parse(item.name) + 16)))
        {
            return;
        }
        int sourceSlot = Array.IndexOf(menu.finalCells, source.gameObject);
        if (sourceSlot >= 0)
        {
            // From one final cell to the other: the two fighters change places.
            SwapItems(source, this);
            DragAndDropPlayerCell home = DragAndDropPlayer.previousCell[slot];
            DragAndDropPlayer.previousCell[slot] = DragAndDropPlayer.previousCell[sourceSlot];
            DragAndDropPlayer.previousCell[sourceSlot] = home;
        }
        else
        {
            DragAndDropPlayer current = GetItem();
            if (current != null)
            {
                DragAndDropPlayerCell home = DragAndDropPlayer.previousCell[slot];
                if (home == null || home.GetItem() != null)
                {
                    home = source;
                }
                PlaceItem(current, home);
            }
            PlaceItem(item, this);
            DragAndDropPlayer.previousCell[slot] = source;
        }
        // Once both final cells hold a fighter the team can be saved.
        if (menu.finalCells[0].GetComponent<DragAndDropPlayerCell>().GetItem() != null
            && menu.finalCells[1].GetComponent<DragAndDropPlayerCell>().GetItem() != null)
        {
            menu.DoneButton.SetActive(true);
        }
    }

    public void SwapItems(DragAndDropPlayerCell firstCell, DragAndDropPlayerCell secondCell)
    {
        DragAndDropPlayer firstItem = firstCell.GetItem();
        DragAndDropPlayer secondItem = secondCell.GetItem();
        if (firstItem != null)
        {
            PlaceItem(firstItem, secondCell);
        }
        if (secondItem != null)
        {
            PlaceItem(secondItem, firstCell);
        }
    }

    public DragAndDropPlayer GetItem()
    {
        foreach (Transform child in transform)
        {
            DragAndDropPlayer item = child.GetComponent<DragAndDropPlayer>();
            if (item != null)
            {
                return item;
            }
        }
        return null;
    }

    static void PlaceItem(DragAndDropPlayer item, DragAndDropPlayerCell cell)
    {
        item.transform.SetParent(cell.transform, false);
        item.transform.localPosition = Vector3.zero;
    }
}
