/*
 * Backs the panel data lazily: the first read of Data creates an empty GamePanelData, and
 * assigning mData also sets the base mUIData.
 */
namespace QFramework.Example
{
	using UnityEngine;
	using UnityEngine.UI;
	
	public partial class GamePanel : UIPanel
	{
		public const string NAME = "GamePanel";
		
		private GamePanelData mPrivateData = null;

        /// <summary>
		/// 当前面板数据
		/// 只读, 仅用于参考
		/// </summary>
		public GamePanelData Data
		{
			get { return mData; }
		}

		private GamePanelData mData
		{
			get { return mPrivateData ?? (mPrivateData = new GamePanelData()); }
			set
			{
				mUIData = value;
				mPrivateData = value;
			}
		}
	}
}
