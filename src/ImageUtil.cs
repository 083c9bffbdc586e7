using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// Atlas Utility Class
/// 图集工具类
/// </summary>
public static class ImageUtil
{

		#region private fields and methods

		static List<AtlasMap> atlasMapCache = new List<AtlasMap> ();
		static bool HasLoaded = false;
		/// <summary>
		/// store all the sprites that cache under Resources/UIPrefabs/Atals/
		/// </summary>
		static Dictionary<string, __ImageCache> imageCache = new Dictionary<string, __ImageCache> ();

		/// <summary>
		/// 加载一个文件夹下所有的图集 图片名字不可以重复
		/// </summary>
		static internal void LoadAll ()
		{
				if ( !HasLoaded || imageCache.Count <= 0) {
						float startTime = Time.realtimeSinceStartup;
						AtlasMap[] atlasArray = Resources.LoadAll<AtlasMap> ("UIPrefabs/Atals/");
						if (atlasArray == null || atlasArray.Length == 0) {
								HowinLog.Log("没有找到图片资源");
						} else {

								__ImageCache entry;
								if (atlasArray.Length > 0)
								{
									                                atlasMapCache.Clear();
								}
								foreach (AtlasMap p in atlasArray) {
                                        atlasMapCache.Add(p);
										foreach (Sprite sp in p.Sprites) {
												if (sp != null) {
														entry = new __ImageCache ();
														entry.spriteName = sp.name;
														entry.sprite = sp;
														imageCache [sp.name] = entry;
												}
                                        }
                                }
                                float endTime = Time.realtimeSinceStartup;
                                HowinLog.Log("加载图片资源，使用了 " + (endTime - startTime) + "s");
                                HasLoaded = true;
						}
				}
		} 

		/// <summary>
		/// Loads all asyn.
		/// </summary>
		/// <returns>The all asyn.</returns>
		static internal IEnumerator LoadAllAync ()
		{
				if ( !HasLoaded || imageCache.Count <= 0) {
						float startTime = Time.realtimeSinceStartup;
						AtlasMap[] atlasArray = Resources.LoadAll<AtlasMap> ("UIPrefabs/Atals/");

				        yield return 1;

						if (atlasArray == null || atlasArray.Length == 0) {
								HowinLog.Error( "没有找到图片资源");
						} else {
								__ImageCache entry;

								if (atlasArray.Length > 0){
									atlasMapCache.Clear();
								}

								foreach (AtlasMap p in atlasArray) {
									atlasMapCache.Add(p);
										foreach (Sprite sp in p.Sprites) {
												if (sp != null) {
														entry = new __ImageCache ();
														entry.spriteName = sp.name;
														entry.sprite = sp;
														imageCache [sp.name] = entry;
														
												}
										} 
									yield return 1;
								}
								float endTime = Time.realtimeSinceStartup;
								HowinLog.Error( "加载图片资源，使用了 " + (endTime - startTime) + "s");
								HasLoaded = true;
								yield return 1;
						}
				}
		} 
		
		#endregion

		/// <summary>
		/// gets the sprite by imageName.
		/// </summary>
		/// <returns>The sprite.</returns>
		/// <param name="imageName">Image name.</param>
		public static Sprite GetSprite (string imageName)
		{
				__ImageCache result;
				if (!imageCache.TryGetValue (imageName, out result)) {
						LoadAll ();
						imageCache.TryGetValue (imageName, out result);
				}
				if (result != null) {
						return result.sprite;	
				}
				return null;
		}
		/// <summary>
		/// Gets the sprites at the folderName direction.
		/// </summary>
		/// <returns>The sprites at.</returns>
		/// <param name="folderName">Folder name.</param>
		public static List<Sprite> GetSpritesAt (string folderName)
		{
		
				LoadAll ();
				
				foreach (AtlasMap p in atlasMapCache) {
						if (p.mAtalsName == folderName) {
								return p.Sprites;
						}
				}
				return null;
		}
		
		/// <summary>
		/// Gets the sprite with prefix.
		/// </summary>
		/// <returns>The sprite with prefix.</returns>
		/// <param name="prefix">Prefix.</param>
		public static List<Sprite> GetSpriteWithPrefix (string prefix)
		{
				List<Sprite> sprites = new List<Sprite> ();
				LoadAll ();
				foreach (string key in imageCache.Keys) {
						if (key.StartsWith (prefix))
								sprites.Add (imageCache [key].sprite);
				}
				return sprites;
		}
		
		/// <summary>
		/// Determines whether this instance has image the specified imageName.
		/// </summary>
		/// <returns><c>true</c> if this instance has image the specified imageName; otherwise, <c>false</c>.</returns>
		/// <param name="imageName">Image name.</param>
		public static bool HasImage (string imageName)
		{
				
				return GetSprite (imageName) != null;
		}
		
		/// <summary>
		/// 兼容老的手机
		/// Sets the sprite custom. 
		/// </summary>
		public static void SetSpriteCustom (this SpriteRenderer sprite, string spriteName)		
		{
				__ImageCache cached = null;
				if (!imageCache.TryGetValue (spriteName, out cached)) {
						LoadAll ();
						imageCache.TryGetValue (spriteName, out cached);
				}
				if (cached == null) {
						sprite.gameObject.SetActive (false);
				} else {
						sprite.sprite = cached.sprite;
						sprite.gameObject.SetActive (true);
				}
		}

		/// <summary>
		/// 设置UGUI图片
		/// Sets the sprite. 
		/// </summary>
		public static void SetSprite (this Image image, string spriteName)		
		{
				__ImageCache cached = null;
				if (!imageCache.TryGetValue (spriteName, out cached)) {
						LoadAll ();
						imageCache.TryGetValue (spriteName, out cached);
				}
				if (cached == null) {
						HowinLog.Error("没有找到:"+spriteName+"的图片资源,尝试更新图片资源或者检查是否资源丢失");
						image.sprite = null;
				} else {
						image.sprite = cached.sprite;
				}
		}

		/// <summary>
		/// Gets the child of trans
		/// 遍历找到trans的所有子对象
		/// </summary>
		/// <returns>The child belong.</returns>
		/// <param name="_name">Name.</param>
		public static Transform GetChildBelong (this Transform trans, string _name)
		{
				foreach (Transform tr in trans) {
						
						if (tr.name == _name) {
								
								return tr;
						}
						
						Transform found = GetChildBelong (tr, _name);
								
						if (found != null) {
							
								return found;
						}
				}
				return null;
		}



}
