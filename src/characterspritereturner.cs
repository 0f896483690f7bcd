/*
 * Looks up a character's sprite and its main or sub display position from inspector-filled arrays
 * indexed by character number; the index must be within each array's length.
 */
using UnityEngine;

public class characterspritereturner : MonoBehaviour
{
    public Sprite[] sprites = new Sprite[12];
    public Vector3[] mainpos = new Vector3[12];
    public Vector3[] subpos = new Vector3[12];

    public Sprite returnsprite(int charanumber)
    {
        return sprites[charanumber];
    }

    public Vector3 returnspritepos(int charanumber, bool isMain)
    {
        // This zero vector is always replaced by one of the two branches.
        Vector3 returnpos = new Vector3(0,0,0);
        if (isMain)
        {
            returnpos = mainpos[charanumber];
        }
        else
        {
            returnpos = subpos[charanumber];
        }
        return returnpos;

    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
