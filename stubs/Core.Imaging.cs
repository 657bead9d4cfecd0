// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core.Imaging (font names only), written for this project.
namespace Sce.PlayStation.Core.Imaging
{
	public enum FontAlias
	{
		System,
	}

	[System.Flags]
	public enum FontStyle
	{
		Regular = 0,
		Bold = 1,
		Italic = 2,
	}
}
