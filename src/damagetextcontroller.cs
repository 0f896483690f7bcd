/*
 * Drives one floating text created by damageeffectcontroller, with the fields here set by that
 * controller. Every frame it sets its height from its own fixed offset plus its side's shared
 * animated position, so the whole stack moves together. It also rebuilds its text from the value
 * field. After 4 s it starts squashing vertically, and at 5 s it destroys itself.
 */
using Photon.Pun;
using UnityEngine;
using Debug = UnityEngine.Debug;
using System.Dynamic;
using TMPro;
using UnityEngine.UIElements;
using UnityEngine.UI;
using DG.Tweening;


public class damagetextcontroller : MonoBehaviour
{
    float delta = 0;
    public float decreaseposition;
    public int place;
    int actcount;
    public int value = 0;
    public bool damagecut;
    public bool heal;
    public bool boostheal;
    /// <summary>
    /// Found on the Main Camera object, which must carry a damageeffectcontroller before Start
    /// runs.
    /// </summary>
    damageeffectcontroller dmcontroller;
    // Start is called before the first frame update
    void Start()
    {
        dmcontroller = GameObject.Find("Main Camera").GetComponent<damageeffectcontroller>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the x position is kept from the slide-in tween; y is overwritten every frame.
        if (place == 1)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, decreaseposition + dmcontroller.firsteffectposition, 0);
        }
        else if (place == 2)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, decreaseposition + dmcontroller.secondeffectposition, 0);
        }
        // A value of zero leaves whatever text damageeffectcontroller set, such as a label or "0".
        if (value != 0)
        {
            GetComponent<Text>().text = value.ToString("D");
            if (damagecut)
            {
                // The prefixes are checked in order, so if several flags are set, the last one
                // that is true wins.
                GetComponent<Text>().text = "-" + value.ToString("D");
            }
            if (heal)
            {
                GetComponent<Text>().text = "+" + value.ToString("D");
            }
            if (boostheal)
            {
                GetComponent<Text>().text = "BOOST+" + value.ToString("D");
            }
        }
        delta += Time.deltaTime;

        // actcount keeps the squash tween from being restarted every frame after 4 s.
        if (delta > 4 && actcount == 0)
        {
            actcount += 1;
            transform.DOScaleY(0, 0.5f).SetEase(Ease.InSine);
        }
        if (delta > 5 && actcount == 1)
        {
            Destroy(gameObject);
        }
    }
}
