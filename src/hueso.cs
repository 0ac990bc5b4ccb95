using UnityEngine;

/// <summary>
/// Rises along y at a constant speed set in the inspector, with no limit.
/// </summary>
public class hueso : MonoBehaviour
{

    Vector3 mover;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        mover.x = 0;
        mover.y = 1;
        mover.z = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Frame-rate independent through deltaTime; a negative speed makes it fall.
        gameObject.transform.position = gameObject.transform.position + mover*speed*Time.deltaTime;

    }
}
