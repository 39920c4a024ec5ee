/*
 * Makes a UI image draggable: on drag start it creates a 1.2x copy on a shared overlay canvas that
 * follows the pointer. The original is hidden only when it sits under an object named content or
 * tutorialMask. Drag state lives in static fields shared by all instances. Ending the drag,
 * disabling the component or a second touch restores the image and clears that state through
 * ResetConditions.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;

public class DragAndDropPlayer : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public static DragAndDropPlayer draggedItem;
	DragAndDropPlayer hiddenItem;
	public static GameObject icon;

	public static DragAndDropPlayerCell sourceCell;

	public static bool dragDisabled = false;

	public static DragAndDropPlayerCell[] previousCell = new DragAndDropPlayerCell[3];

	public delegate void DragEvent(DragAndDropPlayer item);
	public static event DragEvent OnItemDragStartEvent;
	public static event DragEvent OnItemDragEndEvent;

	private static string canvasName = "DragAndDropCanvas";
	private static Canvas canvas;
	private static int canvasSortOrder = 100;

	void Awake()
	{
		// Only the first instance to wake creates the canvas; later ones reuse the static
		// reference.
		if (canvas == null)
		{
			var canvasGO = new GameObject(canvasName);
			canvas = canvasGO.AddComponent<Canvas>();
			canvas.gameObject.AddComponent<CanvasScaler>();

			canvas.renderMode = RenderMode.ScreenSpaceOverlay;
			canvas.sortingOrder = canvasSortOrder;
			canvas.GetComponent<CanvasScaler>().uiScaleMode = UnityEngine.UI.CanvasScaler.ScaleMode.ScaleWithScreenSize;
			canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1024, 768);
			canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		// A drag cannot start while two or more fingers are down.
		if (dragDisabled == false && Input.touchCount < 2)
		{
			sourceCell = GetCell();
			draggedItem = this;
			hiddenItem = draggedItem;

			// The item needs both a parent and a grandparent here.
			if (draggedItem.gameObject.transform.parent.parent.gameObject.name == "content" || draggedItem.gameObject.transform.parent.parent.gameObject.name == "tutorialMask")
			{
				draggedItem.gameObject.GetComponent<Image>().enabled = false;
			}

			icon = new GameObject();

			icon.transform.SetParent(canvas.transform);

			icon.name = "Icon";

			Image itemImage = GetComponent<Image>();
			// The original stops catching raycasts so objects under the pointer can receive them;
			// MakeRaycast can turn this back on.
			itemImage.raycastTarget = false;

			Image iconImage = icon.AddComponent<Image>();
			iconImage.raycastTarget = false;
			iconImage.sprite = itemImage.sprite;

			RectTransform iconT = icon.GetComponent<RectTransform>();
			RectTransform draggedItemT = GetComponent<RectTransform>();
			iconT.pivot = new Vector2(0.5f, 0.5f);
			iconT.anchorMin = new Vector2(0.5f, 0.5f);
			iconT.anchorMax = new Vector2(0.5f, 0.5f);
			iconT.sizeDelta = new Vector2(draggedItemT.rect.width, draggedItemT.rect.height);

			iconT.localScale = new Vector3(1.2f, 1.2f, 1.2f);

			if (OnItemDragStartEvent != null)
				OnItemDragStartEvent(this);
		}
	}

	public void OnDrag(PointerEventData data)
	{
		if (icon != null)
		{
			// On a screen-space overlay canvas, screen pixels from Input.mousePosition serve
			// directly as the icon's position.
			icon.transform.position = Input.mousePosition;
		}
	}

	private void FixedUpdate()
	{
		// A second touch cancels the drag, checked each physics step.
		if (Input.touchCount > 1)
		{
			if (hiddenItem != null)
			{
				hiddenItem.gameObject.GetComponent<Image>().enabled = true;
			}
			ResetConditions();
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (hiddenItem != null)
			hiddenItem.gameObject.GetComponent<Image>().enabled = true;
		ResetConditions();
	}

	void ResetConditions()
	{
		if (icon != null)
			Destroy(icon);

		if (OnItemDragEndEvent != null)
			OnItemDragEndEvent(this);

		// Cleared after the end event fires, so handlers can still read draggedItem and
		// sourceCell.
		draggedItem = null;
		icon = null;
		sourceCell = null;
	}
	public void MakeRaycast(bool condition)
	{
		var image = GetComponent<Image>();

		if (image != null)
		{
			image.raycastTarget = condition;
		}
	}
	public DragAndDropPlayerCell GetCell()
	{
		return GetComponentInParent<DragAndDropPlayerCell>();
	}

	void OnDisable()
	{
		ResetConditions();
	}
}
