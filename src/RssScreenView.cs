/*
 * Shows a feed's item titles under three buttons: home loads the main menu scene, while news and
 * price each start a download of their feed. Each UpdateUI call checks the download, and once it
 * is done, the XML's item titles replace the list. LoadView must run first, since UpdateUI reads
 * mItems.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class RssScreenView {
	
	private const string NewsUrl = "http://ar.example/client/rss/news.xml";
	private const string PriceUrl = "http://ar.example/client/rss/price.xml";
	private Texture mBackground;
	private GUIStyle mBtnHome;
	private GUIStyle mBtnNews;
	private GUIStyle mBtnPrice;
	private WWW mFeed;
	private ArrayList mItems;
	
	public void setBackground(Texture background) {
		mBackground = background;
	}
	public void setBtnHome(GUIStyle style) {
		mBtnHome = style;
	}
	public void setBtnNews(GUIStyle style) {
		mBtnNews = style;
	}
	public void setBtnPrice(GUIStyle style) {
		mBtnPrice = style;
	}
	
	public void LoadView() {
		mItems = new ArrayList();
	}
	
	public void UpdateUI(bool tf) {
		if (!tf) {
			return;
		}
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mBackground);
		if (GUI.Button(new Rect(5, 5, 60, 60), "", mBtnHome)) {
			Application.LoadLevel("Apps-MainMenu");
		}
		if (GUI.Button(new Rect(80, 5, 190, 60), "", mBtnNews)) {
			mFeed = new WWW(NewsUrl);
		}
		if (GUI.Button(new Rect(280, 5, 190, 60), "", mBtnPrice)) {
			mFeed = new WWW(PriceUrl);
		}
		if (mFeed != null && mFeed.isDone) {
			mItems = ParseTitles(mFeed.text);
			mFeed = null;
		}
		for (int i = 0; i < mItems.Count; i++) {
			// Rows are 50 apart from y 90, so the third title sits at 190.
			GUI.Label(new Rect(20, 90 + i * 50, Screen.width - 40, 40), (string)mItems[i]);
		}
	}
	
	private ArrayList ParseTitles(string feed) {
		ArrayList titles = new ArrayList();
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(feed);
		foreach (XmlNode title in doc.SelectNodes("//item/title")) {
			titles.Add(title.InnerText);
		}
		return titles;
	}
}
