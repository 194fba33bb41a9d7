/*
 * Holds one parsed ad feed: a title, the image count, a timestamp and an ArrayList of images, each
 * set through its own setter and read-only to other classes.
 */
using UnityEngine;
using System.Collections;

public class AdsManager {
	
	public string Title {
		get;
		private set;
	}
	public void SetTitle(string title){
		Title = title;
	}
	public int TotalAds {
		get;
		private set;
	}
	public void setTotalAds (int total){
		TotalAds = total;
	}
	public string TimeStamp {
		get;
		private set;
	}	
	public void setTimeStamp(string time) {
		TimeStamp = time;
	}
	public ArrayList Images {
		get;
		private set;
	}

	public void setImages (ArrayList img){
		Images = img;
	}
}
