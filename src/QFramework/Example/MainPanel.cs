/*
 * Title menu. OnInit wires the menu and play buttons, shows the stored best after MAX: when one
 * exists, and starts Next, which slides the title's children out one at a time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace QFramework.Example
{
	public partial class MainPanel : UIPanel
	{
		private int Num;
		protected override void OnInit(IUIData uiData)
		{
			mData = uiData as MainPanelData ?? new MainPanelData();

			MenuBtn.onClick.AddListener(() =>
			{
				UIKit.HideAllPanel();
				UIKit.OpenPanel("MenuPanel", UILevel.Common);
			});

			Invoke("Next",0.2f);
			PlayBtn.onClick.AddListener(() =>
			{
				SceneManager.LoadScene(1);
			});
			if (PlayerPrefs.HasKey("Score"))
			{
				ScoreMax.text ="MAX:"+ PlayerPrefs.GetInt("Score").ToString();
			}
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

		private void Next()
		{
			// Every 0.2 seconds one child moves over 0.5 seconds. With 6 children, children 0 to 2
			// go to local x -300 and children 3 to 5 go to 300, and then the chain stops.
			if (Num < Title.childCount / 2)
			{
				Title.GetChild(Num).DOLocalMoveX(-300,0.5f).SetEase(Ease.InOutFlash);
				Num++;
				Invoke("Next", 0.2f);
			}
			else if(Num<Title.childCount)
			{
				Title.GetChild(Num).DOLocalMoveX(300,0.5f).SetEase(Ease.InOutFlash);
				Num++;
			 	Invoke("Next", 0.2f);
			}
		}

	}
}
