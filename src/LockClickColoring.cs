/*
 * Runs a colouring puzzle: buttons 0 to 4 load the pencil with one of five colours, and buttons 5
 * to 9 paint their own m_Triggers image with the pencil colour. IsPaintTrue records, per region,
 * whether its latest paint is the required colour (5 blue, 6 grey, 7 red, 8 yellow, 9 black). The
 * lock opens once all five flags are true.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockClickColoring : LockBase  {
	public Image ColorGrey;
	public Image ColorRed;
	public Image ColorBlue;
	public Image ColorYellow;
	public Image ColorBlack;
	public Image Pencil;

	bool[] IsPaintTrue = new bool[5];
	enum PaintColor
	{
		None,
		PaintGrey,
		PaintRed,
		PaintBule,
		PaintYellow,
		PaintBlack,
	}
	PaintColor PencilColor;
	void Awake()
	{
		// Only pixels with alpha of at least 0.1 take clicks on these images, so their transparent
		// areas do not react.
		ColorGrey.alphaHitTestMinimumThreshold = 0.1f;
		ColorRed.alphaHitTestMinimumThreshold = 0.1f;
		ColorBlue.alphaHitTestMinimumThreshold = 0.1f;
		ColorYellow.alphaHitTestMinimumThreshold = 0.1f;
		ColorBlack.alphaHitTestMinimumThreshold = 0.1f;
	}
	public override void Btn_TriggerClick(int index)
	{
		if (index < 5)
		{
			switch (index)
			{
			case 0:
				// These RGB values match the ones in UpdateColor, so a painted region takes the
				// same colour the pencil shows.
				Pencil.color = new Color (183f / 255f, 183f / 255f, 183f / 255f);
				PencilColor = PaintColor.PaintGrey;
				break;
			case 1:		
				Pencil.color = new Color (1, 0, 0);
				PencilColor = PaintColor.PaintRed;
				break;
			case 2:
				Pencil.color = new Color (102f / 255f, 173f / 255f, 235f / 255f);
				PencilColor = PaintColor.PaintBule;
				break;
			case 3:
				Pencil.color = new Color (225f / 255f, 227f / 255f, 121f / 255f);
				PencilColor = PaintColor.PaintYellow;
				break;
			case 4:
				Pencil.color = new Color (50f / 255f, 58f / 255f, 65f / 255f);
				PencilColor = PaintColor.PaintBlack;
				break;
			}
	
		}
		if (index == 5)
		{
			UpdateColor (m_Triggers [index].GetComponent<Image> ());
			if (PencilColor == PaintColor.PaintBule)
			{
				IsPaintTrue [0] = true;
			}
			else
			{
				// Painting over with another colour clears the flag again, so only the latest
				// paint on each region counts.
				IsPaintTrue [0] = false;
			}
		}
		if (index == 6)
		{
			UpdateColor (m_Triggers [index].GetComponent<Image> ());
			if (PencilColor == PaintColor.PaintGrey)
			{
				IsPaintTrue [1] = true;
			}
			else
			{
				IsPaintTrue [1] = false;
			}
		}
		if (index == 7)
		{
			UpdateColor (m_Triggers [index].GetComponent<Image> ());
			if (PencilColor == PaintColor.PaintRed)
			{
				IsPaintTrue [2] = true;
			}
			else
			{
				IsPaintTrue [2] = false;
			}
		}
		if (index == 8)
		{
			UpdateColor (m_Triggers [index].GetComponent<Image> ());
			if (PencilColor == PaintColor.PaintYellow)
			{
				IsPaintTrue [3] = true;
			}
			else
			{
				IsPaintTrue [3] = false;
			}
		}
		if (index == 9)
		{
			UpdateColor (m_Triggers [index].GetComponent<Image> ());
			if (PencilColor == PaintColor.PaintBlack)
			{
				IsPaintTrue [4] = true;
			}
			else
			{
				IsPaintTrue [4] = false;
			}
		}

		// Runs after every click, including palette picks.
		for (int i = 0; i < IsPaintTrue.Length; i++)
		{
			if (!IsPaintTrue [i])
			{
				return;
			}
		}
		LockOpen ();
	}

	void UpdateColor(Image image)
	{
		switch (PencilColor)
		{
		// PencilColor starts as None, so painting before any colour is chosen makes the region
		// white and leaves its flag false.
		case PaintColor.None:
			image.color = new Color (1, 1, 1);
			break;
		case PaintColor.PaintYellow:
			image.color = new Color (225f / 255f, 227f / 255f, 121f / 255f);
			break;
		case PaintColor.PaintBule:
			image.color = new Color (102f / 255f, 173f / 255f, 235f / 255f);
			break;
		case PaintColor.PaintRed:
			image.color = new Color (1, 0, 0);
			break;
		case PaintColor.PaintGrey:
			image.color = new Color (183f / 255f, 183f / 255f, 183f / 255f);
			break;
		case PaintColor.PaintBlack:
			image.color = new Color (50f / 255f, 58f / 255f, 65f / 255f);
			break;
		}

	}
}
