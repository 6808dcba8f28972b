using UnityEngine;

public class Hole : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The cue ball is respawned rather than destroyed; any other object is destroyed, which scores
    /// it through OnDestroy.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        GameObject other = collision.collider.gameObject;
        Cue cue= other.GetComponent<Cue>();

        if(cue)
             cue.Removed();
        else
            Destroy(other);
    }
}
