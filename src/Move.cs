/*
 * Moves the object back and forth between x = -2.51 and 2.51 at 0.01 per frame, turning it 1
 * degree per frame and setting z to 0. It starts moving left, and GameMain enables it once the
 * score passes 30.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    bool movingRight=false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.transform.position.x<-2.51f)
        {
            movingRight = true;
        }
        if (gameObject.transform.position.x > 2.51f)
        {
            movingRight = false;
        }
        if (movingRight)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x+0.01f, gameObject.transform.position.y, 0);
        }
        else
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x-0.01f, gameObject.transform.position.y, 0);
        }
        gameObject.transform.Rotate(new Vector3(0, 0, 1));
    }
}
