using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour{

    //Script para los botones del menu

	public void ChangeToScene(string sceneToChange){

		// The name must match a scene included in the build settings.
		SceneManager.LoadScene (sceneToChange);
	}

    public void Exit(){

        // Has no effect when run inside the editor.
        Application.Quit();

    }

}
