/*
 * Holds a list of ClassElement records together with one set of filter criteria that callers set
 * through the properties. SearchElements walks the list in insertion order and returns only the
 * records that pass every active criterion. GetConditionString turns the same criteria into a
 * one-line Japanese summary. Both methods read the same fields, so the summary always matches what
 * the next search applies. The constructor calls InitCondition before any property can be set.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace ZenvaTra
{
	public sealed partial class ClassElementCollection
	{
		private string				_DjName;
		private Regex				_DjNameRegex;
		private bool				_PlayStyleSp;
		private bool				_PlayStyleDp;
		private uint				_Rate;
		private Condition			_RateCondition;
		private IIDXClass			_Class;
		private Condition			_ClassCondition;

		private string				_Area;
		private Condition			_AreaCondition;
		private string				_PlaceArea;
		private Condition			_PlaceAreaCondition;

		private DateTime			_DateFrom;
		private DateTime			_DateTo;

		private string				_Place;
		private Regex				_PlaceRegex;

		private string				_Comment;
		private Regex				_CommentRegex;


		/// <summary>
		/// Untyped list with room for 100000 entries reserved up front; the foreach in
		/// SearchElements casts each item back to ClassElement.
		/// </summary>
		private ArrayList			_Classes	=	new ArrayList(100000);


		public ClassElementCollection()
		{
			InitCondition();
		}

		#region プロパティ

		public string DjName
		{
			get
			{
				return _DjName;
			}
			set
			{
				_DjName = value;
			}
		}



		public Regex DjNameRegex
		{
			get
			{
				return _DjNameRegex;
			}
			set
			{
				_DjNameRegex = value;
			}
		}



		public bool PlayStyleSp
		{
			get
			{
				return _PlayStyleSp;
			}
			set
			{
				_PlayStyleSp = value;
			}
		}



		public bool PlayStyleDp
		{

			get
			{
				return _PlayStyleDp;
			}
			set
			{
				_PlayStyleDp = value;
			}
		}



		public uint Rate
		{
			get
			{
				return _Rate;
			}
			set
			{
				_Rate = value;
			}
		}



		public Condition RateCondition
		{
			get
			{
				return _RateCondition;
			}
			set
			{
				_RateCondition = value;
			}
		}



		public IIDXClass Class
		{
			get
			{
				return _Class;
			}
			set
			{
				_Class = value;
			}
		}



		public Condition ClassCondition
		{
			get
			{
				return _ClassCondition;
			}
			set
			{
				_ClassCondition = value;
			}
		}



		public string Area
		{
			get
			{
				return _Area;
			}
			set
			{
				_Area = value;
			}
		}



		public Condition AreaCondition
		{
			get
			{
				return _AreaCondition;
			}
			set
			{
				_AreaCondition = value;
			}
		}



		public string PlaceArea
		{
			get
			{
				return _PlaceArea;
			}
			set
			{
				_PlaceArea = value;
			}
		}



		public Condition PlaceAreaCondition
		{
			get
			{
				return _PlaceAreaCondition;
			}
			set
			{
				_PlaceAreaCondition = value;
			}
		}



		public DateTime DateFrom
		{
			get
			{
				return _DateFrom;
			}
			set
			{
				_DateFrom = value;
			}
		}



		public DateTime DateTo
		{
			get
			{
				return _DateTo;
			}
			set
			{
				_DateTo = value;
			}
		}



		public string Place
		{
			get
			{
				return _Place;
			}
			set
			{
				_Place = value;
			}
		}



		public Regex PlaceRegex
		{
			get
			{
				return _PlaceRegex;
			}
			set
			{
				_PlaceRegex = value;
			}
		}



		public string Comment
		{
			get
			{
				return _Comment;
			}
			set
			{
				_Comment = value;
			}
		}



		public Regex CommentRegex
		{
			get
			{
				return _CommentRegex;
			}
			set
			{
				_CommentRegex = value;
			}
		}



		public int Count
		{
			get
			{
				return _Classes.Count;
			}
		}


		#endregion


		/// <summary>
		/// Appends without checking for duplicates; SearchElements returns matches in the same
		/// order they were added.
		/// </summary>
		public void Add(ClassElement element)
		{
			_Classes.Add(element);
		}

		public void Clear()
		{
			_Classes.Clear();
		}

		/// <summary>
		/// Each test below uses continue to drop the element at the first criterion it fails, so an
		/// element is added to al only if it passes every check.
		/// </summary>
		public ClassElement[] SearchElements()
		{
			ArrayList	al	=	new ArrayList(_Classes.Count);
			foreach(ClassElement element in _Classes)
			{
				// An empty string turns this text filter off. When a regex is set, a regex match
				// is used and _DjName only switches the filter on. Without a regex, the names must
				// be exactly equal. Place and Comment follow the same pattern.
				if(_DjName != "")
				{ 
					if(_DjNameRegex == null)
					{
						if(element.DjName != _DjName) continue; 
					}
					else
					{
						if(! _DjNameRegex.IsMatch(element.DjName)) continue;
					}
				}

				if(_Place != "")
				{ 
					if(_PlaceRegex == null)
					{
						if(element.Place != _Place) continue; 
					}
					else
					{
						if(! _PlaceRegex.IsMatch(element.Place)) continue;
					}
				}

				if(_Comment != "")
				{ 
					if(_CommentRegex == null)
					{
						if(element.Comment != _Comment) continue; 
					}
					else
					{
						if(! _CommentRegex.IsMatch(element.Comment)) continue;
					}
				}

				// The element passes if SP is enabled and the element is single play, or DP is
				// enabled and it is double play. If both flags are false, every element is dropped
				// here.
				if(! (_PlayStyleSp && element.PlayStyle.Value == (int) PlayStyle.Type.SinglePlay))
				{ 
					if(! _PlayStyleDp) continue;
					if(element.PlayStyle.Value != (int) PlayStyle.Type.DoublePlay) continue;
				}

				// Double play elements are compared two steps higher: a DP element whose
				// Class.Value is 5 is tested as 7 against _Class.Value.
				int	classValue	=	element.Class.Value;
				if(element.PlayStyle.Value == (int) PlayStyle.Type.DoublePlay) classValue += 2;
				// Condition values without a case here, such as NotSpecified, leave the class
				// unfiltered.
				switch(_ClassCondition.Value)
				{
				case Condition.Type.Equal:
					if(classValue != _Class.Value) continue;
					break;
				case Condition.Type.Above:
					if(classValue < _Class.Value) continue;
					break;
				case Condition.Type.Below:
					if(classValue > _Class.Value) continue;
					break;
				}

				// Above and Below include the bound: with _Rate 80, Above keeps 80 and anything
				// higher, and Below keeps 80 and anything lower.
				switch(_RateCondition.Value)
				{
				case Condition.Type.Equal:
					if(element.Rate != _Rate) continue;
					break;
				case Condition.Type.Above:
					if(element.Rate < _Rate) continue;
					break;
				case Condition.Type.Below:
					if(element.Rate > _Rate) continue;
					break;
				}

				// Areas support only Equal and NotEqual; any other condition value leaves this
				// filter off.
				switch(_AreaCondition.Value)
				{
				case Condition.Type.Equal:
					if(element.Area != _Area) continue;
					break;
				case Condition.Type.NotEqual:
					if(element.Area == _Area) continue;
					break;
				}

				switch(_PlaceAreaCondition.Value)
				{
				case Condition.Type.Equal:
					if(element.PlaceArea != _PlaceArea) continue;
					break;
				case Condition.Type.NotEqual:
					if(element.PlaceArea == _PlaceArea) continue;
					break;
				}

				// A DateTime with zero ticks, its default value, counts as unset. Bit 1 means a
				// start date is set and bit 2 an end date, and both bounds are inclusive. With
				// only DateTo set the value is 2, so only the end date is checked.
				switch((_DateFrom.Ticks == 0 ? 0 : 1) | (_DateTo.Ticks == 0 ? 0 : 2))
				{
				case 1:
					if(element.Date < _DateFrom) continue;
					break;
				case 2:
					if(element.Date > _DateTo) continue;
					break;
				case 3:
					if(element.Date < _DateFrom || element.Date > _DateTo) continue;
					break;
				}

				al.Add(element);
			}

			// Copies into a typed array. No matches gives a zero-length array, not null.
			ClassElement[]	ret	=	new ClassElement[al.Count];
			if(ret.Length > 0) al.CopyTo(ret);
			return ret;
		}

		/// <summary>
		/// Each active criterion adds a label, its value, and two trailing spaces. "(正)" is
		/// appended when the text criterion uses a regex, and the condition type is shown in
		/// brackets.
		/// </summary>
		public string GetConditionString()
		{
			string	ret	=	"";
			if(_DjName != "")
			{
				ret += "DJ Name：";
				ret += _DjName;
				ret += (_DjNameRegex != null) ? "(正)" : "";
				ret += "  ";
			}
			if(_Place != "")
			{
				ret += "店舗：";
				ret += _Place;
				ret += (_PlaceRegex != null)  ? "(正)" : "";
				ret += "  ";
			}
			if(_Comment != "")
			{
				ret += "コメント：";
				ret += _Comment;
				ret += (_CommentRegex != null)  ? "(正)" : "";
				ret += "  ";
			}
			// Uses the same bitmask as the search: 1 for SP, 2 for DP, 3 for both. With both flags
			// off, no play style text is added.
			switch((_PlayStyleSp ? 1 : 0) | (_PlayStyleDp ? 2 : 0))
			{
			case 1: ret += "SP  "; break;
			case 2: ret += "DP  "; break;
			case 3: ret += "SP/DP  "; break;
			}
			if(_ClassCondition.Value != Condition.Type.NotSpecified) 
			{
				ret += "段位：";
				// The class is always formatted as single play, whatever play style flags are set.
				ret += _Class.ToString(new PlayStyle((int) PlayStyle.Type.SinglePlay));
				ret += " [";
				ret += _ClassCondition.ToString();
				ret += "]  ";
			}
			if(_RateCondition.Value != Condition.Type.NotSpecified)
			{
				ret += "達成率：";
				ret += _Rate.ToString();
				ret += " [";
				ret += _RateCondition.ToString();
				ret += "]  ";
			}
			if(_AreaCondition.Value != Condition.Type.NotSpecified)
			{
				ret += "所属エリア：";
				ret += _Area;
				ret += " [";
				ret += _AreaCondition.ToString();
				ret += "]  ";
			}
			if(_PlaceAreaCondition.Value != Condition.Type.NotSpecified)
			{
				ret += "店舗エリア：";
				ret += _PlaceArea;
				ret += " [";
				ret += _PlaceAreaCondition.ToString();
				ret += "]  ";
			}
			// The dates are chosen with the same zero-tick mask as SearchElements and are printed
			// as month/day only, without the year.
			switch((_DateFrom.Ticks == 0 ? 0 : 1) | (_DateTo.Ticks == 0 ? 0 : 2))
			{
			case 1:
				ret += "取得日：" + _DateFrom.ToString("MM/dd") + "以降  ";
				break;
			case 2:
				ret += "取得日：" + _DateTo.ToString("MM/dd") + "以前  ";
				break;
			case 3:
				ret += "取得日：";
				ret += _DateFrom.ToString("MM/dd");
				ret += "～";
				ret += _DateTo.ToString("MM/dd");
				ret += "  ";
				break;
			}
			// If no criterion is active, the result is "なし" (none) instead of an empty string.
			if(ret == "") return "なし";
			return ret;
		}
	}
}
