/*
 * Scans every .bytes road segment under Assets/Resources/Segments, loads each through AssetManager
 * as a SegmentSequence, and logs each road and obstacle scheme whose obstacle info list contains
 * obstacleID. Results and load problems all go to Debug.LogError.
 */
using System.IO;
using UnityEngine;

//直接添加到编辑器的一个菜单
public class CheckResource : MonoBehaviour {

	public int obstacleID;

	//--------------------- 检查列表 ---------------------
	[ContextMenu("开始查找")]
	public void Check()
	{
		string dir = "Assets/Resources/Segments";
		string[] filePaths= Directory.GetFiles(dir,"*.bytes",SearchOption.AllDirectories);
		Debug.LogError("*******************开始查找*************************");
		for (int i = 0; i < filePaths.Length; i++) {
			// The path under dir without the ".bytes" extension, its folders joined by '/' as
			// Resources loads it, e.g. "Sub/Road".
			string roadName = filePaths[i].Substring(dir.Length + 1, filePaths[i].Length - dir.Length - 7).Replace('\\', '/');
			SegmentSequence segmentSequence = ReadSegment(roadName);
			if (segmentSequence != null && segmentSequence.obstacles!=null) {
				for (int j = 0; j < segmentSequence.obstacles.Length; j++) {
					if (segmentSequence.obstacles[j].obstacleInfoList!=null) {
						for (int k = 0; k < segmentSequence.obstacles[j].obstacleInfoList.Length; k++) {
							if (segmentSequence.obstacles [j].obstacleInfoList [k].obstacleID == obstacleID) {
								// Schemes are numbered from 1 in the log, so j = 0 prints 1.
								Debug.LogError("道路: "+roadName+", 障碍方案: "+(j+1));
								// Leaves only the k loop, so a scheme is logged once even with
								// several matching entries, and the remaining schemes are still
								// checked.
								break;
							}
						}
					}
				}
			}
		}
		Debug.LogError("*******************查找结束*************************");
	}

	//读取道路配置
	SegmentSequence ReadSegment(string roadName)
	{
		//读取道路
		Segment segment = AssetManager.LoadRoadSystemSegment(roadName);
		//读取成功
		if(segment!=null)
		{
			//类型错误
			if(!(segment is SegmentSequence))
			{
				Debug.LogError(roadName+"类型与SegmentSequence类型不匹配");
				return null;
			}
		}
		//读取失败
		else
		{
			Debug.LogError(roadName+"不存在");
		}
		// Null when nothing loaded; a wrongly typed segment has already returned null above.
		return segment as SegmentSequence;
	}
}
