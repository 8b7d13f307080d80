using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Recolours text vertices from bottomColor to topColor by their height, with center setting where
/// the midpoint colour lies.
/// </summary>
[AddComponentMenu("UI/Effects/TextGradient")]
public class UICustomTextGradient : BaseMeshEffect
{
	public Color32 topColor = Color.white;
	public Color32 bottomColor = Color.black;


	[Range(0f,1f)]
	public float center = 0.5f;

	public override void ModifyMesh(VertexHelper vh){

        if (!IsActive())
		    return;

		var count = vh.currentVertCount;
		if (count == 0)
			return;
		
		List<UIVertex> listVertex=new List<UIVertex>();
		for (int i = 0; i < count; i++)
	{
		UIVertex uiv=new UIVertex();
		vh.PopulateUIVertex(ref uiv, i);
		listVertex.Add(uiv);
	}
	// The vertex y range is used to turn each vertex's height into a 0..1 fraction. For example,
	// with minY -10 and maxY 10, a vertex at 0 gives 0.5.
	float minY=listVertex[0].position.y;    //顶点最小值
	float maxY=listVertex[0].position.y;    //顶点最大值
	for (int i = 1; i < count; i++)
	{
		float y=listVertex[i].position.y;
		if(y>maxY)
		{
			maxY=y;
		}
		else if(y<minY)
		{
			minY=y;
		}
	}
	// If every vertex has the same y, height is 0 and the fraction below divides by zero.
	float height = maxY - minY;        //文字顶点高度
	for (int i = 0; i < count; i++)
	{
        UIVertex uiVertex = listVertex[i];
        Color32 newColor = CenterColor(bottomColor, topColor, (uiVertex.position.y - minY) / height);
        uiVertex.color = newColor;
        vh.SetUIVertex(uiVertex, i);

    }
}

    /// <summary>
    /// The midpoint colour is always the 50/50 mix. With center 0.25, time 0.125 gives half of
    /// bottom-to-mid, and time 0.625 gives half of mid-to-top.
    /// </summary>
    Color32 CenterColor(Color32 bc, Color32 tc, float time)
    {
        // The division below would divide by zero at center 0 or 1, so there the whole height
        // takes the one half: from the mix up to the top, or from the bottom up to the mix.
        if (center == 0.0f)
        {
            return Color32.Lerp (Color32.Lerp (bc, tc, 0.5f), tc, time);
        }
        else if (center == 1.0f)
        {
            return Color32.Lerp (bc, Color32.Lerp (bc, tc, 0.5f), time);
        }

		Color32 midColor = Color32.Lerp (bottomColor, topColor, 0.5f);
		Color32 resultColor = tc;
        if (time < center)
		{
			resultColor = Color32.Lerp (bottomColor, midColor, time / center);
        }
        else
		{
			resultColor = Color32.Lerp (midColor, topColor, (time - center) / (1.0f - center));			
        }
		return resultColor;
    }
}
