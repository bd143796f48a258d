// Stand-in for the NGUI widgets that the scripts use: a panel's alpha and a sprite's colour, drawn nowhere.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}
