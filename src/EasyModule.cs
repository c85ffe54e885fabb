/*
 * Shows the portrait or landscape games panel to match the screen and rechecks it every frame.
 * Once a UTimer timeout has enabled the buttons, clicking any listed button loads the Island
 * scene.
 */
using System.Collections.Generic;
using UnityEngine;
using SlotCore;
using UnityEngine.SceneManagement;

public class EasyModule : MonoBehaviour {

	public GameObject gamesL;
	public GameObject gamesP;

	public List<SlotButton> buttons;

	bool locked;

	bool stateScreen;

	void Awake()
	{
		stateScreen = (Screen.width < Screen.height);
		SetGamesState(stateScreen);
		buttons.ForEach(item => {
			item.activate = false;
		});
		buttons.ForEach(item=>{
			item.OnClick += Click;
		});

		// The timeout only fires while UTimer is being ticked, which Core does each frame.
		UTimer.SetTimeout(EnableButtons, 2);
	}

	void OnDestroy()
	{
		// Unsubscribing stops buttons that outlive this object from calling Click on it.
		buttons.ForEach(item=>{
			item.OnClick -= Click;
		});
	}

	void Click()
	{
		SceneManager.LoadScene (Scenes.Island.ToString ());
	}

	void EnableButtons()
	{
		buttons.ForEach(item => {
			item.activate = true;
		});
	}

	void SetGamesState(bool state)
	{
		gamesL.SetActive(!state);
		gamesP.SetActive(state);
	}

	void Update()
	{
		if ((Screen.width < Screen.height) != stateScreen) {
			stateScreen = (Screen.width < Screen.height);
			SetGamesState(stateScreen);
		}
	}
}
