using QFramework.Example;
using UnityEngine;

public class Main : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        QFramework.ResKit.Init();
        QFramework.UIKit.OpenPanel("MainPanel", QFramework.UILevel.Common);
        // Reference layout is 1080x1920 portrait.
        QFramework.UIRoot.Instance.SetResolution(1080, 1920, 0f);


    }


    // Update is called once per frame
    void Update()
    {
    }
}
