// Stand-in for the NGUI plug-in: the widgets the scripts use, each a component whose public fields the host can show.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UISlider : MonoBehaviour
{
	public float value;
}

/// <summary>A text field; the host's `type` command sets its value.</summary>
public class UIInput : MonoBehaviour
{
	public string value = "";
}

/// <summary>Lays its active children out in one column, in child order, one row (100 units) apart.</summary>
public class UITable : MonoBehaviour
{
	const float RowHeight = 100f;
	public void Reposition()
	{
		int row = 0;
		foreach (Transform child in transform.children)
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -RowHeight * row++, 0);
	}
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}
