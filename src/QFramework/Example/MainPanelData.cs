/*
 * Empty data type passed to MainPanel when it opens.
 */
namespace QFramework.Example
{
	public class MainPanelData : UIPanelData
	{
		
	}
}
