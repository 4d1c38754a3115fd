/*
 * A single trail dot: it shrinks to zero scale over one second and destroys itself when its
 * one-second countdown ends.
 */
using DG.Tweening;
using UnityEngine;

public class SingleTail : MonoBehaviour
{
    private float lifeTime=1.0f;

    void Start()
    {
        gameObject.transform.DOScale(0, lifeTime);
    }

    // Update is called once per frame
    void Update()
    {
        lifeTime -= Time.deltaTime;
        if (lifeTime<=0)
        {
            Destroy(gameObject);
        }
    }
}
