/*
 * Flies a ball along a random arc toward a point near y -4 on the target's side. When it passes
 * that point, it spawns a particle and reports damage and up to three random status effects to the
 * gamemanager on Main Camera, then destroys itself. targetset must be called first; until then
 * actcount stays -3 and Update does nothing.
 */
using UnityEngine;
using Photon.Pun;

public class raikoballcontroller : MonoBehaviourPunCallbacks
{
    public int atk,attackrate=30;
    public int starttime;
    public int target;
    /// <summary>
    /// -3 until targetset is called, 0 while flying, 1 at impact.
    /// </summary>
    private int actcount=-3;
    private float speedx,speedy,speedchangey,speeddownratey;
    private float targetposx;
    private Vector3 pos,targetpos;
    public GameObject particle;
    /// <summary>
    /// Speeds are chosen so the ball reaches y -4 just as x reaches targetposx. With flight time T
    /// = dx/speed, the extra vertical speed c is cancelled by a constant acceleration of -2c/T.
    /// Example: x 0, y 0, target 2, speed 20 and targetposx 5 give T 0.25 and a base speedy of -16;
    /// c = 10 gives speedy -6 and acceleration -80, and -6*0.25 - 40*0.0625 = -4.
    /// </summary>
    public void targetset(int target,int atk,int starttime){
      actcount=0;
        this.atk=atk;
        this.starttime=starttime;
       this.target=target;
      pos = transform.position;

      if(target==1){
          var speed=UnityEngine.Random.Range(15f, 40f);targetposx=UnityEngine.Random.Range(-6f,-4f);
          speedx=-speed;
          speedy=-(transform.position.y+4)/(transform.position.x-targetposx)*speed;
          speedchangey= UnityEngine.Random.Range(-10f, 25f);
          speedy=speedy+speedchangey;
          speeddownratey=-speedchangey/(transform.position.x-targetposx)*speed*2;
      }else{
          speedx=UnityEngine.Random.Range(15f, 40f);targetposx=UnityEngine.Random.Range(4f,6f);
          speedy=-(transform.position.y+4)/(-transform.position.x+targetposx)*speedx;
          speedchangey= UnityEngine.Random.Range(-10f, 25f);
          speedy=speedy+speedchangey;
          speeddownratey=-speedchangey/(-transform.position.x+targetposx)*speedx*2;
      }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       long clientTimestampInMs = PhotonNetwork.ServerTimestamp;
      if(actcount==0){
          pos.x+=speedx*Time.deltaTime;
          // Vertical speed is updated before position, so with large frame times the landing
          // height only approximates -4.
          speedy+=speeddownratey*Time.deltaTime;
        pos.y+=speedy*Time.deltaTime;
      transform.position=pos;
      // Spins at 720 degrees per second, with the direction set by the target side.
      if(target==1){
          transform.Rotate(new Vector3(0, 0, 720 * Time.deltaTime));
      }else{
          transform.Rotate(new Vector3(0, 0, -720 * Time.deltaTime));
      }
      }

      // Impact is when x passes targetposx in the direction of travel.
      if(actcount==0&&((transform.position.x>targetposx&&target==2)||(transform.position.x<targetposx&&target==1))){
       actcount=actcount+1;
        var particleobj=Instantiate(particle);
        particleobj.transform.position=transform.position;
        if(target==2){
          var angled=UnityEngine.Random.Range(30f, 60f);
        particleobj.transform.eulerAngles=new Vector3(angled, -45, 0);
        }else{
          var angled=UnityEngine.Random.Range(120f, 150f);
        particleobj.transform.eulerAngles=new Vector3(angled, -45, 0);
        }
        // The hit is sent from every client except the one whose yournumber equals target, unless
        // playing offline.
        if(target!=GameObject.Find("Main Camera").GetComponent<gamemanager>().yournumber||menucontroller.getoffline()){
                GameObject.Find("Main Camera").GetComponent<gamemanager>().attackcall(attackrate,target,2,atk,0,"magic",false);
        }
      // Three independent 1-in-10 rolls (the integer Range excludes 11), one for each status kind
      // 1, 2 and 3; the effect is placed at x -5 for target 1 and at x 5 for target 2.
      if(UnityEngine.Random.Range(1, 11)==1)
        {
          if(target!=GameObject.Find("Main Camera").GetComponent<gamemanager>().yournumber||menucontroller.getoffline()){
            // Amount is -15*(boost+2)/2 using integer division on the attacker's boost: boost
            // 0 gives -15, boost 1 gives -22.
            GameObject.Find("Main Camera").GetComponent<gamemanager>().statuscall(new Vector3(-15 + target * 10, 0, 0), target, -15*(GameObject.Find("Main Camera").GetComponent<gamemanager>().boostget(3 - target)+2)/2, 1, 25000, "雷鼓六電大玉弾", 0);
      }
    }

      if(UnityEngine.Random.Range(1, 11)==1)
        {
          if(target!=GameObject.Find("Main Camera").GetComponent<gamemanager>().yournumber||menucontroller.getoffline()){
             GameObject.Find("Main Camera").GetComponent<gamemanager>().statuscall(new Vector3(-15 + target * 10, 0, 0), target, -15*(GameObject.Find("Main Camera").GetComponent<gamemanager>().boostget(3 - target)+2)/2, 2, 25000, "雷鼓六電大玉弾", 0);
       }
      }

      if(UnityEngine.Random.Range(1, 11)==1)
        {
          if(target!=GameObject.Find("Main Camera").GetComponent<gamemanager>().yournumber||menucontroller.getoffline()){
            GameObject.Find("Main Camera").GetComponent<gamemanager>().statuscall(new Vector3(-15 + target * 10, 0, 0), target, -15*(GameObject.Find("Main Camera").GetComponent<gamemanager>().boostget(3 - target)+2)/2, 3, 25000, "雷鼓六電大玉弾", 0);
           }
        }

    // Reached only after impact, so the ball keeps flying until then.
    Destroy(this.gameObject);
    }
    }
}
