/*
 * Wraps an integer class index and converts it to a Japanese rank label for a play style.
 * Double-play values are shifted by 2 because the dialog's double-play list starts at 五級.
 */
using System;

namespace ZenvaTra
{
	public struct IIDXClass
	{
		public int	Value;

		public IIDXClass(int iidxClass)
		{
			Value = iidxClass;
		}

		public string ToString(PlayStyle style)
		{
			int	value	=	Value;
			// For example, double-play value 0 becomes 2, which gives 五級.
			if(style.Value == (int) PlayStyle.Type.DoublePlay) value += 2;
			switch(value)
			{
				case 0: return "七級";
				case 1: return "六級";
				case 2: return "五級";
				case 3: return "四級";
				case 4: return "三級";
				case 5: return "二級";
				case 6: return "一級";
				case 7: return "初段";
				case 8: return "二段";
				case 9: return "三段";
				case 10: return "四段";
				case 11: return "五段";
				case 12: return "六段";
				case 13: return "七段";
				case 14: return "八段";
				case 15: return "九段";
				case 16: return "十段";
				case 17: return "皆伝";
			}
			// Values outside 0 to 17 after the shift give an empty string.
			return "";
		}
	}
}
