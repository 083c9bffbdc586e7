/*
 * Plain data for one promotion: its text, link, three image strings and their loaded textures.
 * isDone starts false, and ToString prints the link and id.
 */
using UnityEngine;
using System;

public class PromotionDataVO {
	

	public int id;

	public string title;
	public string description;
	public string download_link;

	public string icon;
	public string img;
	public string banner;

	public Texture2D iconTexture;
	public Texture2D imgTexture;
	public Texture2D bannerTexture;

	public bool isDone;

	public Action<int> clickEvent;

	public PromotionDataVO() {
		isDone = false;
	}

	public override string ToString ()
	{
		return "link:" + this.download_link + " id:" + this.id;
	}
}
