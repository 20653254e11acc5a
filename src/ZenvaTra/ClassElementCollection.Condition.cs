/*
 * Resets the collection's search filters to an unset state: empty text with no regex, both play
 * styles allowed, and each comparison condition marked as not specified.
 */
using System;

namespace ZenvaTra
{
	public sealed partial class ClassElementCollection
	{
		public void InitCondition()
		{
			_DjName				=	"";
			_DjNameRegex		=	null;
			_PlayStyleSp		=	true;
			_PlayStyleDp		=	true;
			_Rate				=	0;
			_RateCondition		=	new Condition(Condition.Type.NotSpecified);
			_Class				=	new IIDXClass(0);
			_ClassCondition		=	new Condition(Condition.Type.NotSpecified);

			_Area				=	"";
			_AreaCondition		=	new Condition(Condition.Type.NotSpecified);
			_PlaceArea			=	"";
			_PlaceAreaCondition	=	new Condition(Condition.Type.NotSpecified);

			// Both date bounds become zero ticks, which equals DateTime.MinValue.
			_DateFrom			=	new DateTime(0);
			_DateTo				=	new DateTime(0);

			_Place				=	"";
			_PlaceRegex			=	null;

			_Comment			=	"";
			_CommentRegex		=	null;
		}
	}
}
