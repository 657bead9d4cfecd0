/*
 * Declares the language choices and the string IDs used as keys for UIStringTable.Get.
 */
using System;
using Sce.PlayStation.Core;

namespace RALRALOR
{
	/// <summary>
	/// Language
	/// </summary>
	public enum UILanguage
	{
		/// <summary>
		/// German and French take the next values, 1 and 2.
		/// </summary>
		English = 0,
		German,
		French,
	};
	
	/// <summary>
	/// String ID
	/// </summary>
	public enum UIStringID
	{
		/// <summary>
		/// The IDs are numbered 0 to 16 in the order they are declared, so inserting or reordering
		/// entries changes their values.
		/// </summary>
		ID_SCL1,
		ID_SCL3,
		ID_SHL1,
		ID_SHB3,
		ID_DIB1,
		ID_HU1,
		ID_HT1,
		ID_HU2,
		ID_HT2,
		ID_HU3,
		ID_HT3,
		ID_STL1,
		ID_STL2,
		ID_STL0,
		ID_STL5,
		ID_SHL2,
		ID_SHL3,
	};
}
