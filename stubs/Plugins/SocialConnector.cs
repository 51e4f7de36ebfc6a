// Stand-in for the SocialConnector plug-in: prints what the native share sheet would share.
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string textureUrl)
	{
		Engine.Output("[Share] " + text + " | " + url + " | " + textureUrl);
	}
}
