/*
 * Moves a bullet in a straight line at 21 units per second in a given direction and destroys it
 * once no camera renders it.
 */
using UnityEngine;

public class bulletcontroller : MonoBehaviour
{
 
    public int Id {get; private set;} 
    public int OwnerId {get; private set;}
    Vector3 velocity;

    /// <summary>
    /// A bullet is identified by its id and its owner together, because ids count up separately for
    /// each shooter.
    /// </summary>
    public bool Equals(int id, int ownerid)
    {
        return id == Id && ownerid == OwnerId;
    }
    public void init(int id, int ownerid, Vector3 origin, float angle)
    {
        this.Id = id;
        this.OwnerId = ownerid;
        // The angle arrives in radians; for example, PI/2 becomes 90 degrees.
        float angleindegree = angle * 180.0f / Mathf.PI;
        // Subtracting 90 turns the sprite's local up axis to point along the travel direction.
        transform.eulerAngles = new Vector3(0.0f, 0.0f, angleindegree - 90.0f);
        transform.position = origin;
        velocity = 21.0f * new Vector3(Mathf.Cos(angle), Mathf.Sin(angle));
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // z is forced to 0 so the bullet stays on the 2D plane.
        transform.position = new Vector3(transform.position.x + velocity.x * Time.deltaTime, transform.position.y + velocity.y * Time.deltaTime, 0.0f);
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
