/*
 * Turns a JSON string into an AdsManager using SimpleJSON, reading title and timestamp, taking
 * TotalAds from the size of the images array, and building one ImageAdsType per entry from its
 * image, description and target_url strings.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class AdsParser {
	
	public AdsParser () {}
	
	public AdsManager ParseString (string val) {
		AdsManager info = new AdsManager();
		var jsonObj = JSON.Parse(val);
		
		info.SetTitle(jsonObj["title"].Value);
		info.setTotalAds(jsonObj["images"].Count);
		info.setTimeStamp(jsonObj["timestamp"].Value);
		ArrayList array = new ArrayList();
		for(int i=0; i < info.TotalAds;i++){
			ImageAdsType imageJson = new ImageAdsType();
			imageJson.SetImageUrl(jsonObj["images"][i]["image"].Value);
			imageJson.SetDescription(jsonObj["images"][i]["description"].Value);
			imageJson.SetTargetUrl(jsonObj["images"][i]["target_url"].Value);
			array.Add(imageJson);
		}
		info.setImages(array);
		return info;
	}
}
