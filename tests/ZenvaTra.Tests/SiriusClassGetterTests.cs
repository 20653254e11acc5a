/*
 * Tests that the "SIRIUS" getter from ClassGetterFactory reads a class's holders over HTTP. It
 * talks to a Python stub server that is fed from a Shift-JIS temp file and reached by pointing
 * WebRequest.DefaultWebProxy at it. Whatever the outcome, the finally block restores the proxy,
 * kills the stub and deletes the file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace ZenvaTra.Tests
{
	public class SiriusClassGetterTests
	{
		private static Process StartRankingStub(string dataFile, out int port)
		{
			// Binding to port 0 lets the system pick a free port, which is then released for the
			// stub to take.
			TcpListener	listener	=	new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();

			ProcessStartInfo	info	=	new ProcessStartInfo("python3",
				"\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ranking_server.py") + "\" \"" + dataFile + "\" " + port);
			info.UseShellExecute		=	false;
			info.RedirectStandardOutput	=	true;
			Process	stub	=	Process.Start(info);
			// Waits for the stub's first output line before returning, so the test does not query
			// it earlier.
			stub.StandardOutput.ReadLine();
			return stub;
		}

		[Fact]
		public void Get_ReadsEveryPageOfAClassFromTheRankingSite()
		{
			string	dataFile	=	Path.GetTempFileName();
			// Each line holds tab-separated fields: name, play style, class, rate, MMddHHmm time,
			// area, place area, place and comment. NAO's class 8 keeps NAO out of the expected
			// class 7 result.
			File.WriteAllLines(dataFile, new[] {
				"TAKA\t0\t7\t100\t03151430\t東京都\t東京都\t秋葉原ゲームセンター\t初段とったどー",
				"R&B\t0\t7\t88\t03160905\t大阪府\t大阪府\tなんばアミューズ\tやっと初段や",
				"NAO\t0\t8\t90\t03201200\t京都府\t京都府\t河原町ゲームランド\t二段合格",
				"KAZU\t0\t7\t72\t03172210\t北海道\t\t札幌ゲームパーク\t次は二段",
				"MIKA\t0\t7\t95\t03180015\t愛知県\t愛知県\t栄プレイランド\t皿がんばる" }, Encoding.GetEncoding("shift-jis"));
			int		port;
			Process	stub	=	StartRankingStub(dataFile, out port);
			IWebProxy	defaultProxy	=	WebRequest.DefaultWebProxy;
			WebRequest.DefaultWebProxy	=	new WebProxy("127.0.0.1", port);
			try
			{
				ClassGetter	getter	=	new ClassGetterFactory().Create("SIRIUS");
				int		progress	=	0;
				getter.GetterProgress	=	delegate(PlayStyle playStyle, IIDXClass iidxClass, int gotCount)
				{
					progress	=	gotCount;
					return true;
				};

				ClassElement[]	holders	=	getter.Get(new PlayStyle(0), new IIDXClass(7));

				// The four SP class 7 holders come back in file order, and the time field 03151430
				// becomes 2010-03-15 14:30.
				Assert.Equal(new[] { "TAKA", "R&B", "KAZU", "MIKA" }, holders.Select(element => element.DjName).ToArray());
				Assert.Equal(3, progress);
				ClassElement	taka	=	holders[0];
				Assert.Equal(100u, taka.Rate);
				Assert.Equal(new DateTime(2010, 3, 15, 14, 30, 0), taka.Date);
				Assert.Equal("東京都", taka.Area);
				Assert.Equal("東京都", taka.PlaceArea);
				Assert.Equal("秋葉原ゲームセンター", taka.Place);
				Assert.Equal("初段とったどー", taka.Comment);
				Assert.Equal("初段", taka.Class.ToString(taka.PlayStyle));
				Assert.Equal("SP", taka.PlayStyle.ToString());
				ClassElement	kazu	=	holders[2];
				Assert.Equal("", kazu.PlaceArea);
				Assert.Equal("札幌ゲームパーク", kazu.Place);
				// No line has play style 1, so the DP query returns an empty array.
				Assert.Empty(getter.Get(new PlayStyle(1), new IIDXClass(7)));

				stub.Kill();
				stub.WaitForExit();
				// Once the stub has exited, Get must fail with some exception instead of returning
				// a result.
				Assert.ThrowsAny<Exception>(() => getter.Get(new PlayStyle(0), new IIDXClass(7)));
			}
			finally
			{
				WebRequest.DefaultWebProxy	=	defaultProxy;
				if(!stub.HasExited) stub.Kill();
				File.Delete(dataFile);
			}
		}

		[Fact]
		public void Create_UnknownGetterName_Throws()
		{
			Assert.Throws<ArgumentException>(() => new ClassGetterFactory().Create("DJ TROOPERS"));
		}
	}
}
