using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;

namespace RALRALOR
{
	/// <summary>
	/// The textures loaded at start, by path.
	/// </summary>
	public static class TextureContainer
	{
		public static Dictionary<string, Texture2D> TexturDatabase = new Dictionary<string, Texture2D>();
	}
}
