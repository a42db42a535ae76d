// Stands in for the Unity engine's UI: texts, images and buttons.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Color32 color;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour
	{
		public Action onClick;		//a disabled button's click does nothing: the host clicks only enabled buttons
	}
}
