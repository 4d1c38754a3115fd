/*
 * Empty UI element named GamePanelMain; its clear, awake and destroy hooks do nothing.
 */
namespace QFramework.Example
{
    using UnityEngine;
    
    public class GamePanelMain : UIElement
    {
        public void Clear()
        {
        }
        
        public override string ComponentName
        {
            get { return "GamePanelMain"; }
        }

        private void Awake()
        {
        }

        protected override void OnBeforeDestroy()
        {
        }
    }
}
