/*
 * Runs the main menu scene. Start finds the object tagged Controller, forces landscape, sets the
 * options toggle sprites from the stored settings, fills in the localized texts, sizes the
 * Facebook panel and starts the Facebook SDK. Canvas children are reached by index (2 options, 3
 * Facebook holder, 4 credits, 5 menu exit button, 6 credits back button), so reordering the canvas
 * hierarchy breaks every lookup. The button handlers switch which panels are active, and the music
 * and sound toggles flip a stored value, swap the sprite and save. Facebook runs through FB.Init,
 * SetInit and DealWithFBMenues, and each callback's failure branch ends in ExitFacebook.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class HomeController : MonoBehaviour {

	public GameObject canvas;
	public GameObject background;
	public GameObject menue;
	public GameObject musicPrefab;
	private string fileNameControl;
	private GameObject optionsMenue;
	private GameObject fBHolder;
	private GameObject userName;
	private GameObject profilePicture;
	private GameObject creditsContainer;
	private Config config;
	private Controller controller;
	

	private GameObject menue_exit_button;
	private GameObject credits_back_button;
	
	// Use this for initialization
	void Start () {
		// If no object carries the Controller tag, this returns null and GetComponent throws, so
		// nothing below runs; every later method relies on controller being set here.
		controller = GameObject.FindGameObjectWithTag("Controller").GetComponent<Controller>();
		
		Screen.orientation = ScreenOrientation.Landscape;
		
		// Layout must come before CreateFacebook, because CreateFacebook deactivates fBHolder,
		// which is only assigned inside CreateFacebookLayout.
		ConfigUIElements();
		ConfigLanguage();
		CreateFacebookLayout();
		CreateFacebook();
		
		
		//set all configured UI-Elements
		optionsMenue = canvas.transform.GetChild(2).gameObject;
		creditsContainer = canvas.transform.GetChild(4).gameObject;
		
		//needed to differentiate between starting on the main menue and from within the game
		menue_exit_button = canvas.transform.GetChild(5).gameObject;
		credits_back_button = canvas.transform.GetChild(6).gameObject;


		// On a first start the Tutorial scene is loaded straight away, replacing this menu.
		if (controller.IsFirstStart())
		{
			HelpButton();

		}
		
		
	}

	void ConfigUIElements()
	{
		// The array is indexed by the Config ids. Music changes the controller state as well as
		// the sprite, while sound only changes the sprite. Any stored value other than ON_VALUE
		// counts as off.
		string[] info = controller.GetControllingInformation();
		
		if (info[Config.CONTROLL_MUSIC_ID].Equals(Config.ON_VALUE))
		{
			controller.SetMusicState(true);
			
			// Child 3 of the options panel is the music toggle; the highlighted sprite marks on
			// and the disabled sprite marks off.
			GameObject tempObj = canvas.transform.GetChild(2).GetChild(3).gameObject;
			tempObj.GetComponent<Image>().sprite = tempObj.GetComponent<Button>().spriteState.highlightedSprite;
		}
		else
		{
			controller.SetMusicState(false);
			
			GameObject tempObj = canvas.transform.GetChild(2).GetChild(3).gameObject;
			tempObj.GetComponent<Image>().sprite = tempObj.GetComponent<Button>().spriteState.disabledSprite;
		}

		if (info[Config.CONTROLL_SOUND_ID].Equals(Config.ON_VALUE))
		{
			GameObject tempObj = canvas.transform.GetChild(2).GetChild(4).gameObject;
			tempObj.GetComponent<Image>().sprite = tempObj.GetComponent<Button>().spriteState.highlightedSprite;
		}
		else
		{
			GameObject tempObj = canvas.transform.GetChild(2).GetChild(4).gameObject;
			tempObj.GetComponent<Image>().sprite = tempObj.GetComponent<Button>().spriteState.disabledSprite;
		}
		
	}

	void ConfigLanguage()
	{
		// Also re-run after a language switch, so it rewrites every localized text rather than
		// only setting them once.
		Text titleText = canvas.transform.GetChild(1).GetChild(0).GetComponent<Text>();
		Text startText = canvas.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>();
		Text optionsText = canvas.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<Text>();
		
		titleText.text = controller.GetLanguageController().GetWord(Config.WORD_MENUE);
		startText.text = controller.GetLanguageController().GetWord(Config.WORD_START);
		optionsText.text = controller.GetLanguageController().GetWord(Config.WORD_OPTIONS);



		Text optionsTitleText = canvas.transform.GetChild(2).GetChild(0).GetComponent<Text>();

		optionsTitleText.text = controller.GetLanguageController().GetWord(Config.WORD_OPTIONS);

		Text creditsTitleText = canvas.transform.GetChild(4).GetChild(0).GetComponent<Text>();
		Text creditsText = canvas.transform.GetChild(4).GetChild(1).GetComponent<Text>();

		creditsTitleText.text = controller.GetLanguageController().GetWord(Config.WORD_CREDITS);

		string textHolder = controller.GetLanguageController().GetWord(Config.WORD_CREDITS_TEXT);

		Debug.Log(textHolder);

		// A double comma in the stored credits text marks a line break, so "A,,B" is shown as two
		// lines.
		textHolder = textHolder.Replace(",,", Environment.NewLine);

		Debug.Log(textHolder);

		creditsText.text = textHolder;

	}


	void CreateFacebookLayout()
	{
		// Sizes below follow the canvas sizeDelta. With 1920 by 1080 the holder becomes 1920 by
		// 1080, and the user name 1920 by 216 at y 540-108=432 with font size 108.
		fBHolder = canvas.transform.GetChild(3).gameObject;
		
		//Resize Holder
		fBHolder.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvas.GetComponent<RectTransform>().sizeDelta.x);
		fBHolder.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, canvas.GetComponent<RectTransform>().sizeDelta.y);
		
		
		userName = fBHolder.transform.GetChild(0).gameObject;
		
		//Resize
		userName.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, fBHolder.GetComponent<RectTransform>().sizeDelta.x);
		userName.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, fBHolder.GetComponent<RectTransform>().sizeDelta.y / 5);
		//Set Position
		userName.transform.localPosition = new Vector3(0, fBHolder.GetComponent<RectTransform>().sizeDelta.y / 2 - userName.GetComponent<RectTransform>().sizeDelta.y / 2, 0);
		//Resize Text
		userName.GetComponent<Text>().fontSize = (int)(userName.GetComponent<RectTransform>().sizeDelta.y / 2);
		
		
		profilePicture = fBHolder.transform.GetChild(1).gameObject;
		
		//Resize
		profilePicture.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, fBHolder.GetComponent<RectTransform>().sizeDelta.y / 3);
		profilePicture.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, fBHolder.GetComponent<RectTransform>().sizeDelta.y / 3);
		//Set Position
		profilePicture.transform.localPosition = new Vector3(0, profilePicture.GetComponent<RectTransform>().sizeDelta.y / 2.5f, 0);
		
		
		GameObject logoutButton = fBHolder.transform.GetChild(2).gameObject;
		
		//Resize
		logoutButton.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, fBHolder.GetComponent<RectTransform>().sizeDelta.x / 2.5f);
		logoutButton.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, fBHolder.GetComponent<RectTransform>().sizeDelta.y / 5);
		//Set Position
		logoutButton.transform.localPosition = new Vector3(0, -logoutButton.GetComponent<RectTransform>().sizeDelta.y, 0);
		//Resize Text
		logoutButton.transform.GetChild(0).GetComponent<Text>().fontSize = (int)(logoutButton.GetComponent<RectTransform>().sizeDelta.y / 2);


		GameObject shareButton = fBHolder.transform.GetChild(3).gameObject;
		
		//Resize
		shareButton.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, fBHolder.GetComponent<RectTransform>().sizeDelta.y / 4);
		shareButton.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, fBHolder.GetComponent<RectTransform>().sizeDelta.y / 4);
		//Set Position
		shareButton.transform.localPosition = new Vector3(-canvas.GetComponent<RectTransform>().sizeDelta.x / 2 + shareButton.GetComponent<RectTransform>().sizeDelta.x / 2, canvas.GetComponent<RectTransform>().sizeDelta.y / 2 - shareButton.GetComponent<RectTransform>().sizeDelta.y / 2, 0);
		
	}


	public void MusicButton()
	{
		// Anything not equal to ON_VALUE is treated as off, so the toggle turns music on. The
		// sprite and the saved value always change together.
		string state = controller.GetControllingInformation(Config.CONTROLL_MUSIC_ID);

		if (state.Equals(Config.ON_VALUE))
		{
			controller.SetMusicState(false);
				
			GameObject tempObj = canvas.transform.GetChild(2).GetChild(3).gameObject;
			tempObj.GetComponent<Image>().sprite = tempObj.GetComponent<Button>().spriteState.disabledSprite;
			
			controller.SaveControllingInformation(Config.CONTROLL_MUSIC_ID, Config.OFF_VALUE);
		}
		else
		{
			controller.SetMusicState(true);
				
			GameObject tempObj = canvas.transform.GetChild(2).GetChild(3).gameObject;
			tempObj.GetComponent<Image>().sprite = tempObj.GetComponent<Button>().spriteState.highlightedSprite;
			
			controller.SaveControllingInformation(Config.CONTROLL_MUSIC_ID, Config.ON_VALUE);
		}
		

	}

	public void SoundButton()
	{
		// Same toggle pattern as MusicButton, but no controller state is changed; only the saved
		// value and the sprite.
		string state = controller.GetControllingInformation(Config.CONTROLL_SOUND_ID);

		if (state.Equals(Config.ON_VALUE))
		{
				
			GameObject tempObj = canvas.transform.GetChild(2).GetChild(4).gameObject;
			tempObj.GetComponent<Image>().sprite = tempObj.GetComponent<Button>().spriteState.disabledSprite;
			
			controller.SaveControllingInformation(Config.CONTROLL_SOUND_ID, Config.OFF_VALUE);
		}
		else
		{
				
			GameObject tempObj = canvas.transform.GetChild(2).GetChild(4).gameObject;
			tempObj.GetComponent<Image>().sprite = tempObj.GetComponent<Button>().spriteState.highlightedSprite;
			
			controller.SaveControllingInformation(Config.CONTROLL_SOUND_ID, Config.ON_VALUE);
		}
	}


	public void HelpButton()
	{
		SceneManager.LoadScene("Tutorial");
	}



	/// <summary>
	/// Serves both the options and the credits panels, hiding both whichever one is open.
	/// </summary>
	public void BackButton()
	{
		optionsMenue.SetActive(false);
		creditsContainer.SetActive(false);
		menue.SetActive(true);
		
		credits_back_button.SetActive(false);
		menue_exit_button.SetActive(true);
	}

	public void ExitButton()
	{
		Application.Quit();
	}

	public void StartButton()
	{
		SceneManager.LoadScene("LevelSelect");
	}

	public void OptionsButton()
	{
		menue.SetActive(false);
		optionsMenue.SetActive(true);
		
		// credits_back_button is left as it is here, unlike in CreditsButton.
		menue_exit_button.SetActive(false);
	}
	
	public void CreditsButton()
	{
		menue.SetActive(false);
		creditsContainer.SetActive(true);
		
		menue_exit_button.SetActive(false);
		credits_back_button.SetActive(true);

	}
	
	public void GermanButton()
	{
		// ConfigLanguage is called again so the visible texts change at once.
		controller.GetLanguageController().SetLanguage(Config.GERMAN_LANGUAGE);
		ConfigLanguage();
	}
	
	public void EnglishButton()
	{
		controller.GetLanguageController().SetLanguage(Config.ENGLISH_LANGUAGE);
		ConfigLanguage();
	}




	#region FacebookMethods

	private void CreateFacebook()
	{
		//Sets the fbHolder to inactive in case its active in the inspector 
		
		fBHolder.SetActive(false);
		
		// SetInit runs when initialization finishes; OnHideUnity runs when the SDK hides or shows
		// the game.
		FB.Init(SetInit, OnHideUnity);
	}

	public void SetInit()
	{
		//Checking if the User is logged in and calling further Methods accordingly
		
		DealWithFBMenues(FB.IsLoggedIn);
	}

	public void OnHideUnity(bool isGameShown)
	{
		// Setting timeScale to 0 stops time-scaled updates while the game is hidden.
		if (!isGameShown)
		{
			//A way to pause your game
			
			Time.timeScale = 0;
		}
		else
		{
			//A way to continue your game
			
			Time.timeScale = 1;
		}
	}

	public void FBlogin()
	{
		//deactivating the menue wile dealing with facebook
		
		menue.SetActive(false);
		
		//preparing the public profile as permission for getting the login
		
		List<string> permissions = new List<string>();
		// Only the public profile is requested, which is enough for the first name and the picture
		// fetched later.
		permissions.Add("public_profile");
		
		//trying to login with the previously generated public_profile-permission. if it works, the AuthCallBack-method gets called
		
		FB.LogInWithReadPermissions(permissions, AuthCallBack);
	}

	/// <summary>
	/// Without an error, the current login state picks the view, so a login that did not complete
	/// shows the main menu again. An error leaves facebook through ExitFacebook.
	/// </summary>
	public void AuthCallBack(IResult result)
	{
		if (result.Error != null)
		{
			//if an error occured, show it in the log and leave facebook
			
			Debug.Log(result.Error);
			
			ExitFacebook();
		}
		else
		{
			//if everything worked out, calling further Methods accordingly
			
			DealWithFBMenues(FB.IsLoggedIn);
		}
	}

	public void DealWithFBMenues(bool isLoggedIn)
	{
		if (isLoggedIn)
		{
			//showing fBHolder and giving result to further methods
			
			fBHolder.SetActive(true);
			
			menue.SetActive(false);

			// The two Graph requests are independent and may finish in either order; each callback
			// fills only its own element.
			FB.API("/me?fields=first_name", HttpMethod.GET, DisplayUserName, null);
			// The 128 by 128 size requested here matches the rect used in DisplayProfilePicture.
			FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, DisplayProfilePicture, null);

		}
		else
		{
			//calling the logout Method if user isnt logged in anymore
			
			FB.LogOut();
			
			fBHolder.SetActive(false);
			menue.SetActive(true);
		}
	}

	public void DisplayUserName(IResult result)
	{
		Text userNameText = userName.GetComponent<Text>();
		
		
		if (result.Error == null)
		{
			// The greeting text is fixed and does not follow the language setting.
			userNameText.text = "Hallo " + result.ResultDictionary["first_name"] + "!";
		}
		else
		{
			//if something fails, leave facebook and show the error in the log
			
			Debug.Log(result.Error);
			
			ExitFacebook();
		}
	}

	public void DisplayProfilePicture(IGraphResult result)
	{
		// Success is judged by the texture alone, so a response with no texture counts as failure
		// even without an error.
		if (result.Texture != null)
		{
			Image profilePictureImage = profilePicture.GetComponent<Image>();
			
			
			// The sprite covers 128 by 128 pixels from the bottom-left, the size asked for in the
			// request; the pivot is also bottom-left.
			profilePictureImage.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
		}
		else
		{
			//if something fails, leave facebook and show the error in the log
			
			Debug.Log(result.Error);
			
			ExitFacebook();
		}
	}

	public void ShareGame()
	{
		//creating the FeedShare-Contents which decides what is displayed inside a fb post about the game
		FB.FeedShare(string.Empty, new Uri("https://play.google.com/store/apps/details?id=com.Sollanix.Bast&hl=de"), "Bast", "A great game!", "Check out this game!", new Uri("https://lh3.googleusercontent.com/hWHixRuEQVvsxC0Zi1vMSp5FySuh-s0TeYROVaM9JACBHnWLOWUTtYYe5Klpj3EcSnY=w300-rw"), string.Empty, FeedCallback);
	}

	private void FeedCallback(IResult result)
	{
		// On success nothing happens; on error the raw result, not the error text, is logged.
		if (result.Error != null)
		{
			//if something fails, show that in the log and leave facebook
			
			Debug.Log(result.RawResult);

			ExitFacebook();
		}
	}

	public void ExitFacebook()
	{
		
		// Matches the logged-out branch of DealWithFBMenues, returning the user to the main menu
		// with the panel hidden.
		FB.LogOut();

		fBHolder.SetActive(false);
		menue.SetActive(true);
	}
	
	
	#endregion
	
	
}
