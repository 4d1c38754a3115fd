/*
 * Constant bundle and asset names for the menu panel prefab.
 */
namespace QAssetBundle
{
	using UnityEngine;
	using QFramework;
	
	public class Menupanel_prefab
	{
		public const string BundleName = "menupanel_prefab";

		public const string MENUPANEL = "menupanel";
	}
}
