/*
 * Turns one target's JSON answer into a TargetData: each string field is read by its key through
 * Value, and the five lists go through ParseList, which copies each element's Value into an
 * ArrayList in order.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class JSONParser {
	
	public JSONParser () {}
	
	public TargetData ParseString (string val) {
		TargetData info = new TargetData();
		var jsonObj = JSON.Parse(val);
		
		info.SetErrorCode(jsonObj["error"].Value);
		info.SetTargetType(jsonObj["type"].Value);
		info.SetTargetTitle(jsonObj["title"].Value);
		info.SetTargetSubTitle(jsonObj["subtitle"].Value);
		info.SetTargetDesc(jsonObj["desc"].Value);
		info.SetTargetFile(jsonObj["file"].Value);
		info.SetTargetAssetName(jsonObj["asset"].Value);
		info.SetTargetThumbUrl(jsonObj["thumb"].Value);
		info.SetTargetMediaUrl(jsonObj["media"].Value);
		info.SetTargetLinkUrl(jsonObj["link"].Value);
		info.SetTargetHtmlUrl(jsonObj["html"].Value);
		info.SetTargetIcon(jsonObj["icon"].Value);
		info.SetAddress1(jsonObj["address1"].Value);
		info.SetAddress2(jsonObj["address2"].Value);
		info.SetAddress3(jsonObj["address3"].Value);
		info.SetPhones(ParseList(jsonObj["phones"]));
		info.SetEmails(ParseList(jsonObj["emails"]));
		info.SetButtonMain(ParseList(jsonObj["button_main"]));
		info.SetButtonMainTitle(ParseList(jsonObj["button_main_title"]));
		info.SetButtonLink(ParseList(jsonObj["button_link"]));
		return info;
	}
	
	private ArrayList ParseList (JSONNode node) {
		ArrayList array = new ArrayList();
		// Walks the node by index, so the array ["a","b"] gives a list of "a" then "b".
		for(int i=0; i < node.Count;i++){
			array.Add(node[i].Value);
		}
		return array;
	}
}
