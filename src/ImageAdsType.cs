/*
 * Holds one how-to slide: its picture URL, description, link and downloaded texture, each readable
 * by anyone but set only through its own method.
 */
using UnityEngine;

public class ImageAdsType {
	
	public string ImageUrl { get; private set; }
	public void SetImageUrl(string url) { ImageUrl = url; }
	public string Description { get; private set; }
	public void SetDescription(string description) { Description = description; }
	public string TargetUrl { get; private set; }
	public void SetTargetUrl(string url) { TargetUrl = url; }
	public Texture2D ImageTexture { get; private set; }
	public void setImageTexture(Texture2D texture) { ImageTexture = texture; }
}
