/*
 * While isOn is set, every timeInternal seconds spawns the SingleTail prefab from Resources at
 * this object's position, tinted with its sprite colour, leaving a fading trail.
 */
using UnityEngine;

public class TailLine : MonoBehaviour
{
    public bool isOn=false;
    private float realTime = 0;
    public float timeInternal=0.1f;
    public GameObject singleTail;
    // Start is called before the first frame update
    void Start()
    {
        singleTail = Resources.Load<GameObject>("Prefabs/SingleTail");
    }

    // Update is called once per frame
    void Update()
    {
        if (isOn)
        {
            realTime += Time.deltaTime;
            if (realTime>timeInternal)
            {
                // Set back to 0 rather than reduced by the interval, so any time past the interval
                // is lost.
                realTime = 0;
                GameObject tail = GameObject.Instantiate(singleTail);
                tail.GetComponent<SpriteRenderer>().color = gameObject.GetComponent<SpriteRenderer>().color;
                tail.transform.position = gameObject.transform.position;
            }
        }
    }

}
