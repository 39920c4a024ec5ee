/*
 * Recolours a UI graphic's vertices after its mesh is built, so the colour blends from EndColor at
 * the lowest edge to StartColor at the highest, or from left to right for Horizontal. ModifyMesh
 * first scans the vertex stream for the extents along the chosen axis. It then writes an
 * interpolated colour into each vertex of the helper.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Simple horizontal or vertical gradient on a Graphic.
/// </summary>
[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
	[SerializeField]
	private Color32 StartColor = Color.white;

	[SerializeField]
	private Color32 EndColor = Color.black;
	[SerializeField]
	public  Type GradientType = Type.Vertical;
	[SerializeField]
	[Range(-1.5f,1.5f)]
	public float Offset = 0f;

	public enum Type
	{
		Vertical = 0,
		Horizontal = 1
	}

	public override void ModifyMesh(VertexHelper helper)
	{
       if (!this.IsActive() || helper.currentVertCount == 0)
            return;

        var vertices = new List<UIVertex>();
        helper.GetUIVertexStream(vertices);

        var count = vertices.Count;

        switch (this.GradientType)
        {
            case Type.Vertical:
                float bottomY = vertices[0].position.y;
                float topY = vertices[0].position.y;
                float y = 0;
                for (int i = count - 1; i >= 1; --i)
                {
                    y = vertices[i].position.y;
                    if (y > topY)
                    {
                        topY = y;
                    }
                    else if (y < bottomY)
                    {
                        bottomY = y;
                    }
                }

                // Stored as a reciprocal so that a vertex position maps to 0 at the bottom and 1
                // at the top; for example, bounds of 0 and 100 with y = 25 give t = 0.25.
                float uiElementHeight = 1 / (topY - bottomY);

                var vertex = new UIVertex();
				for (int i = 0; i < helper.currentVertCount; ++i)
				{
					helper.PopulateUIVertex(ref vertex, i);
					// Color32.Lerp clamps t to 0..1, so Offset shifts the blend; with Offset 0.5,
					// a vertex at t 0.25 gets t -0.25 and stays fully EndColor.
					vertex.color = Color32.Lerp(EndColor,StartColor, (vertex.position.y - bottomY) * uiElementHeight -Offset);
					helper.SetUIVertex(vertex, i);
				}
				break;
			case Type.Horizontal:
				float leftX = vertices[0].position.x;
				float rightX = vertices[0].position.x;
				float x = 0;
				for (int i = count - 1; i >= 1; --i)
				{
					x = vertices[i].position.x;
					if (x > rightX)
					{
						rightX = x;
					}
					else if (x < leftX)
					{
						leftX = x;
					}
				}

				// Uses the same normalisation along x, so leftX maps to EndColor and rightX maps
				// to StartColor.
				float uiElementWidth = 1 / (rightX - leftX);

				var vertex1 = new UIVertex();
				for (int i = 0; i < helper.currentVertCount; ++i)
				{
					helper.PopulateUIVertex(ref vertex1, i);
					vertex1.color = Color32.Lerp(EndColor,StartColor, (vertex1.position.x - leftX) * uiElementWidth -Offset);
					helper.SetUIVertex(vertex1, i);
				}
				break;
		}
		return;
	}
}
