using UnityEngine;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// Atlas map.
/// </summary>
public class AtlasMap : MonoBehaviour {

		public string mAtalsName;

		/// <summary>
		/// support for Editor
		/// </summary>
		[SerializeField]
		List<Sprite> spriteList = new List<Sprite>();

		/// <summary>
		/// Support for Editor 在Editor下使用sprite
		/// </summary>
		public void AddSprite (Sprite sp)
		{
				spriteList.Add (sp);
		}
		
		/// <summary>
		/// Gets the name of the sprite by. 根据sprite名字获取一个sprite
		/// </summary>
		public Sprite GetSpriteByName (string name)
		{
				return spriteList.Find (sp => sp.name == name);
		}

		/// <summary>
		/// Sets the name. 设置图集中文件名
		/// </summary>
		/// <param name="atlasName">Atlas name.</param>
		public void SetName (string atlasName)
		{
				mAtalsName = atlasName;
		}

		/// <summary>
		/// Gets the sprites in this atlas. 得到在这个图集中的所有sprite
		/// </summary>
		public List<Sprite> Sprites {
				get{ return spriteList;}
		}
}
