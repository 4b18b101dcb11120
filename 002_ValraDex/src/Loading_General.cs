/*
 * Loads the scene for the static loadingLevel in the background and holds it until loading has
 * finished and about two seconds have passed since Start. Start calls Loading, which resolves the
 * level choice, records it as the previous level and starts the LoadScene coroutine. When progress
 * reaches 0.9, OnChangeSceneStart stops the activity indicator and fades out all audio. It then
 * lets Unity activate the new scene, either at once or after the rest of the two-second wait.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
public class Loading_General : MonoBehaviour {
	public static GAMES_LEVEL loadingLevel;
	static GAMES_LEVEL prevLoadingLevel = GAMES_LEVEL.none;
	AsyncOperation operation;
	bool isSceneLoad = false;
	bool isSceneChange = false;
	float timeBegin;

	/// <summary>
	/// Turns a level into a scene name. Any value not listed, such as none or COUNT, falls back to
	/// "Menu".
	/// </summary>
	string GamesLevelToString(GAMES_LEVEL level) {
		switch (level) {
		case GAMES_LEVEL.Beach:
			return "Beach";
		case GAMES_LEVEL.Clean:
			return "Clean";
		case GAMES_LEVEL.ExtraItem:
			return "ExtraItem";
		case GAMES_LEVEL.FindItem:
			return "FindItem";
		case GAMES_LEVEL.HillsKing:
			return "HillsKing";
		case GAMES_LEVEL.Image:
			return "Image";
		case GAMES_LEVEL.Memory:
			return "Memory";
		case GAMES_LEVEL.Pices:
			return "Pices";
		case GAMES_LEVEL.Suits:
			return "Suits";
		case GAMES_LEVEL.Trash:
			return "Trash";
		case GAMES_LEVEL.Menu:
			return "Menu";
		}
		return "Menu";
	}

	void ChangeScene() {
		OnChangeSceneStart();
	}

	void OnChangeSceneStart() {
		Handheld.StopActivityIndicator();
		isSceneChange = true;
		AudioController.Instance.FadeOutAll();
		// The rest of the two-second minimum. If loading finished 0.5 s after timeBegin,
		// activation is delayed by 1.5 s.
		float delay = 2f - (Time.fixedTime - timeBegin);
		if (delay < 0) {
			ActivateScene();
		} else {
			Invoke("ActivateScene", delay);
		}
	}
	void ActivateScene() {
		operation.allowSceneActivation = true;
	}

	IEnumerator LoadScene() {
		operation = SceneManager.LoadSceneAsync(GamesLevelToString(loadingLevel));
		// While activation is held back, progress stops at 0.9, so the loop below waits for 0.9
		// and not 1.
		operation.allowSceneActivation = false;
		while (operation.progress < 0.9f) {
			yield return null;
		}
		isSceneLoad = true;
		ChangeScene();
		yield return operation;
	}

	void Loading() {
		Handheld.StartActivityIndicator();
		// COUNT means the next level is chosen here. After a game it goes to Menu. On first entry
		// (none) or after Menu it goes to FindItem.
		if (loadingLevel == GAMES_LEVEL.COUNT) {
			if (prevLoadingLevel != GAMES_LEVEL.none &&
				prevLoadingLevel != GAMES_LEVEL.Menu) {
				loadingLevel = GAMES_LEVEL.Menu;
			} else {
				loadingLevel = GAMES_LEVEL.FindItem;
			}
		}
		prevLoadingLevel = loadingLevel;
		StartCoroutine(LoadScene());
	}

	void Start() {
		Loading();
		timeBegin = Time.fixedTime;
	}
}
