using System.IO;

namespace RALRALOR
{
	/// <summary>
	/// Reads and writes the save files.
	/// </summary>
	public static class IOB
	{
		/// <summary>
		/// The file's text, or fallback when there is no such file.
		/// </summary>
		public static string readFile(string path, string fallback)
		{
			return File.Exists(path) ? File.ReadAllText(path) : fallback;
		}

		public static void writeFile(string path, string text)
		{
			File.WriteAllText(path, text);
		}
	}
}
