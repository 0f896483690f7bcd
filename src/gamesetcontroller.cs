/*
 * Slides the object into its rest position from one of four random sides while stretching it open,
 * then slides it out to the opposite side while collapsing it. Update destroys the object two
 * seconds after callmove starts. It counts only from then, because delta starts at -100.
 */
using UnityEngine;
using DG.Tweening;

public class gamesetcontroller : MonoBehaviour
{
    private float delta = -100f;
    private Vector3 defaultpos;

    public void callmove(float time = 1.15f) {
		delta = 0;
        defaultpos = transform.localPosition;
         // Random.Range with ints excludes the upper bound, so pos is 1 to 4. Values 1 and 2 are
         // horizontal entries; 3 and 4 are vertical ones.
         int pos = Random.Range(1,5);
        Random.Range(1, 3);
        float delay = Random.Range(0.0f, 0.1f);
		if (pos <= 2) {
			// pos 1 starts 500 left of the rest position, pos 2 starts 500 right.
			transform.localPosition = new Vector3(defaultpos.x-500+1000*(pos-1), defaultpos.y, defaultpos.z);
			DOVirtual.DelayedCall(delay, () => {
				transform.DOLocalMove(defaultpos, 0.25f, false).SetEase(Ease.OutExpo);
				transform.localScale = new Vector3(1f,0f,1f);
				transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutExpo);
			});
		}
		else {
			// pos 3 starts 300 below the rest position and pos 4 starts 300 above it. The entry
			// scales X open instead of Y.
			transform.localPosition = new Vector3(defaultpos.x, defaultpos.y-300+600*(pos-3), defaultpos.z);
			DOVirtual.DelayedCall(delay, () => {
				transform.DOLocalMove(defaultpos, 0.25f, false).SetEase(Ease.OutExpo);
				transform.localScale = new Vector3(0f,1f,1f);
				transform.DOScaleX(1f, 0.25f).SetEase(Ease.OutExpo);
			});
		}
		// The exit fires time seconds after the entry delay. pos is flipped first so the object
		// leaves toward the side opposite its entry. For example, pos 1 enters from -500 and exits
		// to +400.
		DOVirtual.DelayedCall(delay+time, () => {
			if (pos <= 2) {
				if (pos == 1) {
				pos = 2;
				}
				else {
					pos = 1;
				}
				transform.DOLocalMove(new Vector3(defaultpos.x-400+800*(pos-1), defaultpos.y, defaultpos.z), 0.25f, false).SetEase(Ease.InExpo);
				transform.DOScaleY(0f, 0.25f).SetEase(Ease.InExpo);
			}
			else {
				if (pos == 3) {
				pos = 4;
				}
				else {
					pos = 3;
				}
				transform.DOLocalMove(new Vector3(defaultpos.x, defaultpos.y-250+500*(pos-3), defaultpos.z), 0.25f, false).SetEase(Ease.InExpo);
				transform.DOScaleX(0f, 0.25f).SetEase(Ease.InExpo);
			}
		});
	}
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		// delta only counts once callmove has set it to 0. The -100 start keeps an unused object
		// alive indefinitely.
		if (delta >= -1f) {
			delta += Time.deltaTime;
		}
		if (delta >= 2f) {
			Destroy(this.gameObject);
		}
    }
}
