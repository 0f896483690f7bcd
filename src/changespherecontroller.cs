/*
 * Plays a short appear-and-vanish effect. In the first second the object grows to 1.5 and spins a
 * full turn while four children scale to 0.5 and counter-spin. Over the next second both shrink to
 * zero, and the object destroys itself at 2.5 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class changespherecontroller : MonoBehaviour
{
    private float delta;
    private int act;

    public GameObject[] children = new GameObject[4];


    void Start()
    {
        transform.DOScale(new Vector3(1.5f, 1.5f, 1), 1).SetEase(Ease.InCubic);
        transform.DORotate(new Vector3(0, 0, 360), 1, RotateMode.FastBeyond360).SetEase(Ease.InCubic);
        // All four children entries must be assigned, since the loop bound is fixed at 4.
        for (int i = 0; i < 4; i++)
        {
            children[i].transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1);
            children[i].transform.DOLocalRotate(new Vector3(0, 0, -360), 1, RotateMode.FastBeyond360);
        }
    }

    // Update is called once per frame
    void Update()
    {
        delta += Time.deltaTime;
        if (act == 0 && delta > 1f)
        {
            // Advancing act keeps this shrink phase from restarting on every frame after the first
            // second.
            act++;
            transform.DOScale(new Vector3(0, 0, 1), 1);
            transform.DORotate(new Vector3(0, 0, 360), 1, RotateMode.FastBeyond360);
            for (int i = 0; i < 4; i++)
            {
                children[i].transform.DOScale(new Vector3(0, 0, 1), 1).SetEase(Ease.InCubic);
                children[i].transform.DOLocalRotate(new Vector3(0, 0, -360), 1, RotateMode.FastBeyond360).SetEase(Ease.InCubic);
            }
        }
        if(delta > 2.5f)
        {
            Destroy(this.gameObject);
        }
    }
}
