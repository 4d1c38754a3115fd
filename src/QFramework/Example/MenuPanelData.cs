/*
 * Empty data type for MenuPanel, adding no fields to UIPanelData.
 */
using UnityEngine;

namespace QFramework.Example
{
	public class MenuPanelData : UIPanelData
	{
	}
}
