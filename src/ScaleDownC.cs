/*
 * Each frame, shrinks the object by scaleDown per second and raises its Image alpha by alphaTime
 * per second until its x scale reaches 1. After that, it turns on the VFX object unless isFish is
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScaleDownC : MonoBehaviour
{
    public Vector3 scaleDown;
    public float waitTime;

    public bool isFish;

    public GameObject VFX;

    public float alphaTime;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Scaling());
    }

    IEnumerator Scaling()
    {
        // With x scale 3 and scaleDown.x 2, the loop runs for about one second.
        while (gameObject.transform.localScale.x > 1)
        {
            this.transform.localScale -= scaleDown * Time.deltaTime;
            Color c = this.GetComponent<Image>().color;
            c.a += alphaTime * Time.deltaTime;
            this.GetComponent<Image>().color = c;
            yield return new WaitForEndOfFrame();
        }

        if (!isFish)
        {
            VFX.active = true;
        }
    }
}
