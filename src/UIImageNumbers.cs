/*
 * Draws a number with one image per digit. Sprites come from spriteName plus the digit character,
 * and images are centered when align is Center.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIImageNumbers : MonoBehaviour 
{
    public enum Align
    {
        Left,
        Center,
        Right,
    }

	public int value;
	public Image[] imageNumbers;
	public string spriteName;
	public float space;

    public Align align = Align.Center;

	void Start()
	{

	}

	public void SetValue(int value)
	{
		this.value = value;
		UpdateUI();
	}

	public void UpdateUI()
	{
		// Negative values are clamped to 0 before display.
		if (value < 0)
		{
			value = 0;
		}

		string valueString = value.ToString();


		int digit = 0;
		for (int i = 0; i < imageNumbers.Length; ++i)
		{
			// A number with more digits than there are images hides every image, because the
			// length test fails for all of them.
			if (valueString.Length <= imageNumbers.Length && i < valueString.Length)
			{
				char number = valueString[i];
				imageNumbers[i].gameObject.SetActive(true);
				// With value 42, the sprites are spriteName+"4" and spriteName+"2".
				imageNumbers[i].sprite = SpriteListData.GetSprite(spriteName + number.ToString());
                imageNumbers[i].Rebuild(CanvasUpdate.PreRender);
				digit++;
			}
			else
			{
				imageNumbers[i].gameObject.SetActive(false);
			}
		}

		if (digit == 1)
		{
			// A single digit is always placed at the origin, whatever the align setting.
			imageNumbers[digit - 1].rectTransform.anchoredPosition = Vector2.zero;
		}
		else if (align == Align.Center)
		{
			float minPosition = 0.0f;
			minPosition = space * (digit - 1);
			// Centered positions start at -space*(digit-1)/2, e.g. space 30 and three digits give
			// -30, 0 and 30. Left and Right alignment leave positions untouched.
			minPosition = -minPosition / 2;

			for (int i = 0; i < imageNumbers.Length; ++i)
			{
				if (imageNumbers[i].gameObject.activeInHierarchy)
				{
					imageNumbers[i].rectTransform.anchoredPosition = new Vector2(minPosition + space * i, 0.0f);
				}
			}
		}
	}
}
