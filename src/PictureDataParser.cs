using UnityEngine;

// Puts a target's picture, title and subtitle on the PictureObjectPrefab child of the augmentation.
public class PictureDataParser {
	
	private GameObject mPictureObject;
	
	public void SetPictureObject(GameObject augmentation) {
		mPictureObject = augmentation.transform.Find("PictureObjectPrefab").gameObject;
	}
	
	// type: 0 for a picture, 1 for a contact card
	public void UpdatePictureData(string title, string subTitle, int type) {
		mPictureObject.transform.Find("Title").GetComponent<TextMesh>().text = title;
		mPictureObject.transform.Find("SubTitle").GetComponent<TextMesh>().text = subTitle;
	}
	
	public void UpdatePictureThumb(Texture2D thumb) {
		mPictureObject.renderer.material.mainTexture = thumb;
	}
}
