using DG.Tweening;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// A flash that fades out in 0.5 s.
/// </summary>
public class flashcontroller : MonoBehaviour
{
    float delta;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<SpriteRenderer>().DOFade(0,0.5f).SetEase(Ease.Linear);
        
    }

    // Update is called once per frame
    void Update()
    {
        delta += Time.deltaTime;
        // Destroyed at 1 s, after the fade has already finished.
        if (delta > 1)
        {
            Destroy(gameObject);
        }
    }
}
