/*
 * Serializable sprite layout and color settings. Vertex and triangle-index counts are derived from
 * the tiling, and the setters rebuild the four-entry corner color array.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteConfigData
{
	public enum ColorType
	{
		SOLID = 0,
		GRADIENT_VERTICAL = 1,
		GRADIENT_HORIZONTAL = 2,
		GRADIENT_ADVANCED = 3
	}

	public enum Align
	{
		BOTTOM_RIGHT = 0,
		BOTTOM_CENTER = 1,
		BOTTOM_LEFT = 2,
		TOP_RIGHT = 3,
		TOP_LEFT = 4,
		TOP_CENTER = 5,
		LEFT_CENTER = 6,
		RIGHT_CENTER = 7,
		CENTER = 8
	}

	public float scale = 1f;

	public float scaleX = 1f;

	public float scaleY = 1f;

	public bool swapUVX;

	public bool swapUVY;

	public int tilesX = 1;

	public int tilesY = 1;

	public bool tileUVX;

	public bool tileUVY;

	public float paddingX;

	public float paddingY;

	public float offsetZ;

	public Color[] colors = new Color[4]
	{
		Color.white,
		Color.white,
		Color.white,
		Color.white
	};

	public Rect crop = new Rect(0f, 0f, 1f, 1f);

	public Align alignType = Align.CENTER;

	public ColorType colorType;

	public bool pixelPerfectTexture;

	public float contractUVLeft;

	public float contractUVRight;

	public float contractUVTop;

	public float contractUVBottom;

	public int totalVerts
	{
		get
		{
			// Four vertices per tile, so 3 by 2 tiles need 24.
			return 4 * tilesX * tilesY;
		}
	}

	public int totalTri
	{
		get
		{
			// Six indices per tile, for two three-vertex triangles, so 3 by 2 tiles need 36.
			return 6 * tilesX * tilesY;
		}
	}

	public Color color
	{
		set
		{
			colors = new Color[4] { value, value, value, value };
		}
	}

	public float alpha
	{
		set
		{
			// Keeps each entry's RGB and replaces only the alpha in a new array. This means colors
			// must have at least four entries, and arrays saved elsewhere keep their old values.
			colors = new Color[4]
			{
				new Color(colors[0].r, colors[0].g, colors[0].b, value),
				new Color(colors[1].r, colors[1].g, colors[1].b, value),
				new Color(colors[2].r, colors[2].g, colors[2].b, value),
				new Color(colors[3].r, colors[3].g, colors[3].b, value)
			};
		}
	}
}
