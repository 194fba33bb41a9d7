/*
 * Runs the RSS scene: Start passes the background texture and three button styles to an
 * RssScreenView before LoadView, OnGUI redraws it on each GUI event, and Escape loads the main
 * menu scene.
 */
using UnityEngine;

public class RssManager : MonoBehaviour {

	private RssScreenView rssView;

	public Texture mAndroidPotrait;
	
	public Texture mPotraitTextureIPhone5;
	public Texture mPotraitTextureIPhone;
	public Texture mPotraitTextureIPad;
	public GUIStyle btnHome;
	public GUIStyle btnNews;
	public GUIStyle btnPrice;
	
	// Use this for initialization
	void Start () {
		rssView = new RssScreenView();
		rssView.setBackground(mAndroidPotrait);
		rssView.setBtnHome(btnHome);
		rssView.setBtnNews(btnNews);
		rssView.setBtnPrice(btnPrice);
		rssView.LoadView();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			Application.LoadLevel("Apps-MainMenu");
		}
	}
	
	void OnGUI() {
		rssView.UpdateUI(true);
	}
}
