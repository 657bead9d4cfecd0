/*
 * Keeps SpriteTile objects in one static dictionary keyed by file name. readFile fills it from a
 * comma-separated file, and getTex returns the tile, or null for an unknown name.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;

namespace RALRALOR
{
	public static partial class SpriteTileContainer{

		public static Dictionary<string, SpriteTile> SpriteDatabase = new Dictionary<string, SpriteTile>();

		public static bool check(string filename){
			return SpriteDatabase.ContainsKey (filename);
		}

		public static SpriteTile getTex(string filename){
			return SpriteDatabase.ContainsKey (filename) ? SpriteDatabase [filename] : null;
		}

		public static void readFile(string path)
		{
			using (StreamReader reader = new StreamReader(path))
			{
				while (reader.Peek() >= 0)
				{
					string line = reader.ReadLine().Trim();

					String[] items = line.Split(new Char[] { ',' });
					// A line with at least three fields passes its name and two integers to
					// AddSprite, so "a.png, 4, 2" gives ("a.png", 4, 2). Shorter lines are
					// skipped, and a non-numeric field throws FormatException.
					if (items.Length > 2) AddSprite(items[0].Trim(), Convert.ToInt32(items[1].Trim()), Convert.ToInt32(items[2].Trim()));
				}
			}
		}


	}
}
