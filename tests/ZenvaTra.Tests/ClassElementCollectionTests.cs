/*
 * Tests how ClassElementCollection filters six fixed class holders through its condition
 * properties, and how GetConditionString renders the active conditions. Each test builds a fresh
 * collection from Holders, sets one or more conditions and compares the DJ names that
 * SearchElements returns, in insertion order. InitCondition is called between groups of checks to
 * clear the earlier conditions, so later assertions see only the newly set ones.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ZenvaTra.Tests
{
	public class ClassElementCollectionTests
	{
		/// <summary>
		/// Builds one holder from raw values, wrapping the play style and class numbers in
		/// PlayStyle and IIDXClass; PlayStyle_SpOrDpAlone shows that 0 selects the SP holders and 1
		/// the DP ones.
		/// </summary>
		private static ClassElement Holder(string djName, int playStyle, int iidxClass, uint rate, DateTime date, string area, string placeArea, string place, string comment)
		{
			ClassElement	element	=	new ClassElement();
			element.DjName		=	djName;
			element.PlayStyle	=	new PlayStyle(playStyle);
			element.Class		=	new IIDXClass(iidxClass);
			element.Rate		=	rate;
			element.Date		=	date;
			element.Area		=	area;
			element.PlaceArea	=	placeArea;
			element.Place		=	place;
			element.Comment		=	comment;
			return element;
		}

		// SP 初段 = 7, DP 初段 = 5 (DP の値は五級から数える)
		private static ClassElementCollection Holders()
		{
			// Holders are added in date order, and every expected array follows this order. KAZU
			// has an empty PlaceArea, and TAKA and DPLOW share Area, PlaceArea and Place; the area
			// and place tests rely on both facts.
			ClassElementCollection	classes	=	new ClassElementCollection();
			classes.Add(Holder("TAKA",   0, 7, 100, new DateTime(2010, 3, 15, 14, 30, 0), "東京都", "東京都", "秋葉原ゲームセンター", "初段とったどー"));
			classes.Add(Holder("R&B",    0, 8,  88, new DateTime(2010, 3, 16,  9,  5, 0), "大阪府", "大阪府", "なんばアミューズ", "二段や"));
			classes.Add(Holder("KAZU",   0, 6,  72, new DateTime(2010, 3, 17, 22, 10, 0), "北海道", "",       "札幌ゲームパーク", "次は初段"));
			classes.Add(Holder("DPMAN",  1, 5,  93, new DateTime(2010, 3, 19, 15, 30, 0), "神奈川県", "東京都", "新宿ゲームタワー", "DP初段です"));
			classes.Add(Holder("DOUBLE", 1, 7,  70, new DateTime(2010, 3, 20, 20,  0, 0), "広島県", "広島県", "紙屋町ゲームホール", "DP三段"));
			classes.Add(Holder("DPLOW",  1, 4,  61, new DateTime(2010, 3, 21, 11,  0, 0), "東京都", "東京都", "秋葉原ゲームセンター", "DP一級"));
			return classes;
		}

		/// <summary>
		/// Reduces the search result to DJ names so the assertions compare plain string arrays,
		/// where order matters.
		/// </summary>
		private static string[] Names(ClassElementCollection classes)
		{
			return classes.SearchElements().Select(element => element.DjName).ToArray();
		}

		[Fact]
		public void Search_WithConditionsSetAsMainWindowDoes_ListsMatchesAndConditionText()
		{
			ClassElementCollection	classes	=	Holders();
			classes.DjName			=	"^D";
			classes.DjNameRegex		=	new Regex("^D");
			classes.PlayStyleSp		=	false;
			classes.Rate			=	70;
			classes.RateCondition	=	new Condition(Condition.Type.Above);

			// "^D" picks the three D names, and DP drops none of them. Rate 70 with Above keeps
			// DPMAN (93) and DOUBLE (70) but not DPLOW (61), so Above includes the boundary value.
			// The condition string marks the regex name with (正).
			Assert.Equal(new[] { "DPMAN", "DOUBLE" }, Names(classes));
			Assert.Equal("DJ Name：^D(正)  DP  達成率：70 [以上]  ", classes.GetConditionString());
		}

		[Fact]
		public void InitCondition_AfterSearch_FindsEveryHolderAndReadsSpDp()
		{
			ClassElementCollection	classes	=	Holders();
			classes.Comment			=	"DP初段です";
			classes.PlayStyleSp		=	false;
			classes.ClassCondition	=	new Condition(Condition.Type.Equal);
			classes.AreaCondition	=	new Condition(Condition.Type.NotEqual);
			classes.DateTo			=	new DateTime(2010, 3, 1);
			// DateTo before every holder's date is enough on its own to empty the result, whatever
			// the other conditions do.
			Assert.Empty(classes.SearchElements());

			classes.InitCondition();

			// InitCondition clears all of these conditions, including the cleared SP flag, so all
			// six holders return and the string shrinks to the play style part alone.
			Assert.Equal(6, classes.SearchElements().Length);
			Assert.Equal("SP/DP  ", classes.GetConditionString());
		}

		[Fact]
		public void TextConditions_MatchWholeTextOrRegex()
		{
			ClassElementCollection	classes	=	Holders();
			classes.DjName			=	"R&B";
			// Without a regex, a text condition needs the whole field to equal it: "R&B" finds
			// R&B, but "A", a substring of three names, finds none.
			Assert.Equal(new[] { "R&B" }, Names(classes));
			classes.DjName			=	"A";
			Assert.Empty(classes.SearchElements());
			classes.DjNameRegex		=	new Regex("A");
			// Once DjNameRegex is set it decides the match, so "A" now matches TAKA, KAZU and
			// DPMAN anywhere in the name.
			Assert.Equal(new[] { "TAKA", "KAZU", "DPMAN" }, Names(classes));

			classes.InitCondition();
			classes.Place			=	"秋葉原ゲームセンター";
			Assert.Equal(new[] { "TAKA", "DPLOW" }, Names(classes));
			classes.Place			=	"^札幌";
			// "^札幌" is compared as literal text until PlaceRegex is set.
			Assert.Empty(classes.SearchElements());
			classes.PlaceRegex		=	new Regex("^札幌");
			Assert.Equal(new[] { "KAZU" }, Names(classes));

			classes.InitCondition();
			classes.Comment			=	"初段";
			// No comment is exactly 初段; the regex then finds it inside the comments of TAKA, KAZU
			// and DPMAN.
			Assert.Empty(classes.SearchElements());
			classes.CommentRegex	=	new Regex("初段");
			Assert.Equal(new[] { "TAKA", "KAZU", "DPMAN" }, Names(classes));
			Assert.Equal("コメント：初段(正)  SP/DP  ", classes.GetConditionString());
		}

		[Fact]
		public void PlayStyle_SpOrDpAlone()
		{
			ClassElementCollection	classes	=	Holders();
			classes.PlayStyleDp		=	false;
			// Clearing DP leaves only the style 0 holders; clearing SP instead leaves only the
			// style 1 ones.
			Assert.Equal(new[] { "TAKA", "R&B", "KAZU" }, Names(classes));
			classes.PlayStyleSp		=	false;
			classes.PlayStyleDp		=	true;
			Assert.Equal(new[] { "DPMAN", "DOUBLE", "DPLOW" }, Names(classes));
		}

		/// <summary>
		/// Class 7 is SP 初段. DPMAN's DP 5 counts as equal to it, DOUBLE's DP 7 as above and DPLOW's
		/// DP 4 as below. Above and Below both include equal holders, so TAKA and DPMAN appear in
		/// every case.
		/// </summary>
		[Theory]
		[InlineData(Condition.Type.Equal, new[] { "TAKA", "DPMAN" })]
		[InlineData(Condition.Type.Above, new[] { "TAKA", "R&B", "DPMAN", "DOUBLE" })]
		[InlineData(Condition.Type.Below, new[] { "TAKA", "KAZU", "DPMAN", "DPLOW" })]
		public void Class_ComparesSpAndDpHoldersOnTheSameScale(Condition.Type condition, string[] expected)
		{
			ClassElementCollection	classes	=	Holders();
			classes.Class			=	new IIDXClass(7);
			classes.ClassCondition	=	new Condition(condition);
			Assert.Equal(expected, Names(classes));
		}

		/// <summary>
		/// With 88, R&amp;B appears in all three cases because Above and Below include equal rates.
		/// TAKA 100 and DPMAN 93 are above; KAZU 72, DOUBLE 70 and DPLOW 61 are below.
		/// </summary>
		[Theory]
		[InlineData(Condition.Type.Equal, new[] { "R&B" })]
		[InlineData(Condition.Type.Above, new[] { "TAKA", "R&B", "DPMAN" })]
		[InlineData(Condition.Type.Below, new[] { "R&B", "KAZU", "DOUBLE", "DPLOW" })]
		public void Rate_EqualAboveBelow(Condition.Type condition, string[] expected)
		{
			ClassElementCollection	classes	=	Holders();
			classes.Rate			=	88;
			classes.RateCondition	=	new Condition(condition);
			Assert.Equal(expected, Names(classes));
		}

		[Fact]
		public void AreaAndPlaceArea_EqualOrNotEqual()
		{
			ClassElementCollection	classes	=	Holders();
			classes.Area			=	"東京都";
			classes.AreaCondition	=	new Condition(Condition.Type.Equal);
			Assert.Equal(new[] { "TAKA", "DPLOW" }, Names(classes));
			classes.AreaCondition	=	new Condition(Condition.Type.NotEqual);
			Assert.Equal(new[] { "R&B", "KAZU", "DPMAN", "DOUBLE" }, Names(classes));

			classes.InitCondition();
			classes.PlaceArea			=	"東京都";
			classes.PlaceAreaCondition	=	new Condition(Condition.Type.Equal);
			Assert.Equal(new[] { "TAKA", "DPMAN", "DPLOW" }, Names(classes));
			classes.PlaceAreaCondition	=	new Condition(Condition.Type.NotEqual);
			// NotEqual keeps KAZU, whose empty PlaceArea differs from 東京都.
			Assert.Equal(new[] { "R&B", "KAZU", "DOUBLE" }, Names(classes));
			Assert.Equal("SP/DP  店舗エリア：東京都 [以外]  ", classes.GetConditionString());
		}

		[Fact]
		public void Date_FromToOrBoth()
		{
			ClassElementCollection	classes	=	Holders();
			classes.DateFrom		=	new DateTime(2010, 3, 18);
			// DateFrom 3/18 keeps the holders dated that day or later: DPMAN on 3/19, DOUBLE on
			// 3/20 and DPLOW on 3/21.
			Assert.Equal(new[] { "DPMAN", "DOUBLE", "DPLOW" }, Names(classes));
			Assert.Equal("SP/DP  取得日：03/18以降  ", classes.GetConditionString());

			// A zero DateTime turns the lower bound off, so only DateTo applies.
			classes.DateFrom		=	new DateTime(0);
			classes.DateTo			=	new DateTime(2010, 3, 18);
			Assert.Equal(new[] { "TAKA", "R&B", "KAZU" }, Names(classes));

			classes.DateFrom		=	new DateTime(2010, 3, 16);
			classes.DateTo			=	new DateTime(2010, 3, 18);
			// The range 3/16 to 3/18 includes R&B at 09:05 on 3/16, so the From day counts from
			// its start; TAKA on 3/15 falls outside. The string shows both dates as MM/dd joined
			// by ～.
			Assert.Equal(new[] { "R&B", "KAZU" }, Names(classes));
			Assert.Equal("SP/DP  取得日：03/16～03/18  ", classes.GetConditionString());
		}
	}
}
