using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts this object in its own draw order. UI objects get an override-sorting Canvas, while other
/// objects have the order set on every child renderer.
/// </summary>
public class UIDepth : MonoBehaviour {
	public int order = 0;
	public bool isUI = true;

	void Start()
	{
		Refresh ();
	}

	public void SetOrder(int or)
	{
		order = or;
		Refresh ();
	}

	void Refresh()
	{
		if (isUI)
		{
			Canvas canvas = GetComponent<Canvas>();
			if (canvas == null)
			{
				canvas = gameObject.AddComponent<Canvas>();
			}

			canvas.overrideSorting = true;
			canvas.sortingOrder = order;

			// A nested Canvas needs its own GraphicRaycaster, otherwise the elements under it stop
			// receiving clicks.
			GraphicRaycaster graphic = GetComponent<GraphicRaycaster>();
			if (graphic == null)
			{
				graphic = gameObject.AddComponent<GraphicRaycaster>();
			}

			graphic.ignoreReversedGraphics = true;

			// This runs on every Refresh, so each SetOrder call pushes the object back by another
			// 3 times order along z.
			transform.localPosition -= Vector3.forward*3*order;
		}
		else
		{
			Renderer[] renderers = GetComponentsInChildren<Renderer>();
			foreach (Renderer renderer in renderers)
			{
				renderer.sortingOrder = order;
			}
		}
		

	}
}
