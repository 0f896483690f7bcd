/*
 * Animates a short-lived debris object: on Start it drifts up to ±5 sideways and up to 3 upward
 * while spinning to a random angle over 1 s. From 0.5 s it shrinks to zero scale, and after 1 s it
 * is destroyed. act moves from 0 to 1 so that each stage happens once.
 */
using DG.Tweening;
using Photon.Pun;
using UnityEngine;


public class defbreakcontroller : MonoBehaviour
{
    float delta;
    int act;
    // Start is called before the first frame update
    void Start()
    {
        transform.DOMove(new Vector3(transform.position.x + UnityEngine.Random.Range(-5f,5f), transform.position.y + UnityEngine.Random.Range(0f,3f), 0f), 1f);
        transform.DORotate(new Vector3(0, 0, UnityEngine.Random.Range(-360, 360)), 1f, RotateMode.FastBeyond360);
    }

    // Update is called once per frame
    void Update()
    {
        delta += Time.deltaTime;
        if (act == 0 &&  delta > 0.5f)
        {
            act++;
            transform.DOScale(new Vector3(0,0,1),0.5f).SetEase(Ease.InSine);
        }
        if (act == 1 && delta > 1f)
        {
            Destroy(gameObject);
        }
    }
}
