/*
 * Spawns floating UI texts for damage, healing, status and stat-change events on two sides of the
 * canvas, and keeps each side's stack of texts moving up together. damageeffectgo creates a text
 * from the damagetext prefab under canvas and scales it in. For place 1 or 2 it slides the text in
 * from x ±400 and pushes that side's stack upward. It then styles the text by the type string. The
 * public firsteffectposition and secondeffectposition fields are tweened here and read every frame
 * by each damagetextcontroller to set its height. Numeric types only tween the text's value;
 * damagetextcontroller turns that value into the visible text.
 */
using Photon.Pun;
using UnityEngine;
using Debug = UnityEngine.Debug;
using System.Dynamic;
using TMPro;
using UnityEngine.UIElements;
using UnityEngine.UI;
using DG.Tweening;

public class damageeffectcontroller : MonoBehaviour
{
    /// <summary>
    /// Target height of each side's stack, raised by half the old size plus half the new size every
    /// time a text is added to that side.
    /// </summary>
    float firstposition = -170;
    float secondposition = -170;
    /// <summary>
    /// Animated copies of the targets above, read each frame by every text on that side.
    /// </summary>
    public float firsteffectposition = -170;
    public float secondeffectposition = -170;
    /// <summary>
    /// Font size (after the +5) of the most recent text on each side, used for spacing the next
    /// one.
    /// </summary>
    float firstpresentsize;
    float secondpresentsize;
    /// <summary>
    /// Running negative offset given to each new text. Added to the side's effect position, it puts
    /// the new text at -170 once the tween ends.
    /// </summary>
    float firstdecreaseposition;
    float seconddecreaseposition;
    public GameObject damagetext;
    public GameObject canvas;
    // Start is called before the first frame update
    void Start()
    {

    }
    public void damageeffectgo(int place, float size, int value, string type)
    {
        // The extra 5 makes `size > 5` hold whenever the caller passes a positive size.
        size += 5;
        GameObject damageinst = Instantiate(damagetext);
        damageinst.transform.SetParent(canvas.transform);
        // The text starts at zero scale and grows to full size over 0.25 s.
        damageinst.transform.localScale = new Vector3(0, 0, 1f);
        damageinst.transform.DOScale(new Vector3(1, 1, 1), 0.25f);
        damageinst.GetComponent<Text>().fontSize = (int)size;
        if (place == 1)
        {
            // y -10000 is a placeholder; damagetextcontroller rewrites y every frame from
            // decreaseposition and the side's effect position.
            damageinst.transform.localPosition = new Vector3(-400, -10000, 0);
            // Worked example with size 30 passed twice: each becomes 35. The first call moves
            // firstposition from -170 to -152.5 and the offset to -17.5. The second moves them to
            // -117.5 and -52.5. The new text settles at -170, and the older one rises to -135.
            firstposition += (size + firstpresentsize) / 2;
            // With a size of zero or less the offset is not lowered, so that text ends above -170
            // by the amount the stack grew.
            if (size > 5)
            {
                firstdecreaseposition -= (size + firstpresentsize) / 2;
            }
            damageinst.GetComponent<damagetextcontroller>().decreaseposition = firstdecreaseposition;
            // This is a tween of a shared float, so every text already on this side rises smoothly
            // with it.
            DOTween.To(() => firsteffectposition, (n) => firsteffectposition = n, firstposition, 0.25f);
            damageinst.GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
            damageinst.transform.DOLocalMoveX(0, 0.25f);
            damageinst.GetComponent<damagetextcontroller>().place = 1;
            firstpresentsize = size;
        }
        // Side 2 mirrors side 1: it slides in from +400 and is right-aligned. A place other than 1
        // or 2 gets no sliding, stacking or place value, so its height is never updated.
        if (place == 2)
        {
            damageinst.transform.localPosition = new Vector3(400, -10000, 0);
            secondposition += (size + secondpresentsize) / 2;
            if (size > 5)
            {
                seconddecreaseposition -= (size + secondpresentsize) / 2;
            }
            damageinst.GetComponent<damagetextcontroller>().decreaseposition = seconddecreaseposition;
            DOTween.To(() => secondeffectposition, (n) => secondeffectposition = n, secondposition, 0.25f);
            damageinst.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
            damageinst.transform.DOLocalMoveX(0, 0.25f);
            damageinst.GetComponent<damagetextcontroller>().place = 2;
            secondpresentsize = size;
        }
        // Each type check is an independent if. A type that matches none of them keeps the
        // prefab's own color and text.
        if (type == "attack")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.63f, 0.25f, 1);
            // Tweens the text's value from its current value to the given value over 0.5 s, which
            // makes the number count up.
            DOTween.To(() => damageinst.GetComponent<damagetextcontroller>().value, (n) => damageinst.GetComponent<damagetextcontroller>().value = n, value, 0.5f);
            // damagetextcontroller writes the text only while value is non-zero, so a zero result
            // has to be written here.
            if (value == 0)
            {
                damageinst.GetComponent<Text>().text = "0";
            }
        }
        if (type == "magic")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.25f, 0.9f, 1);
            DOTween.To(() => damageinst.GetComponent<damagetextcontroller>().value, (n) => damageinst.GetComponent<damagetextcontroller>().value = n, value, 0.5f);
            if (value == 0)
            {
                damageinst.GetComponent<Text>().text = "0";
            }
        }
        if (type == "counter")
        {
            damageinst.GetComponent<Text>().color = new Color(0.4f, 0.7f, 1, 1);
            DOTween.To(() => damageinst.GetComponent<damagetextcontroller>().value, (n) => damageinst.GetComponent<damagetextcontroller>().value = n, value, 0.5f);
            if (value == 0)
            {
                damageinst.GetComponent<Text>().text = "0";
            }
        }
        if (type == "damagecut")
        {
            damageinst.GetComponent<Text>().color = new Color(0, 1, 0.7f, 1);
            DOTween.To(() => damageinst.GetComponent<damagetextcontroller>().value, (n) => damageinst.GetComponent<damagetextcontroller>().value = n, value, 0.5f);
            if (value == 0)
            {
                damageinst.GetComponent<Text>().text = "0";
            }
            // Makes damagetextcontroller prefix the number with "-".
            damageinst.GetComponent<damagetextcontroller>().damagecut = true;
        }
        if (type == "火傷ダメージ")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.3f, 0.4f, 1);
            DOTween.To(() => damageinst.GetComponent<damagetextcontroller>().value, (n) => damageinst.GetComponent<damagetextcontroller>().value = n, value, 0.5f);
            if (value == 0)
            {
                damageinst.GetComponent<Text>().text = "0";
            }
        }
        // Label types like this one show fixed text in a set color. value is not tweened, so the
        // label never changes after this.
        if (type == "火傷")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.3f, 0.4f, 1);
            damageinst.GetComponent<Text>().text = "火傷";
        }
        if (type == "heal")
        {
            damageinst.GetComponent<Text>().color = new Color(0.2869778f, 1, 0, 1);
            DOTween.To(() => damageinst.GetComponent<damagetextcontroller>().value, (n) => damageinst.GetComponent<damagetextcontroller>().value = n, value, 0.5f);
            // Makes damagetextcontroller prefix the number with "+". boostheal below uses "BOOST+"
            // instead.
            damageinst.GetComponent<damagetextcontroller>().heal = true;
            if (value == 0)
            {
                damageinst.GetComponent<Text>().text = "+0";
            }
        }
        if (type == "mpheal")
        {
            damageinst.GetComponent<Text>().color = new Color(0.974668f, 0.5896226f, 1, 1);
            DOTween.To(() => damageinst.GetComponent<damagetextcontroller>().value, (n) => damageinst.GetComponent<damagetextcontroller>().value = n, value, 0.5f);
            damageinst.GetComponent<damagetextcontroller>().heal = true;
            if (value == 0)
            {
                damageinst.GetComponent<Text>().text = "+0";
            }
        }
        if (type == "boostheal")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.8f, 0.4f, 1);
            DOTween.To(() => damageinst.GetComponent<damagetextcontroller>().value, (n) => damageinst.GetComponent<damagetextcontroller>().value = n, value, 0.5f);
            damageinst.GetComponent<damagetextcontroller>().boostheal = true;
            if (value == 0)
            {
                damageinst.GetComponent<Text>().text = "BOOST+0";
            }
        }
        if (type == "カウンター")
        {
            damageinst.GetComponent<Text>().color = new Color(0.6f, 0.8f, 1, 1);
            damageinst.GetComponent<Text>().text = "カウンター";
        }
        if (type == "coolboost")
        {
            damageinst.GetComponent<Text>().color = new Color(0.6f, 0.8f, 1, 1);
            // Uses Unity rich-text color tags, which render only when the Text component has rich
            // text enabled.
            damageinst.GetComponent<Text>().text = "<color=#0094FF>COOL</color><color=black>-</color><color=#FF9A00>BOOST</color>";
        }
        if (type == "ダメージシールド")
        {
            damageinst.GetComponent<Text>().color = new Color(0, 1, 0.7f, 1);
            damageinst.GetComponent<Text>().text = "ダメージシールド";
        }
        if (type == "麻痺")
        {
            damageinst.GetComponent<Text>().color = new Color(0.9f, 1, 0.2f, 1);
            damageinst.GetComponent<Text>().text = "麻痺";
        }
        if (type == "防御無視")
        {
            damageinst.GetComponent<Text>().color = new Color(0.7f, 0.7f, 0, 1);
            damageinst.GetComponent<Text>().text = "防御無視";
        }
        if (type == "カウンター発動")
        {
            damageinst.GetComponent<Text>().color = new Color(0.4f, 0.7f, 1, 1);
            damageinst.GetComponent<Text>().text = "カウンター発動";
        }
        if (type == "guard")
        {
            damageinst.GetComponent<Text>().color = new Color(0, 0.7f, 1, 1);
            damageinst.GetComponent<Text>().text = "GUARD";
        }
        if (type == "boostedguard")
        {
            damageinst.GetComponent<Text>().color = new Color(0, 0.7f, 1, 1);
            damageinst.GetComponent<Text>().text = "<color=#FF9A00>B</color><color=black>-</color>GUARD";
        }

        // Stat-change types show fixed labels. value only chooses the wording: at least 50 picks
        // the stronger rise, and at most -50 picks the stronger drop for the lowering types.
        if (type == "atk上昇")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.3f, 0.4f, 1);
            damageinst.GetComponent<Text>().text = "<color=#FF6058>ATK</color><color=#FFB18D>上昇</color>";
            if (value >= 50)
            {
                damageinst.GetComponent<Text>().text = "<color=#FF6058>ATK</color><color=#FF7E43>大上昇</color>";
            }
        }
        if (type == "atk低下")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.3f, 0.4f, 1);
            damageinst.GetComponent<Text>().text = "<color=#FF6058>ATK</color><color=lightblue>低下</color>";
            if (value <= -50)
            {
                damageinst.GetComponent<Text>().text = "<color=#FF6058>ATK</color><color=#5132FF>大低下</color>";
            }
        }
        if (type == "mpw上昇")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.3f, 0.4f, 1);
            damageinst.GetComponent<Text>().text = "<color=#D65FF3>MPW</color><color=#FFB18D>上昇</color>";
            if (value >= 50)
            {
                damageinst.GetComponent<Text>().text = "<color=#D65FF3>MPW</color><color=#FF7E43>大上昇</color>";
            }
        }
        if (type == "mpw低下")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.3f, 0.4f, 1);
            damageinst.GetComponent<Text>().text = "<color=#D65FF3>MPW</color><color=lightblue>低下</color>";
            if (value <= -50)
            {
                damageinst.GetComponent<Text>().text = "<color=#D65FF3>MPW</color><color=#5132FF>大低下</color>";
            }
        }
        if (type == "def上昇")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.3f, 0.4f, 1);
            damageinst.GetComponent<Text>().text = "<color=#00B3FF>DEF</color><color=#FFB18D>上昇</color>";
            if (value >= 50)
            {
                damageinst.GetComponent<Text>().text = "<color=#00B3FF>DEF</color><color=#FF7E43>大上昇</color>";
            }
        }
        if (type == "def低下")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.3f, 0.4f, 1);
            damageinst.GetComponent<Text>().text = "<color=#00B3FF>DEF</color><color=lightblue>低下</color>";
            if (value <= -50)
            {
                damageinst.GetComponent<Text>().text = "<color=#00B3FF>DEF</color><color=#5132FF>大低下</color>";
            }
        }
        if (type == "bsp上昇")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.3f, 0.4f, 1);
            damageinst.GetComponent<Text>().text = "<color=#FF9900>BSP</color><color=#FFB18D>上昇</color>";
            if (value >= 50)
            {
                damageinst.GetComponent<Text>().text = "<color=#FF9900>BSP</color><color=#FF7E43>大上昇</color>";
            }
        }
        if (type == "bsp低下")
        {
            damageinst.GetComponent<Text>().color = new Color(1, 0.3f, 0.4f, 1);
            damageinst.GetComponent<Text>().text = "<color=#FF9900>BSP</color><color=lightblue>低下</color>";
            if (value <= -50)
            {
                damageinst.GetComponent<Text>().text = "<color=#FF9900>BSP</color><color=#5132FF>大低下</color>";
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
