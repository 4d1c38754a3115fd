/*
 * Constant bundle and asset names for the main panel prefab.
 */
namespace QAssetBundle
{
	using UnityEngine;
	using QFramework;
	
	public class Mainpanel_prefab
	{
		public const string BundleName = "mainpanel_prefab";

		public const string MAINPANEL = "mainpanel";
	}
}
