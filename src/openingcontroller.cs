/*
 * Plays the opening sequence on a clock. time starts at -4: a logo fades in and out, the music
 * starts at 0, and Update then fires a fixed chain of steps. Each step is guarded by actcount, so
 * it runs once and only after the step before it. Most steps call changemove, which shifts this
 * object 30 units right to the next panel, optionally behind a sliding black wipe. Once the title
 * words settle, Space opens name entry when no NAME is saved. Otherwise Space, like a successful
 * setname call, plays the exit animation and loads menuscene one second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class openingcontroller : MonoBehaviour
{
    /// <summary>
    /// Cleared by the first accepted Space press or setname call, so the exit animation and scene
    /// load start only once.
    /// </summary>
    private bool cangonext=true;
    /// <summary>
    /// Static, so it keeps its value across scene loads in one run; it starts true, and the shown
    /// code only clears it, through removefromop.
    /// </summary>
    public static bool fromop=true;
    /// <summary>
    /// Seconds measured from the music start: the first four seconds belong to the logo, and the
    /// step thresholds in Update are measured from zero.
    /// </summary>
    private float time = -4f;
    private bool nameentrynow=false;
    public AudioSource secontroller;
    public AudioSource bgmcontroller;
    public AudioClip decidese,decidese2;
    /// <summary>
    /// Index of the next step in Update; each step checks for its own value and then increments it,
    /// so a long frame can run several steps in a row.
    /// </summary>
    private int actcount = 0;
    /// <summary>
    /// Length of one wipe slide, about 0.132 s; cuts are triggered this much before their beat so
    /// that the panel change lands on the beat.
    /// </summary>
    private float passtime = 4.5f/34;
    public GameObject welcomeback;
    public GameObject ymacpresents;
    public GameObject scenechangeblack;
    public GameObject boost;
    public GameObject masters;
    public GameObject online;
    public GameObject boostpos;
    public GameObject masterspos;
    public GameObject onlinepos;
    public GameObject white;
    public GameObject flashwhite;
    public GameObject nameentryback;
    public GameObject nameentry;
    public GameObject welcome;
    /// <summary>
    /// Tweened from -50 to 50 on exit and copied into the welcome text's character spacing every
    /// frame.
    /// </summary>
    private float welcomespacing = -50;
    public GameObject[] bmwaku = new GameObject[8];
    public GameObject[] characters = new GameObject[4];

    public static bool getfromop()
    {
        return fromop;
    }

     public static void removefromop()
    {
        fromop = false;
    }

    // Start is called before the first frame update
    void Start()
    {
         ymacpresents.GetComponent<Image>().DOFade(1, 1.5f).SetEase(Ease.Linear);
    }

    // Update is called once per frame
    void Update()
    {
        time+=Time.deltaTime;
        // The logo fade-out begins 2.5 s after Start, leaving 1 s at full visibility after the 1.5
        // s fade-in.
        if(time>0-1.5f&&actcount==0){
        actcount+=1;
         ymacpresents.GetComponent<Image>().DOFade(0, 1f).SetEase(Ease.Linear);
        }
        if(time>0-passtime&&actcount==1){
        actcount+=1;
        changemove(true);
        }
        if(time>0&&actcount==2){
        actcount+=1;
        bgmcontroller.Play();
        }
        // Cuts fall every 24/34 s (about 0.706 s); firing passtime early, this first one triggers
        // at about 0.574 s.
        if(time>(24f/34)-passtime&&actcount==3){
        actcount+=1;
        changemove(true);
        }
        if(time>(48f/34)-passtime&&actcount==4){
        actcount+=1;
        changemove(true);
        }
        if(time>(72f/34)-passtime&&actcount==5){
        actcount+=1;
        changemove(true);
        }
        if(time>(96f/34)-passtime&&actcount==6){
        actcount+=1;
        changemove(true);
        }
        if(time>(120f/34)-passtime&&actcount==7){
        actcount+=1;
        changemove(true);
        }
        if(time>(144f/34)-passtime&&actcount==8){
        actcount+=1;
        changemove(true);
        }
        if(time>(168f/34)-passtime&&actcount==9){
        actcount+=1;
        changemove(true);
        }
        if(time>(192f/34)-passtime&&actcount==10){
        actcount+=1;
        changemove(true);
        }
        // From here cuts come every 12/34 s and alternate between a plain cut and a wipe.
        if(time>(204f/34)-passtime&&actcount==11){
        actcount+=1;
        changemove(false);
        }
        if(time>(216f/34)-passtime&&actcount==12){
        actcount+=1;
        changemove(true);
        }
        if(time>(228f/34)-passtime&&actcount==13){
        actcount+=1;
        changemove(false);
        }
        if(time>(240f/34)-passtime&&actcount==14){
        actcount+=1;
        changemove(true);
        }
        if(time>(252f/34)-passtime&&actcount==15){
        actcount+=1;
        changemove(false);
        }
        if(time>(264f/34)-passtime&&actcount==16){
        actcount+=1;
        changemove(true);
        }
        if(time>(276f/34)-passtime&&actcount==17){
        actcount+=1;
        changemove(false);
        }
        if(time>(288f/34)-passtime&&actcount==18){
        actcount+=1;
        changemove(true);
        }

        // The characters drop 7 units and flip or resize horizontally over 0.2 s, one every 12/34
        // s.
        if(time>(288f/34)&&actcount==19){
        var heightd = characters[0].transform.localPosition.y - 7;
        actcount+=1;
        characters[0].transform.DOLocalMoveY(heightd,0.2f);
        characters[0].transform.DOScaleX(-0.034f,0.2f);
        }
        if(time>(300f/34)&&actcount==20){
        var heightd = characters[1].transform.localPosition.y - 7;
        actcount+=1;
        characters[1].transform.DOLocalMoveY(heightd,0.2f);
        characters[1].transform.DOScaleX( 0.1f,0.2f);
        }
        if(time>(312f/34)&&actcount==21){
        var heightd = characters[2].transform.localPosition.y - 7;
        actcount+=1;
        characters[2].transform.DOLocalMoveY(heightd,0.2f);
        characters[2].transform.DOScaleX( -0.022f,0.2f);
        }
        if(time>(324f/34)&&actcount==22){
        var heightd = characters[3].transform.localPosition.y - 7;
        actcount+=1;
        characters[3].transform.DOLocalMoveY(heightd,0.2f);
        characters[3].transform.DOScaleX( 0.032f,0.2f);
        }

        // Each title word appears instantly over a background color, and on the next step the word
        // takes that color as the background changes; the sequence ends on black.
        if(time>(336f/34)&&actcount==23){
        actcount+=1;
        boost.GetComponent<TextMeshProUGUI>().DOFade(1,0f);
        white.GetComponent<SpriteRenderer>().color=new Color(1,0.6352544f,0f,1);
        }
        if(time>(348f/34)&&actcount==24){
        actcount+=1;
        boost.GetComponent<TextMeshProUGUI>().color=new Color(1,0.6352544f,0f,1);
        masters.GetComponent<TextMeshProUGUI>().DOFade(1,0f);
        white.GetComponent<SpriteRenderer>().color=new Color(0,0.8f,1,1);
        }
        if(time>(360f/34)&&actcount==25){
        actcount+=1;
        masters.GetComponent<TextMeshProUGUI>().color=new Color(0,0.8f,1,1);
        online.GetComponent<TextMeshProUGUI>().DOFade(1,0f);
        white.GetComponent<SpriteRenderer>().color=new Color(0,0,0,1);
        }
        if(time>(372f/34)&&actcount==26){
        actcount+=1;
        // All three words arc to their marker positions in one jump of height 4 while shrinking,
        // finishing in 12/34 s, just as the final cut begins.
        boost.transform.DOJump(boostpos.transform.position,4f,1,(12f/34));
        masters.transform.DOJump(masterspos.transform.position,4f,1,(12f/34));
        online.transform.DOJump(onlinepos.transform.position,4f,1,(12f/34));
        boost.transform.DOScale(new Vector3(0.2f, 0.2f, 1f),(12f/34)).SetEase(Ease.InSine);
        masters.transform.DOScale(new Vector3(0.2f, 0.2f, 1f),(12f/34)).SetEase(Ease.InSine);
        online.transform.DOScale(new Vector3(0.5f, 0.5f, 1f),(12f/34)).SetEase(Ease.InSine);
        }
        if(time>(384f/34)-passtime&&actcount==27){
        actcount+=1;
        changemove(false);
        }
        if(time>(384f/34)&&actcount==28){
        flashwhite.GetComponent<SpriteRenderer>().DOFade(0,1f).SetEase(Ease.Linear);
        }

        // Name entry opens only after the intro ends and only when no name is stored; nameentrynow
        // keeps a second press from reopening it.
        if(time>(384f/34)&&Input.GetKeyDown(KeyCode.Space)&&PlayerPrefs.GetString("NAME","")==""&&nameentrynow==false){
          nameentrynow = true;
          secontroller.PlayOneShot(decidese2);
          nameentryback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(400,20),0.2f);
        }

        // There is no time check here, so with a stored name Space skips the rest of the intro.
        if(Input.GetKeyDown(KeyCode.Space)&&PlayerPrefs.GetString("NAME","")!=""&&cangonext){
            secontroller.PlayOneShot(decidese);

            cangonext=false;
            // Frames 0 to 3 spread upward to y 49, 62, 75 and 88, and frames 4 to 7 spread
            // downward to -49 through -88.
            for(int i=0;i<8;i++){
                if(i<=3){
                bmwaku[i].transform.DOLocalMove(new Vector3(0,49+i*13,0),0.8f).SetEase(Ease.OutExpo);
                }else{
                bmwaku[i].transform.DOLocalMove(new Vector3(0,-49-(i-4)*13,0),0.8f).SetEase(Ease.OutExpo);
                }
            }

            welcomeback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(400,85),0.5f);
            DOTween.To(()=>welcomespacing, n=>welcomespacing=n,50,0.5f);

            // The load waits one second so the 0.8 s frame tween and the 0.5 s welcome tweens can
            // finish.
            DOVirtual.DelayedCall(1, () => {
            SceneManager.LoadScene("menuscene");});
   }

        welcome.GetComponent<TextMeshProUGUI>().characterSpacing=welcomespacing;
    }

    /// <summary>
    /// Both modes move this object right by 30 after passtime, setting y to 0 and z to -10. With
    /// ischangecall, the black panel first slides to x 0 over passtime, then slides on to 30. It is
    /// reset to x -30 at 2.2 passtime (about 0.29 s), ready for the next wipe.
    /// </summary>
    private void changemove(bool ischangecall=true){
        if(ischangecall){
        scenechangeblack.transform.DOLocalMoveX(0,passtime).SetEase(Ease.InSine);
        DOVirtual.DelayedCall(passtime, () => {scenechangeblack.transform.DOLocalMoveX(30,passtime);});
        DOVirtual.DelayedCall(passtime*2.2f, () => {scenechangeblack.transform.localPosition=new Vector3(-30,0,10);});
        }
        DOVirtual.DelayedCall(passtime, () => {transform.position=new Vector3(transform.position.x+30,0,-10);});
    }

    public void setname()
    {
        // Accepts a name of 1 to 10 characters and stores it under NAME, then runs the same exit
        // sequence as the Space branch in Update; it does nothing once cangonext is cleared.
        if(nameentry.GetComponent<InputField>().text.Length<=10 && nameentry.GetComponent<InputField>().text!="" && cangonext){
            secontroller.PlayOneShot(decidese);

            PlayerPrefs.SetString("NAME",nameentry.GetComponent<InputField>().text);
            cangonext=false;
            for(int i=0;i<8;i++){
                if(i<=3){
                bmwaku[i].transform.DOLocalMove(new Vector3(0,49+i*13,0),0.8f).SetEase(Ease.OutExpo);
                }else{
                bmwaku[i].transform.DOLocalMove(new Vector3(0,-49-(i-4)*13,0),0.8f).SetEase(Ease.OutExpo);
                }
            }

            welcomeback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(400,85),0.5f);
            DOTween.To(()=>welcomespacing, n=>welcomespacing=n,50,0.5f);

            DOVirtual.DelayedCall(1, () => {
            SceneManager.LoadScene("menuscene");});
        }
    }
}
