/*
 * Runs the menu scene. Awake hides the level clock icons up to the saved progress and shows a
 * banner. Buttons toggle the global AudioListener pause, open or cancel the level popup, load lv1,
 * rate the game and open store pages. Escape closes the popup when it is open and quits otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SDK.Api;

public class buttonStartGame : MonoBehaviour
{
	
	public GameObject pop;
	public GameObject[] clock;
	public GameObject btnOnS;
	public GameObject btnOffS;
	private int popOpen;
	private BannerAdControl banner;
	void Awake()
	{
		// ScenceSAVE is written on victory as the cleared build index minus one, and GetInt gives
		// 0 when it is unset; a saved 4 gives number 3, hiding clock entries 0 to 3, while indices
		// above 13 are skipped.
		int number = PlayerPrefs.GetInt ("ScenceSAVE")-1;
		
		for (int j = 0; j <= number; j++) {
			if (j <= 13)
				clock [j].SetActive (false);
		}
		banner = new BannerAdControl ();
		banner.showBanner (2);

	}
	// Use this for initialization
	void Start()
	{
		Time.timeScale = 1;
		if (AudioListener.pause == false) {
			btnOnS.SetActive (true);
			btnOffS.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// popOpen is 1 while the level popup is open: Escape then closes it, otherwise it quits.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (popOpen == 0)
				Application.Quit ();
			else
				pop.SetActive (false);
			popOpen = 0;
		}
	}
	public void Onsound()
	{
		AudioListener.pause = true;
		btnOnS.SetActive (false);
		btnOffS.SetActive (true);
	}
	public void OffSound()
	{
		AudioListener.pause = false;
		btnOnS.SetActive (true);
		btnOffS.SetActive (false);
	}
	public void play()
	{
		pop.SetActive (true);
		popOpen = 1;

	}
	public void btnlv1()
	{
		SceneManager.LoadScene ("lv1");
	}
	public void Rate(){
		ConstantSdk.sdkControl.RateGame();
	}
	public void Cancel()
	{
		pop.SetActive (false);
		popOpen = 0;
	}
	public void moreGame1(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregame.first");
	}
	public void moreGame2(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregame.second");
	}
	public void moreGame3(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregame.third");
	}
}
