using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace RALRALOR
{
	public static partial class SpriteTileContainer
	{
		/// <summary>
		/// Stores under name a SpriteTile over the texture file name, cut into columns x rows tiles.
		/// </summary>
		public static void AddSprite(string name, int columns, int rows)
		{
			SpriteDatabase[name] = new SpriteTile(new TextureInfo(new Texture2D(name, false), new Vector2i(columns, rows)));
		}
	}
}
