using UnityEngine;
using UnityEngine.UI;

public class bgmcontrollerscript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Uses the saved BGMVOLUME setting, or 0.5 when none has been saved.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("BGMVOLUME", 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
