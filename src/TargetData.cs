/*
 * Holds one recognised target's content as JSONParser fills it: an error code, type, titles,
 * description, file and asset names, URLs, an icon, three address lines and five lists. Every
 * property can be read by anyone but is written only through its setter, and JSONParser calls each
 * setter once.
 */
using System.Collections;

public class TargetData {
	
	/// <summary>
	/// The "error" value as text; ContentServer answers "1" for an id it doesn't know.
	/// </summary>
	public string ErrorCode { get; private set; }
	public void SetErrorCode(string code) { ErrorCode = code; }
	public string TargetType { get; private set; }
	public void SetTargetType(string type) { TargetType = type; }
	public string TargetTitle { get; private set; }
	public void SetTargetTitle(string title) { TargetTitle = title; }
	public string TargetSubTitle { get; private set; }
	public void SetTargetSubTitle(string subTitle) { TargetSubTitle = subTitle; }
	public string TargetDesc { get; private set; }
	public void SetTargetDesc(string desc) { TargetDesc = desc; }
	public string TargetFile { get; private set; }
	public void SetTargetFile(string file) { TargetFile = file; }
	public string TargetAssetName { get; private set; }
	public void SetTargetAssetName(string assetName) { TargetAssetName = assetName; }
	/// <summary>
	/// The URLs are kept as read, without any check.
	/// </summary>
	public string TargetThumbUrl { get; private set; }
	public void SetTargetThumbUrl(string url) { TargetThumbUrl = url; }
	public string TargetMediaUrl { get; private set; }
	public void SetTargetMediaUrl(string url) { TargetMediaUrl = url; }
	public string TargetLinkUrl { get; private set; }
	public void SetTargetLinkUrl(string url) { TargetLinkUrl = url; }
	public string TargetHtmlUrl { get; private set; }
	public void SetTargetHtmlUrl(string url) { TargetHtmlUrl = url; }
	public string TargetIcon { get; private set; }
	public void SetTargetIcon(string url) { TargetIcon = url; }
	public string Address1 { get; private set; }
	public void SetAddress1(string address) { Address1 = address; }
	public string Address2 { get; private set; }
	public void SetAddress2(string address) { Address2 = address; }
	public string Address3 { get; private set; }
	public void SetAddress3(string address) { Address3 = address; }
	/// <summary>
	/// These lists hold strings, one for each element of the JSON array, in order.
	/// </summary>
	public ArrayList Phones { get; private set; }
	public void SetPhones(ArrayList phones) { Phones = phones; }
	public ArrayList Emails { get; private set; }
	public void SetEmails(ArrayList emails) { Emails = emails; }
	public ArrayList ButtonMain { get; private set; }
	public void SetButtonMain(ArrayList links) { ButtonMain = links; }
	public ArrayList ButtonMainTitle { get; private set; }
	public void SetButtonMainTitle(ArrayList titles) { ButtonMainTitle = titles; }
	public ArrayList ButtonLink { get; private set; }
	public void SetButtonLink(ArrayList links) { ButtonLink = links; }
}
