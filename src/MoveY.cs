/*
 * Does the same as Move but vertically, between y = -2.51 and 2.51, at 0.05 per fixed physics step
 * with a 1 degree turn each step. It starts moving down.
 */
using UnityEngine;

public class MoveY : MonoBehaviour
{
    bool movingUp = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    private void FixedUpdate()
    {
        if (gameObject.transform.position.y < -2.51f)
        {
            movingUp = true;
        }
        if (gameObject.transform.position.y > 2.51f)
        {
            movingUp = false;
        }
        if (movingUp)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.05f, 0);
        }
        else
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.05f, 0);
        }
        gameObject.transform.Rotate(new Vector3(0, 0, 1));

    }
}
