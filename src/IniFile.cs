using System.Collections.Generic;
using System.IO;

namespace toScrapBook
{
	/// <summary>
	/// INI ファイルの読み書き（[セクション] と キー=値 の行）。
	/// </summary>
	public class IniFile
	{
		private string path;

		public IniFile(string iniPath)
		{
			path = iniPath;
		}

		/// <summary>
		/// 値を読む。セクションかキーが無ければ "" を返す。
		/// </summary>
		public string IniReadValue(string section, string key)
		{
			string current = null;
			if (!File.Exists(path))
				return "";
			foreach (string raw in File.ReadAllLines(path))
			{
				string line = raw.Trim();
				int eq = line.IndexOf('=');
				if (line.StartsWith("[") && line.EndsWith("]"))
					current = line.Substring(1, line.Length - 2);
				else if (current == section && eq > 0 && line.Substring(0, eq).Trim() == key)
					return line.Substring(eq + 1).Trim();
			}
			return "";
		}

		/// <summary>
		/// 値を書く。キーが有れば置き換え、無ければセクションの末尾に、セクションも無ければファイルの末尾に加える。
		/// </summary>
		public void IniWriteValue(string section, string key, string value)
		{
			List<string> lines = new List<string>();
			if (File.Exists(path))
				lines.AddRange(File.ReadAllLines(path));
			int sectionEnd = -1;
			bool inSection = false;
			for (int i = 0; i < lines.Count; i++)
			{
				string line = lines[i].Trim();
				int eq = line.IndexOf('=');
				if (line.StartsWith("["))
				{
					if (inSection)
						break;
					inSection = line == "[" + section + "]";
					if (inSection)
						sectionEnd = i + 1;
				}
				else if (inSection && eq > 0 && line.Substring(0, eq).Trim() == key)
				{
					lines[i] = key + "=" + value;
					File.WriteAllLines(path, lines);
					return;
				}
				else if (inSection && line != "")
				{
					sectionEnd = i + 1;
				}
			}
			if (sectionEnd < 0)
			{
				lines.Add("[" + section + "]");
				sectionEnd = lines.Count;
			}
			lines.Insert(sectionEnd, key + "=" + value);
			File.WriteAllLines(path, lines);
		}
	}
}
