/*
 * Chooses a scene and starts the fade manager's fade-in coroutine to it, saving the current scene
 * name so a later call from the Garage returns there.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {

	public string sceneToLoad;

	public void LoadNewScene() {

		// From the Garage, the saved previous scene replaces the inspector value.
		if (PlayerPrefs.HasKey ("LastLoadedScene") && Application.loadedLevelName == "Garage") {
			sceneToLoad = PlayerPrefs.GetString ("LastLoadedScene");
		}
			
		// This save must come after the read above, or the Garage case would get "Garage" back.
		PlayerPrefs.SetString ("LastLoadedScene", Application.loadedLevelName);

		// Determine what scene needs to be loaded and load it
		if (!string.IsNullOrEmpty (sceneToLoad)) {

			StartCoroutine (FadeManager.instance.FadeIn (sceneToLoad, 0f));

		} else if (PlayerPrefs.HasKey ("LevelToLoad") && string.IsNullOrEmpty (sceneToLoad)) {

			sceneToLoad = PlayerPrefs.GetString ("LevelToLoad");
			StartCoroutine (FadeManager.instance.FadeIn (sceneToLoad, 0f));
			
		} else { // No level to load
			
			// Fallback when neither the field nor "LevelToLoad" gives a name.
			sceneToLoad = "NewYork";
			StartCoroutine (FadeManager.instance.FadeIn (sceneToLoad, 0f));
		}
	}
}
