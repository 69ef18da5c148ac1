/*
 * Public handlers for UI buttons: pause and resume show and hide a panel, replay reloads the
 * active scene, Home loads lv0, and close swaps the rewarded-video popup for the game-over popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class buttonController : MonoBehaviour
{
	public GameObject panel;
	public GameObject popGo;
	public GameObject popwatch;
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
	public void close(){
		popwatch.SetActive (false);
		popGo.SetActive (true);
	}
	public void resume()
	{
		panel.SetActive(false);
	}
	public void pause()
	{
		panel.SetActive(true);

	}
	public void replay(){
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
	}
	public void Home()
	{
		SceneManager.LoadScene ("lv0");
	}
}
