// Stand-in for the NGUI widgets the game uses (labels, inputs, sprites, sliders, atlases): each
// keeps what it is given, so the player stand-in's `show` can print the screen as text.
using UnityEngine;

public class UIRect : MonoBehaviour { }

public class UIWidget : UIRect
{
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIBasicSprite : UIWidget { }

public class UISprite : UIBasicSprite
{
	public string spriteName = "";
	public UIAtlas atlas;
	public int width, height;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIWidgetContainer : MonoBehaviour { }

public class UIProgressBar : UIWidgetContainer
{
	public float value;
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }

public class UIAtlas : MonoBehaviour { }
