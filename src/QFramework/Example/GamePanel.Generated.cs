/*
 * Serialized references to the game panel's widgets. ClearUIComponents nulls each one and the
 * data, so the next read of Data builds a fresh GamePanelData through the lazy getter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QFramework.Example
{
	// Generate Id:0d585639-6392-46f3-965d-1243b43e04b5
	public partial class GamePanel
	{
		
		[SerializeField] public UnityEngine.UI.Button TouchButton;
		[SerializeField] public UnityEngine.UI.Text Score;
		[SerializeField] public UnityEngine.UI.Button MenuBtn;
		[SerializeField] public UnityEngine.UI.Button Back;
		[SerializeField] public UnityEngine.RectTransform Main;
		[SerializeField] public UnityEngine.UI.Text MaxScore;
		[SerializeField] public UnityEngine.UI.Text BestScore;
		[SerializeField] public UnityEngine.UI.Button Retry;

		protected override void ClearUIComponents()
		{
			TouchButton = null;
			Score = null;
			MenuBtn = null;
			Back = null;
			Main = null;
			MaxScore = null;
			BestScore = null;
			Retry = null;
			mData = null;
		}
	}
}
