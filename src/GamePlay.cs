/*
 * A two-player tug-of-war match. Starter runs a countdown until Play is set, and then Controls
 * reads A and S for player 1 and J and K for player 2 each frame. A first key followed by a second
 * key sends waves and moves the shared Life score one step. Any other order counts as a miss and
 * moves Life the other way. Life places the wheel at x Life/10, and Update calls GameOver once the
 * wheel passes ±2.5. GameOver then spawns a crusher, removes the loser after 5 seconds and loads
 * the Menu scene after 10 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlay : MonoBehaviour{

    /// <summary>
    /// Play turns true when the countdown ends. Fin turns true at game over and from then on keeps
    /// Controls from running, whatever Play is.
    /// </summary>
    bool Play, Fin;
    public GameObject Rueda, Onda, Onda2, bang, bang2, bong1, bong2, fail;
    /// <summary>
    /// This is the wheel position times ten. The y value stays 27, so the wheel sits at y 2.7, and
    /// x is set to Life before each division.
    /// </summary>
    Vector3 RuedaDirection;
    /// <summary>
    /// comboA and comboB record that a player's first key is waiting for its second key. creado
    /// makes Aplasta spawn the crusher only once.
    /// </summary>
    bool comboA, comboB, creado;
    /// <summary>
    /// Net score starting at 0. Player 1's hits and player 2's misses add one, and the reverse
    /// subtract one.
    /// </summary>
    int Life;
    /// <summary>
    /// Seconds since scene start. It only grows while Starter runs, so it is never reset.
    /// </summary>
    float timer;
    public Text wintext, startext, AS, JK, num;
    public GameObject aplastadora, aplastadora2, mainanim, secondanim;
    Animator anim, anim2;
    public GameObject Dino, angel;
    /// <summary>
    /// Set once an angel exists, so Elimina spawns at most one.
    /// </summary>
    bool angelizado;

    // Start is called before the first frame update
    void Start(){

        angelizado = false;

        creado = false;

        anim = mainanim.GetComponent<Animator>();

        anim2 = secondanim.GetComponent<Animator>();

        wintext.text = string.Empty;

        startext.text = string.Empty;

        AS.text = string.Empty;

        JK.text = string.Empty;

        num.text = string.Empty;

        Play = false;

        Fin = false;

        RuedaDirection.x = 0;

        RuedaDirection.y = 27;

        Life = 0;

        comboA = false;

        comboB = false;

        // The dino spawns 13 seconds after the scene starts, whatever the countdown or match state
        // is.
        StartCoroutine(SpawnerDino());

    }

    // Update is called once per frame
    void Update(){
        if(!Play){
            Starter();
        }

        if(Play && !Fin){
            Controls();
        }

        // For example, 25 net points for player 1 give Life 25, so the wheel sits at x 2.5 and
        // player 1 wins. A Life of -25 gives player 2 the win.
        if(Rueda.transform.position.x >= 2.5){
            GameOver(1);
        }

        if(Rueda.transform.position.x <= -2.5){
            GameOver(2);
        }

    }

    /// <summary>
    /// Clearing every animator bool first means a key press leaves its bool true for that one frame
    /// only.
    /// </summary>
    void Controls(){

        anim.SetBool("Bung", false);
        anim.SetBool("Bang", false);
        anim2.SetBool("Beng", false);
        anim2.SetBool("Bong", false);

        if(Input.GetKeyDown(KeyCode.A)){
            
            anim.SetBool("Bang", true);

            Instantiate(bang, new Vector3(-2, 0, -2), Quaternion.identity);

            // The first A arms the combo. A second A before S disarms it, counts as a miss and
            // moves the wheel toward player 2's side.
            if(comboA == false){
                comboA = true;
            }else{
                comboA = false;
                Instantiate(fail, new Vector3(-9, 6.5f, -2), Quaternion.identity);
                Life -= 1;
                RuedaDirection.x = Life;
                Rueda.transform.position = RuedaDirection/10;
                Rueda.transform.Rotate(Vector3.up * 2);
            }
        }
        if(Input.GetKeyDown(KeyCode.S)){

            anim.SetBool("Bung", true);

            Instantiate(bong1, new Vector3(0, 0, -2), Quaternion.identity);

            // S only scores if A was pressed just before it. A hit spawns both waves on player 1's
            // side and disarms the combo, and S alone counts as a miss.
            if(comboA == true){
                Instantiate(Onda, new Vector3(-9, 1.2f, 0), Quaternion.Euler(new Vector3(0,0,-70)));
                Instantiate(Onda2, new Vector3(-9, 1.2f, 0), Quaternion.identity);
                Life += 1;
                RuedaDirection.x = Life;
                Rueda.transform.position = RuedaDirection/10;
                Rueda.transform.Rotate(Vector3.down * 2);
                comboA = false;
            }else{
                Instantiate(fail, new Vector3(-9, 6.5f, -2), Quaternion.identity);
                Life -= 1;
                RuedaDirection.x = Life;
                Rueda.transform.position = RuedaDirection/10;
                Rueda.transform.Rotate(Vector3.up * 2);
            }
        }
        if(Input.GetKeyDown(KeyCode.J)){

            anim2.SetBool("Bong", true);

            Instantiate(bang2, new Vector3(0, 0, -2), Quaternion.identity);

            // Same pattern as A, but for player 2 with Life moving the opposite way.
            if(comboB == false){
                comboB = true;
            }else{
                comboB = false;
                Instantiate(fail, new Vector3(9, 6.5f, -2), Quaternion.identity);
                Life += 1;
                RuedaDirection.x = Life;
                Rueda.transform.position = RuedaDirection/10;
                Rueda.transform.Rotate(Vector3.down * 2);
            }
        }
        if(Input.GetKeyDown(KeyCode.K)){

            anim2.SetBool("Beng", true);

            Instantiate(bong2, new Vector3(0, 0, -2), Quaternion.identity);

            // K completes player 2's combo and lowers Life. K without a J before it counts as a
            // miss and raises Life.
            if(comboB == true){
                Instantiate(Onda, new Vector3(9, 1.2f, 0), Quaternion.Euler(new Vector3(0,0,70)));
                Instantiate(Onda2, new Vector3(9, 1.2f, 0), Quaternion.identity);
                Life -= 1;
                RuedaDirection.x = Life;
                Rueda.transform.position = RuedaDirection/10;
                Rueda.transform.Rotate(Vector3.up * 2);
                comboB = false;
            }else{
                Instantiate(fail, new Vector3(9, 6.5f, -2), Quaternion.identity);
                Life += 1;
                RuedaDirection.x = Life;
                Rueda.transform.position = RuedaDirection/10;
                Rueda.transform.Rotate(Vector3.down * 2);
            }
        }

    }

    void Starter(){

        timer += 1 * Time.deltaTime;
        startext.text = "PLAYERS, BE READY!";
        AS.text = "A S";
        JK.text = "J K";

        // The nested checks show 3 at 4 s, 2 at 5 s, 1 at 6 s and GO! at 7 s. At 8 s the texts are
        // cleared and play starts.
        if(timer >= 4){
            num.text = "3";
            if(timer >= 5){
                num.text = "2";
                if(timer >= 6){
                    num.text = "1";
                    if(timer >= 7){
                        num.text = "GO!";
                        if(timer >= 8){
                            AS.text = string.Empty;
                            JK.text = string.Empty;
                            startext.text = string.Empty;
                            num.text = string.Empty;
                            Play = true;
                        }
                    }
                }
            }
        }

    }

    void GameOver(int player){

        anim.SetBool("Bung", false);
        anim.SetBool("Bang", false);
        anim2.SetBool("Beng", false);
        anim2.SetBool("Bong", false);

        // Player 2 winning sets the main animator's losing bool and the second animator's winning
        // bool, and player 1 winning does the reverse.
        if(player == 2){
            anim.SetBool("Ending", true);
            anim2.SetBool("ganador", true);
        }else{
            anim2.SetBool("Ender", true);
            anim.SetBool("victory", true);
        }

        Rueda.SetActive(false);
    
        Aplasta(player);

        Play = false;
        Fin = true;
    
        wintext.text = "PLAYER " + player + " WINS!";

        StartCoroutine(Final());

    }

    void Aplasta(int player){

        // The crusher prefab is picked by the winner and spawned at one fixed position.
        if(creado == false){

            if(player == 1){

                Instantiate(aplastadora, new Vector3(2.7f, 3.4f, 1.5f), Quaternion.identity);

            }else{

                Instantiate(aplastadora2, new Vector3(2.7f, 3.4f, 1.5f), Quaternion.identity);

            }

            creado = true;

        }

        // Elimina starts on every call, outside the creado check, so angelizado is what keeps the
        // angel unique.
        StartCoroutine(Elimina(player));

    }

    IEnumerator Elimina(int player){
        
        // After 5 seconds the loser's character is hidden. If player 1 won, that is secondanim,
        // and an angel spawns on the loser's side.
        yield return new WaitForSeconds(5);

        if(player == 1){
            
            secondanim.SetActive(false);
            if(angelizado == false){
                Instantiate(angel, new Vector3(8.9f, 3.7f, -2), Quaternion.identity);
                angelizado = true;
            }

        }else{

            mainanim.SetActive(false);
            if(angelizado == false){
                Instantiate(angel, new Vector3(-8.9f, 3.7f, -2), Quaternion.identity);
                angelizado = true;
            }

        }

    }

    IEnumerator Final() {
        // The scene returns to Menu 10 seconds after game over.
        yield return new WaitForSeconds(10);
        SceneManager.LoadScene("Menu");
    }

    IEnumerator SpawnerDino(){
        yield return new WaitForSeconds(13);
        Instantiate(Dino, new Vector3(18, 11, 0), Quaternion.identity);
    }

}
