/*
 * Parses segment text into a road of obstacle schemes, one scheme per non-blank line, each listing
 * its obstacle ids in order.
 */
using System.Collections.Generic;

// Game core: a road made of obstacle schemes, each a list of obstacles by id.
public class SegmentSequence : Segment
{
    public class ObstacleInfo { public int obstacleID; }
    public class ObstacleScheme { public ObstacleInfo[] obstacleInfoList; }

    public ObstacleScheme[] obstacles;

    public static SegmentSequence Parse(string name, string text)
    {
        List<ObstacleScheme> schemes = new List<ObstacleScheme>();
        foreach (string line in text.Split('\n'))
        {
            // Ids may be split by spaces, commas or tabs, and '\r' is dropped, so "3, 7\r" gives
            // ids 3 and 7; a blank line is skipped.
            string[] ids = line.Split(new char[] { ' ', ',', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (ids.Length == 0) continue;
            ObstacleScheme s = new ObstacleScheme { obstacleInfoList = new ObstacleInfo[ids.Length] };
            // int.Parse throws on any token that is not a whole number.
            for (int i = 0; i < ids.Length; i++) s.obstacleInfoList[i] = new ObstacleInfo { obstacleID = int.Parse(ids[i]) };
            schemes.Add(s);
        }
        return new SegmentSequence { name = name, obstacles = schemes.ToArray() };
    }
}
