/*
 * Downloads a paged HTML ranking listing for one play style and class, turns each table row into a
 * ClassElement and returns them all as one array. Get builds the query from the two values and
 * fetches pages starting at page 0. After each page, ParseHtml appends the parsed rows to a shared
 * ArrayList and reports the row count and the page number taken from a "next" link. Paging stops
 * on a 404, on a page with no rows, or when no next link is found. CallProgress receives the
 * running total between pages.
 */
using System;

namespace ZenvaTra
{
	public struct PlayStyle
	{
		public enum Type
		{
			SinglePlay = 0,
			DoublePlay = 1,
		}

		public int Value;
		
		public PlayStyle(int value)
		{
			this.Value = value;
		}
		
		/// <summary>
		/// Only values 0 and 1 have text forms; any other Value yields an empty string.
		/// </summary>
		public override string ToString()
		{
			switch (this.Value) {
				case 0:
					return "SP";
				case 1:
					return "DP";
			}
			return "";
		}
	}
	
	public class SiriusClassGetter : ClassGetter
	{
		System.Text.RegularExpressions.Regex _regexStartTable = new System.Text.RegularExpressions.Regex(@"[ \t]*<[ \t]*table.*>[ \t]*");
		System.Text.RegularExpressions.Regex _regexEndTable = new System.Text.RegularExpressions.Regex(@"[ \t]*</table>[ \t]*");
		System.Text.RegularExpressions.Regex _regexStartTr = new System.Text.RegularExpressions.Regex(@"[ \t]*<tr>[ \t]*");
		System.Text.RegularExpressions.Regex _regexEndTr = new System.Text.RegularExpressions.Regex(@"[ \t]*</tr>[ \t]*");
		/// <summary>
		/// Expects one cell per line; the greedy prefix makes group 1 the text after the last
		/// '&gt;' before the final &lt;/td&gt;, so "&lt;td&gt;85％&lt;/td&gt;" gives "85％".
		/// </summary>
		System.Text.RegularExpressions.Regex _regexCell = new System.Text.RegularExpressions.Regex(@"[ \t]*<td.*>(.*)</td>[ \t]*");
		/// <summary>
		/// The date cell is "MM/dd HH:mm" with no year.
		/// </summary>
		System.Text.RegularExpressions.Regex _regexDate = new System.Text.RegularExpressions.Regex(@"^([0-9]{2})/([0-9]{2}) ([0-9]{2}):([0-9]{2})$");
		/// <summary>
		/// The greedy first group splits at the last " / ".
		/// </summary>
		System.Text.RegularExpressions.Regex _regexPlace = new System.Text.RegularExpressions.Regex(@"^(.+) / (.+)");
		/// <summary>
		/// Matches the anchor whose image alt is 次へ and captures its page number.
		/// </summary>
		System.Text.RegularExpressions.Regex _regexNextPage = new System.Text.RegularExpressions.Regex(@"^[ \t]*<a href='class_show.php\?.+page=([0-9]+)'><img.+alt=\""次へ\"".*/></a>[ \t]*");
		
		public SiriusClassGetter() {}
		
		public override ClassElement[] Get(PlayStyle playStyle, IIDXClass iidxClass)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList(30000);
			ClassElement[] result = null;
			int pageNo = 0;
			int itemCount = 0;
			int totalItemCount = 0;
			string url = @"http://www.konami.jp/bemani/bm2dx/bm2dx17/ranking/class_show.php";
			url += "?type=" + playStyle.Value.ToString();
			url += "&class=" + iidxClass.Value.ToString();
			string html;
			System.Text.Encoding encode = System.Text.Encoding.GetEncoding("euc-jp");
			while(true) {
				// pageNo starts at 0 and is then replaced by the number parsed from the previous
				// page's next link.
				string tmpUrl = url + "&page=" + pageNo.ToString();
				System.Net.HttpWebRequest httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(tmpUrl);
				System.Net.HttpWebResponse httpWebResponse;
				try {
					httpWebResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
				}
				catch (System.Net.WebException e) {
					// A WebException that still carries an HTTP response, such as a 404, is
					// handled as a normal response so its status can be checked; one without a
					// response is rethrown.
					httpWebResponse = e.Response as System.Net.HttpWebResponse;
					if (httpWebResponse == null) {
						throw;
					}
				}
				System.Net.HttpStatusCode statusCode = httpWebResponse.StatusCode;
				// A 404 ends paging and keeps the rows gathered so far.
				if (statusCode.Equals(System.Net.HttpStatusCode.NotFound)) {
					httpWebResponse.Close();
					break;
				}
				// Any other non-200 status throws, and the collected rows are lost.
				if (!statusCode.Equals(System.Net.HttpStatusCode.OK)) {
					throw (new System.Exception());
				}
				System.IO.Stream responseStream = httpWebResponse.GetResponseStream();
				System.IO.StreamReader sr = new System.IO.StreamReader(responseStream, encode);
				
				html = sr.ReadToEnd();
				
				sr.Close();
				responseStream.Close();
				httpWebResponse.Close();
				
				sr = null;
				responseStream = null;
				httpWebResponse = null;
				httpWebRequest = null;
				
				ParseHtml(playStyle, iidxClass, html, list, out itemCount, out pageNo);
				totalItemCount += itemCount;
				
				// Stops on an empty page or when no next link was found (-1).
				if (itemCount == 0 || pageNo == -1) {
					break;
				}
				
				// Only pages that lead to another fetch are reported, so the final page's total
				// never reaches CallProgress.
				CallProgress(playStyle, iidxClass, totalItemCount);
			}
			
			result = new ClassElement[list.Count];
			list.CopyTo(result);
			
			return result;
		}
		
		void ParseHtml(PlayStyle playStyle, IIDXClass iidxClass, string html, System.Collections.ArrayList list, out int count, out int nextPageNo)
		{
			// Every parsed date gets this fixed year because the cell has none.
			const int year = 2010;
			System.IO.StringReader sr = new System.IO.StringReader(html);
			
			count = 0;
			// Stays -1 unless a next link is found after the table.
			nextPageNo = -1;
			
			string line;
			// Skips to the rank_area marker; if it is absent the page yields zero rows, which ends
			// paging in Get.
			for ( ; (line = sr.ReadLine()) != null ; ) {
				if (line.IndexOf(@"<div id=""rank_area"">") != -1) {
					break;
				}
			}
			if (line == null) return;
			
			for ( ; (line = sr.ReadLine()) != null ; ) {
				if (_regexStartTable.IsMatch(line)) {
					break;
				}
			}
			if (line == null) return;
			
			for ( ; (line = sr.ReadLine()) != null && !_regexEndTable.IsMatch(line) ; ) {
				if (_regexStartTr.IsMatch(line)) {
					int cellNo = 0;
					string cell;
					System.Text.RegularExpressions.Match match;
					ClassElement elem = new ClassElement();
					// Lines that do not match the cell pattern are skipped without advancing
					// cellNo.
					for ( ; (line = sr.ReadLine()) != null && !_regexEndTr.IsMatch(line) ; ) {
						match = _regexCell.Match(line);
						if (match.Success) {
							cell = match.Groups[1].Value;
							switch (cellNo) {
								case 0:
									// The name cell must have at least three characters or
									// Substring throws; &nbsp; is removed and &amp; becomes &.
									cell = cell.Substring(3);
									cell = cell.Replace("&nbsp;", "");
									cell = cell.Replace("&amp;", "&");
									elem.DjName = cell;
									break;
								case 1:
									// Strips the full-width percent sign, so "85％" parses to 85;
									// any other leftover text makes uint.Parse throw.
									cell = cell.Replace("％", "");
									elem.Rate = uint.Parse(cell);
									break;
								case 2:
									match = _regexDate.Match(cell);
									if (match.Success) {
										// Groups map to month, day, hour and minute, and seconds
										// are 0; if there is no match, Date keeps its default.
										System.DateTime dt = new System.DateTime(year, int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value), int.Parse(match.Groups[3].Value), int.Parse(match.Groups[4].Value), 0);
										elem.Date = dt;
									}
									break;
								case 3:
									elem.Area = cell;
									break;
								case 4:
									// "A / B" sets PlaceArea "A" and Place "B"; without the
									// separator, PlaceArea is empty and Place is the whole cell.
									match = _regexPlace.Match(cell);
									if (match.Success) {
										elem.PlaceArea = match.Groups[1].Value;
										elem.Place = match.Groups[2].Value;
									}
									else {
										elem.PlaceArea = "";
										elem.Place = cell;
									}
									break;
								case 5:
									elem.Comment = cell;
									break;
								default:
									break;
							}
							cellNo ++;
						}
					}
					// Rows with fewer than four matched cells are dropped; fields of cells that
					// are not present keep their defaults.
					if (cellNo >= 4) {
						count ++;
						elem.Class = iidxClass;
						elem.PlayStyle = playStyle;
						list.Add(elem);
					}
				}
			}
			
			{
				System.Text.RegularExpressions.Match match;
			
				// Scans the rest of the page after the table for the next-page link.
				while ((line = sr.ReadLine()) != null) {
					match = _regexNextPage.Match(line);
					if (match.Success) {
						nextPageNo = int.Parse(match.Groups[1].Value);
						break;
					}
				}
			}
		}

	}
	
	public delegate bool GetterProgress(PlayStyle playStyle, IIDXClass iidxClass, int gotCount);

}
