using UnityEngine;

/// <summary>
/// Moves at a fixed velocity toward where the wheel was at spawn; the offset is not refreshed, so
/// it never tracks later wheel moves.
/// </summary>
public class FollowOnda : MonoBehaviour{

    public GameObject rueda;
    Vector3 Following;
    public float speed;

    // Start is called before the first frame update
    void Start(){

        Following.x = rueda.transform.position.x - transform.position.x;
        Following.y = rueda.transform.position.y - transform.position.y;
        Following.z = 0;

    }

    // Update is called once per frame
    void Update(){

        // Speed scales with the spawn distance, so farther spawns travel faster and all arrive in
        // about 1/speed seconds.
        gameObject.transform.position = gameObject.transform.position + Following * speed * Time.deltaTime;

    }

    private void OnTriggerEnter(Collider other){

        // Any trigger contact removes the wave, including ones other than the wheel.
        Destroy(gameObject);

    }


}
