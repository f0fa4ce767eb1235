/*
 * Reads a CSV text resource into a list of dictionaries, one for each non-blank line after the
 * header, keyed by the trimmed header names; each cell is stored as an int, a float or its trimmed
 * text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

// 리소스 CSV 파일을 읽어 행마다 (컬럼명, 값) 사전을 만듭니다.
public class CSVReader
{
	public static List<Dictionary<string, object>> Read(string file)
	{
		var list = new List<Dictionary<string, object>>();
		TextAsset data = Resources.Load(file) as TextAsset;
		string[] lines = data.text.Replace("\r", "").Split('\n');
		string[] header = lines[0].Split(',');

		for (int i = 1; i < lines.Length; i++)
		{
			if (lines[i].Trim() == "")
				continue;
			string[] values = lines[i].Split(',');
			var entry = new Dictionary<string, object>();
			for (int j = 0; j < header.Length && j < values.Length; j++)
			{
				string value = values[j].Trim();
				int n;
				float f;
				// Int is tried before float, so "7" is stored as int 7, "7.5" as float 7.5 and
				// "abc" as the string itself.
				if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
					entry[header[j].Trim()] = n;
				else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
					entry[header[j].Trim()] = f;
				else
					entry[header[j].Trim()] = value;
			}
			list.Add(entry);
		}
		return list;
	}
}
