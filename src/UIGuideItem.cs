/*
 * Inspector data for one guide step: ids, page, level, audio clip and background position.
 */
using UnityEngine;

[System.Serializable]
public class UIGuideItem{
	public int guidId;
	public int showIndex;
	public PageID page;
	public int levelId;
	
	public AudioClip clip;
	public Vector3 bacPos;
}
