using UnityEngine;

public class secontrollerscript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Read once at start, with a default of 0.5 if unset. A later change to the setting does
        // not reach this source.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SEVOLUME", 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
