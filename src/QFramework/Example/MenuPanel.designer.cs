using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace QFramework.Example
{
	public partial class MenuPanel : UIPanel
	{
        public const string NAME = "MenuPanel";

        [SerializeField]
        public UnityEngine.UI.Button BackGround;
        [SerializeField]
        public UnityEngine.UI.Button BackBtn;

		private MenuPanelData mPrivateData;
		public MenuPanelData Data
		{
			get
			{
				return mData;
			}
		}
		
		MenuPanelData mData
		{
			get
			{
				return mPrivateData ?? (mPrivateData = new MenuPanelData());
			}
			set
			{
				mUIData = value;
				mPrivateData = value;
			}
		}
		
		protected override void ClearUIComponents()
		{
			BackGround = null;
			BackBtn = null;
			
			mData = null;
		}

		protected override void ProcessMsg(int eventId,QMsg msg)
		{
		}
	}
}
