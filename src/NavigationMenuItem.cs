/*
 * Inspector entry pairing a menu type with its panel and an optional tab sprite.
 */
using UnityEngine;

[System.Serializable]
public class NavigationMenuItem
{
	public NavigationMenuType menuType;
	public GameObject menuObject;
	public UISprite menuButtonSprite;
}
