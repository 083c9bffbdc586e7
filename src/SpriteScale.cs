/*
 * Rescales the sprite geometry stored in an asset's .meta text file. It reads the file under
 * FileFromAssests.c_path, multiplies the x, y, width, height and border values by the given scale,
 * and writes all the lines back. Lines are matched by their exact leading spaces, so only entries
 * at those indentations change. The file is written only after every line has been processed, so a
 * value that float.Parse can't read throws first and leaves the file untouched.
 */
using UnityEngine;
using System.IO;
using System;

public static class SpriteScale
{
    private const string c_metaX = "        x: ";
    private const string c_metaY = "        y: ";
    private const string c_metaBorder = "      border: ";
    private const string c_metaWidth = "        width: ";
    private const string c_metaHeight = "        height: ";
    private const string c_metaBorderFormat = "      border: [x: {0}, y: {1}, z: {2}, w: {3}]";
    private const string c_metaFile = ".meta";
    public static void setScale(string path, Vector2 scale)
    {
        string[] lines = File.ReadAllLines(FileFromAssests.c_path + path + c_metaFile);
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].StartsWith(c_metaX))
            {
                string valueS = lines[i].Substring(c_metaX.Length);
                float valueF = float.Parse(valueS) * scale.x;
                lines[i] = c_metaX + valueF;
            }
            else if (lines[i].StartsWith(c_metaY))
            {
                string valueS = lines[i].Substring(c_metaY.Length);
                float valueF = float.Parse(valueS) * scale.y;
                lines[i] = c_metaY + valueF;
            }
            else if (lines[i].StartsWith(c_metaBorder))
            {
                string valueS = lines[i].Substring(c_metaBorder.Length);
                // Trims spaces and braces, then splits on commas, and the number is the text after
                // each ':'; e.g. "{x: 4, y: 6, z: 4, w: 6}" with scale (2, 0.5) becomes x 8, y 3,
                // z 8, w 3.
                string[] items = valueS.Trim(' ', '{', '}').Split(',');
                float valueX = float.Parse(items[0].Split(':')[1])*scale.x;
                float valueY = float.Parse(items[1].Split(':')[1])*scale.y;
                // x and z scale horizontally, y and w vertically.
                float valueZ = float.Parse(items[2].Split(':')[1])*scale.x;
                float valueW = float.Parse(items[3].Split(':')[1])*scale.y;
                // The format string uses square brackets because braces would be read as format
                // placeholders; the next lines swap them back to braces.
                lines[i] = string.Format(c_metaBorderFormat, valueX, valueY, valueZ, valueW);
                string borderTemp = lines[i].Replace('[', '{');
                borderTemp = borderTemp.Replace(']', '}');
                lines[i] = borderTemp;
            }
            else if (lines[i].StartsWith(c_metaWidth))
            {
                string valueS = lines[i].Substring(c_metaWidth.Length);
                float valueF = float.Parse(valueS) * scale.x;
                lines[i] = c_metaWidth + valueF;
            }
            else if (lines[i].StartsWith(c_metaHeight))
            {
                string valueS = lines[i].Substring(c_metaHeight.Length);
                float valueF = float.Parse(valueS) * scale.y;
                lines[i] = c_metaHeight + valueF;
            }
        }
        File.WriteAllLines(FileFromAssests.c_path + path + c_metaFile,lines);
    }
}
