using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts this object in its own draw order. UI objects get an override-sorting Canvas, while other
/// objects have the order set on every child renderer.
/// </summary>
public class UIDepth : MonoBehaviour {
	public int order = 0;
	public bool isUI = true;
	// The z offset that the last Refresh gave the object.
	private float offsetZ = 0;

	void Start()
	{
		Refresh ();
	}

	public void SetOrder(int nOrder)
	{
		order = nOrder;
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

			// The last Refresh's offset is taken back first, so the object sits 3 times order along
			// z from its own place however often SetOrder is called.
			transform.localPosition += Vector3.forward*(offsetZ - 3*order);
			offsetZ = 3*order;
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
