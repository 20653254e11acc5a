/*
 * Defines an abstract class-data getter with an optional progress callback, plus a factory that
 * maps a version name to a concrete getter.
 */
using System;

namespace ZenvaTra
{
	public abstract class ClassGetter
	{
		private GetterProgress	_GetterProgress	=	null;

		public ClassGetter()
		{
		}

		public GetterProgress GetterProgress
		{
			get
			{
				return _GetterProgress;
			}
			set
			{
				_GetterProgress = value;
			}
		}

		protected bool CallProgress(PlayStyle playStyle, IIDXClass iidxClass, int gotCount)
		{
			// With no callback set, this returns true, so subclasses treat a missing callback like
			// one that returned true.
			if(_GetterProgress == null) return true;
			return _GetterProgress(playStyle, iidxClass, gotCount);

		}

		public abstract ClassElement[] Get(PlayStyle playStyle, IIDXClass iidxClass);
	}

	public class ClassGetterFactory
	{
		public ClassGetterFactory()
		{
		}

		public ClassGetter Create(string getterName)
		{
			switch(getterName)
			{
			case "SIRIUS":
				return new SiriusClassGetter();
			default:
				// Any name other than "SIRIUS" throws, including null.
				throw new ArgumentException("Invalid getter name. [" + getterName + "]");
			}
		}
	}
}
