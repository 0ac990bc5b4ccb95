using UnityEngine.UI;
using UnityEngine;

public class Letras : MonoBehaviour{

    //Script para destruir los textos de victoria
    public float DeadTime;

    // Update is called once per frame
    void Update(){

        // Calling this every frame keeps rescheduling destruction; the object goes DeadTime
        // seconds after the first call.
        Destroy(gameObject, DeadTime);

    }
	
}
