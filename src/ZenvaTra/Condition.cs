/*
 * Wraps a comparison kind and gives Japanese display labels for it. A default-constructed
 * Condition is NotSpecified, because that member is 0.
 */
using System;

namespace ZenvaTra
{
	public struct Condition
	{
		public enum Type
		{
			NotSpecified = 0,
			Equal,
			NotEqual,
			Above,
			Below,
		}

		public Condition.Type Value;

		public Condition(Condition.Type value)
		{
			Value = value;
		}

		public override string ToString()
		{
			switch(Value)
			{
			case Condition.Type.NotSpecified:	return "指定なし";
			case Condition.Type.Equal:			return "同値";
			case Condition.Type.NotEqual:		return "以外";
			case Condition.Type.Above:			return "以上";
			case Condition.Type.Below:			return "以下";
			// Undefined enum values, such as a cast integer, give an empty label.
			default:							return "";
			}
		}
	}
}
