/*
 * A plain mutable record that carries one fetched entry. It holds a DJ name, play style, class,
 * rate, date, three location strings and a comment. ClassGetter.Get returns arrays of it, and
 * GetterDialog copies each one into a ClassElementCollection.
 */
using System;

namespace ZenvaTra
{
	public sealed class ClassElement
	{
		private string				_DjName;
		private PlayStyle			_PlayStyle;
		private IIDXClass			_Class;
		/// <summary>
		/// Unsigned, so a rate can never be negative.
		/// </summary>
		private uint				_Rate;
		private DateTime			_Date;

		/// <summary>
		/// Area, PlaceArea, Place and Comment are plain strings with no validation, and they stay
		/// null until set.
		/// </summary>
		private string				_Area;
		private string				_PlaceArea;
		private string				_Place;

		private string				_Comment;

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

		public PlayStyle PlayStyle
		{
			get
			{
				return _PlayStyle;
			}

			set
			{
				_PlayStyle = value;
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

		public DateTime Date
		{
			get
			{
				return _Date;
			}

			set
			{
				_Date = value;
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
	}
}
