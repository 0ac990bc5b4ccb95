/*
 * Gives the particle system a random start color once, then destroys its object two seconds later.
 */
using UnityEngine;

public class StayOnda : MonoBehaviour{

    private void Start(){

        var main = GetComponent<ParticleSystem>().main;

        main.startColor = new Color(Random.value, Random.value, Random.value, 255);

    }

    // Update is called once per frame
    void Update(){
        
        Destroy(gameObject, 2);

    }

}
