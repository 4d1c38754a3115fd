/*
 * Game-scene panel. OnInit wires the buttons, ChangeScore shows the running total that GameMain
 * sends, and Lose reveals the Main result group with this run's score and the best.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace QFramework.Example
{
    public partial class GamePanel : UIPanel
    {
        protected override void OnInit(IUIData uiData)
        {
            mData = uiData as GamePanelData ?? new GamePanelData();
            // Back hides every panel and loads scene 0; Retry hides the result group and loads
            // scene 1 again.
            Back.onClick.AddListener(()=>{

                UIKit.HideAllPanel();
                SceneManager.LoadScene(0);
            });
            MenuBtn.onClick.AddListener(() =>
            {
          
                UIKit.OpenPanel("MenuPanel", UILevel.Common); 
            });
            TouchButton.onClick.AddListener(() =>
            {
                // Launches the ball; Rotate ignores this until the ball has landed.
                GameObject.Find("Ball").GetComponent<Rotate>().Push();
            });

            Retry.onClick.AddListener(() =>
            {
                Main.gameObject.SetActive(false);
                SceneManager.LoadScene(1);
          
            });


        }

        public void ChangeScore(int score)
        {
            Score.text = score.ToString();
        }
        public void Lose(int thisNum, int bestNum)
        {
            Main.gameObject.SetActive(true);
            MaxScore.text = thisNum.ToString();
            // Clears the running score so the result texts stand alone.
            Score.text = "";
            BestScore.text ="BEST:\n"+ bestNum.ToString();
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
