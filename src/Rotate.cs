/*
 * Drives the ball. FixedUpdate swings it to and fro on its current tile, Push launches it along
 * the swing direction, and OnTriggerEnter2D lands it on the next tile, turns it to hang under an
 * Up-row tile or stand upright, and reports the tile's tag to GameMain. canPush allows one launch:
 * Push clears it, and only a landing on a score, diamond or normal tile sets it again. The down
 * flag picks which swing limits and launch direction apply.
 */
using DG.Tweening;
using QFramework;
using QFramework.Example;
using UnityEngine;

public class Rotate : MonoBehaviour
{

    /// <summary>
    /// Degrees turned per FixedUpdate; GameMain raises it as the score grows.
    /// </summary>
    public float speed = 0.4f;
    public float leftMax;
    public float rightMax;
    /// <summary>
    /// Swing direction: true turns clockwise with z falling, false turns the other way.
    /// </summary>
    public bool check;
    /// <summary>
    /// Marks that the upright swing has passed through 0, so a limit test can only reverse the
    /// swing after that crossing.
    /// </summary>
    public bool cover0;
    /// <summary>
    /// False after landing on a tile whose parent is named Up, true otherwise.
    /// </summary>
    public bool down = true;
    public GameObject target1;
    public GameObject target2;
    public GameObject target3;
    public GameObject target4;
    public GameObject target0;
    public GameObject Main;
    public bool canPush = true;

    // Start is called before the first frame update
    void Start()
    {
        speed = 0.4f;

        // Example: if target1 lies 135 degrees from the x axis, leftMax is 45; if target2 lies 45
        // degrees away, rightMax is 315. The swing then runs from 315 through 0 to 45.
        leftMax = Vector3.Angle(new Vector3(3, 0, 0), target1.transform.position-transform.position)-90;
        rightMax = 270 + Vector3.Angle(new Vector3(3, 0, 0), target2.transform.position-transform.position);
        // Sets the ball moving toward target0 at 3 units per second.
        gameObject.GetComponent<Rigidbody2D>().velocity= (-3f * (gameObject.transform.position - target0.transform.position).normalized);
    }

    private void FixedUpdate()
    {
        if (down)
        {
            if (check)
            {
                transform.Rotate(new Vector3(0, 0, -speed));
                // Turning clockwise from near 0, the angle wraps to about 360, which sets cover0.
                // Without that check, z < rightMax would pass at once, because small angles such
                // as 10 are below 315.
                if ((transform.rotation.eulerAngles.z < rightMax) && cover0)
                {
                    check = false;
                    cover0 = false;
                }
                if (transform.rotation.eulerAngles.z > 355)
                {
                    cover0 = true;
                }
                
            }
            else
            {
                // The reverse of the clockwise case: dropping below 5 degrees marks the crossing
                // before z > leftMax may reverse the swing.
                if (transform.rotation.eulerAngles.z < 5)
                {
                    cover0 = true;
                  
                }
                transform.Rotate(new Vector3(0, 0, speed));
                if ((transform.rotation.eulerAngles.z > leftMax) && cover0)
                {
                    check = true;
                    cover0 = false;
                }
                
            }
        }
        else
        {
            // When flipped, each limit is 270 minus an angle from 0 to 180, so both lie between 90
            // and 270 and no crossing of 0 is tracked.
            if (check)
            {
                transform.Rotate(new Vector3(0, 0, -speed));
                if ((transform.rotation.eulerAngles.z < leftMax))
                {
                    check = false;
                }
            }
            else
            {
                transform.Rotate(new Vector3(0, 0, speed));
                if ((transform.rotation.eulerAngles.z > rightMax))
                {
                    check = true;
                }
            }
        }
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            
        }

        // The A key launches the ball, as TouchButton does.
        if (Input.GetKeyDown(KeyCode.A))
        {
            Push();
        }
    }

    /// <summary>
    /// When upright, (-sin z, cos z) is the ball's rotated up axis, so z = 0 fires straight up at 3
    /// units per second; when flipped, the x part changes sign. All children are hidden during the
    /// flight.
    /// </summary>
    public void Push()
    {
        if (canPush==true)
        {
            if (down)
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = 3f * (new Vector2(-Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), Mathf.Cos((transform.rotation.eulerAngles.z * Mathf.Deg2Rad))));
            }
            else
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = 3f * (new Vector2(Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), Mathf.Cos((transform.rotation.eulerAngles.z * Mathf.Deg2Rad))));
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            canPush = false;
        }
    }

    /// <summary>
    /// true stands the ball upright with limits from target1 and target2; false turns it 180
    /// degrees about x with limits from target3 and target4. Every child except the last is shown
    /// again; the last child is turned on only in the death case.
    /// </summary>
    public void Change(bool pos)
    {
        if (pos==true)
        {
            transform.rotation= Quaternion.identity;
            down = true;

            leftMax = Vector3.Angle(new Vector3(3, 0, 0), target1.transform.position - transform.position) - 90;
            rightMax = 270 + Vector3.Angle(new Vector3(3, 0, 0), target2.transform.position - transform.position);
        }
        else
        {
            transform.rotation = new Quaternion(180,0,0,0);
            down = false;
            leftMax =270- Vector3.Angle(new Vector3(3, 0, 0),transform.position-target4.transform.position);
            rightMax = 270 - Vector3.Angle(new Vector3(3, 0, 0), transform.position - target3.transform.position);
        }

        for (int i = 0; i < transform.childCount-1; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
        
    }

    /// <summary>
    /// Draws an editor line from the world origin in the direction Push would use.
    /// </summary>
    public void OnDrawGizmos()
    {
        if (down)
        {
            Gizmos.DrawLine(new Vector3(0,0,0), 
                (new Vector2(-Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad)
                                                              , Mathf.Cos((transform.rotation.eulerAngles.z * Mathf.Deg2Rad)))));
        }
        else
        {
            Gizmos.DrawLine(new Vector3(0, 0, 0),
                (new Vector2(Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad)
                                                              , Mathf.Cos((transform.rotation.eulerAngles.z * Mathf.Deg2Rad)))));
        }
      


    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        GameMain main;
        // Uses the GameMain on an object named Main if there is one, otherwise the one on the Main
        // field.
        if (GameObject.Find("Main") != null && GameObject.Find("Main").GetComponent<GameMain>() != null)
        {
            main = GameObject.Find("Main").GetComponent<GameMain>();
        }
        else
        {
            main = this.Main.GetComponent<GameMain>();
            Debug.Log("DONT FIND MAIN");
        }


        switch (collision.tag)
        {
            case "score":
                // Under an Up-row tile the ball goes 0.1 below the tile's first child and is
                // flipped; on any other row it goes 0.1 above and stands upright. The velocity is
                // zeroed before the 0.1 second DOMove.
                if (collision.transform.parent.name == "Up")
                {
                    gameObject.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    gameObject.transform.DOMove(collision.gameObject.transform.GetChild(0).position + new Vector3(0, -0.1f, 0), 0.1f);
                    Change(false);
                }
                else
                {
                    gameObject.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    gameObject.transform.DOMove(collision.gameObject.transform.GetChild(0).position + new Vector3(0, 0.1f, 0), 0.1f);
                    Change(true);
                }
                main.GetScore(collision.gameObject);
                break;
            case "diamond":
                if (collision.transform.parent.name == "Up")
                {
                    gameObject.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    gameObject.transform.DOMove(collision.gameObject.transform.GetChild(0).position + new Vector3(0, -0.1f, 0), 0.1f);
                    Change(false);
                }
                else
                {
                    gameObject.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    gameObject.transform.DOMove(collision.gameObject.transform.GetChild(0).position + new Vector3(0, 0.1f, 0), 0.1f);
                    Change(true);
                }
                main.GetDiamond(collision.gameObject);
                break;
            case "death":
                // Hides the first three children, shows child 3 with its particles tinted to the
                // sprite colour, and fades the ball out. Returning here leaves canPush false, so
                // the ball cannot be launched again.
                for (int i = 0; i < 3; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
                transform.GetChild(3).gameObject.SetActive(true);
                transform.GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
                transform.GetChild(3).GetComponent<ParticleSystem>().startColor= gameObject.GetComponent<SpriteRenderer>().color;
                GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
                main.GetDeath();
                return;
            case "normal":
                if (collision.transform.parent.name == "Up")
                {
                    gameObject.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    gameObject.transform.DOMove(collision.gameObject.transform.GetChild(0).position + new Vector3(0, -0.1f, 0), 0.1f);
                    Change(false);
                }
                else
                {
                    gameObject.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                    gameObject.transform.DOMove(collision.gameObject.transform.GetChild(0).position + new Vector3(0, 0.1f, 0), 0.1f);
                    Change(true);
                }
                main.GetNormal(collision.gameObject);
                break;
            // Other tags return before canPush is set, so the ball stays unable to launch.
            default:
                return;
        }
        // Only a landing on a tile allows the next launch.
        canPush = true;
    }


}
