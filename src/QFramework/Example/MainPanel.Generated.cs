/*
 * Serialized menu widgets. ClearUIComponents nulls them and the data, so Data is rebuilt on its
 * next read.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QFramework.Example
{
	// Generate Id:c3774255-f4ed-4333-882e-900f452b2e07
	public partial class MainPanel
	{
		
		[SerializeField] public UnityEngine.UI.Button PlayBtn;
		[SerializeField] public UnityEngine.UI.Button MenuBtn;
		[SerializeField] public UnityEngine.RectTransform Title;
		[SerializeField] public UnityEngine.UI.Text ScoreMax;

		protected override void ClearUIComponents()
		{
			PlayBtn = null;
			MenuBtn = null;
			Title = null;
			ScoreMax = null;
			mData = null;
		}
	}
}
