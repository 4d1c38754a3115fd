/*
 * Constant bundle and asset names for the game panel prefab.
 */
namespace QAssetBundle
{
	using UnityEngine;
	using QFramework;
	
	public class Gamepanel_prefab
	{
		public const string BundleName = "gamepanel_prefab";

		public const string GAMEPANEL = "gamepanel";
	}
}
