using UnityEngine;

/// <summary>
/// Moves left along x at a constant speed set in the inspector, forever.
/// </summary>
public class dinocontrol : MonoBehaviour
{

    Vector3 mover;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        mover.x = 1;
        mover.y = 0;
        mover.z = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Subtracting the unit x vector moves it left; a negative speed sends it right.
        gameObject.transform.position = gameObject.transform.position - mover*speed*Time.deltaTime;

    }
}
