// Stand-in for the NGUI user-interface library: widgets hold what the game shows, and a tap
// reaches a button or toggle as the OnClick message.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;
}

public class UITexture : UIWidget { }

public class UISpriteData
{
	public string name;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		return spriteList.Find(s => s.name == name);
	}
}

public class UIButtonColor : MonoBehaviour
{
	public Color hover, defaultColor;
}

public class UIButton : UIButtonColor
{
	public System.Action onClick;

	void OnClick()
	{
		if (onClick != null) onClick();
	}
}

public class UIToggle : MonoBehaviour
{
	public bool value;
	public System.Action onChange;

	void OnClick()
	{
		value = !value;
		if (onChange != null) onChange();
	}
}
