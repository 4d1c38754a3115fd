/*
 * Sets up a menu panel whose back button hides it and then opens a panel chosen by the active
 * scene's name; the other lifecycle hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using UnityEngine.SceneManagement;

namespace QFramework.Example
{
	public partial class MenuPanel : UIPanel
	{
		protected override void OnInit(IUIData uiData)
		{
			// A null or differently typed argument yields a fresh MenuPanelData, and the setter
			// also stores it as mUIData.
			mData = uiData as MenuPanelData ?? new MenuPanelData();
			BackBtn.onClick.AddListener(() =>
			{
				UIKit.HidePanel<MenuPanel>();
				// Scene names other than these two open no replacement panel.
				if (SceneManager.GetActiveScene().name=="SampleScene")
				{
					UIKit.OpenPanel("MainPanel");
				}
				if (SceneManager.GetActiveScene().name == "GameScene")
				{
					UIKit.OpenPanel("GamePanel");
				}
			});
		}
	
		protected override void OnOpen(IUIData uiData)
		{
		}
		
		protected override void OnShow()
		{
		}
	
		protected override void OnHide()
		{
		}
	
		protected override void OnClose()
		{
		}
	}
}
