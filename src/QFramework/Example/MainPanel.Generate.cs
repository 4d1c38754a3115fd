/*
 * Backs the panel data lazily: the first read of Data creates an empty MainPanelData, and
 * assigning mData also sets the base mUIData.
 */
namespace QFramework.Example
{
	using UnityEngine;
	using UnityEngine.UI;
	
	public partial class MainPanel : UIPanel
	{
		public const string NAME = "MainPanel";
		
		private MainPanelData mPrivateData = null;

        /// <summary>
		/// 当前面板数据
		/// 只读, 仅用于参考
		/// </summary>
		public MainPanelData Data
		{
			get { return mData; }
		}

		private MainPanelData mData
		{
			get { return mPrivateData ?? (mPrivateData = new MainPanelData()); }
			set
			{
				mUIData = value;
				mPrivateData = value;
			}
		}
	}
}
