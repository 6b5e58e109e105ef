using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// Mono's Windows Forms walks the windows under the pointer while it holds the X server, and loops
// for ever, with every X client stuck, when another process's window goes away during the walk.
// The box that a test shows and the one that a window-mode run shows must not meet, so the tests
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rockabilly.Tests
{
	/// <summary>
	/// Runs Cartography as its own process under mono, as a user would: it keeps its options in
	/// static fields, so every run needs a fresh process.
	/// </summary>
	public class CartographyTests : IDisposable
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string tree;
		private readonly string map;

		public CartographyTests()
		{
			tree = Path.Combine(root, "tree");
			map = Path.Combine(root, "map.html");
		}

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		/// <summary>  Make a file, and the folders above it, under the tree.</summary>
		private void makeFile(string relativePath)
		{
			string path = Path.Combine(tree, relativePath);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, "x");
		}

		/// <summary>  Run Cartography to its end and return what it printed.</summary>
		private string run(params string[] args)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cartography.exe")
				+ "\" \"" + string.Join("\" \"", args) + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using(Process cartography = Process.Start(info))
			{
				string output = cartography.StandardOutput.ReadToEnd();
				cartography.WaitForExit();
				Assert.Equal(0, cartography.ExitCode);
				return output;
			}
		}

		[Fact]
		public void ConsoleModeMapsTheTreeAsNestedLinks()
		{
			makeFile("a.txt");
			makeFile("sub/b.txt");
			makeFile(".secret.txt");
			run(tree, map, "-console");
			string html = File.ReadAllText(map);
			Assert.Contains("<b><li><a href=\"file://" + tree + "\">tree</a></b>", html);
			Assert.Contains("<li><a href=\"file://" + tree + "/a.txt\">a.txt</a>", html);
			Assert.Matches("<a href=\"file://" + tree + "/sub\">sub</a></b>\\s*<ol>\\s*<li><a href=\"file://"
				+ tree + "/sub/b.txt\">b.txt</a>\\s*</ol>\\s*</ol>", html);
			Assert.DoesNotContain(".secret", html);
			Assert.Contains("Created by a Shareware Copy", html);
			Assert.EndsWith("</html>", html);
		}

		[Theory]
		[InlineData("-h")]
		[InlineData("-bogus")]
		[InlineData("-font")]
		public void UsageIsPrintedInsteadOfAMap(string badSwitch)
		{
			makeFile("a.txt");
			string output = run("-console", tree, map, badSwitch);
			Assert.Contains("Usage:\r\nCartography <Root of Subtree> [Output FileName]", output);
			Assert.False(File.Exists(map));
		}

		[Fact]
		public void WindowModeMapsWithRelativeLinks()
		{
			makeFile("sub/b.txt");
			run(tree, map, "-relative");
			string html = File.ReadAllText(map);
			Assert.Contains("<li><a href=\"/sub/b.txt\">b.txt</a>", html);
			Assert.EndsWith("</html>", html);
		}

		[Fact]
		public void ProgressEndsAtOneHundredPercentWhenFilesComeBeforeFolders()
		{
			// Each folder lists its entries in the file system's own order; with six files and
			// one folder in each of four folders, some file comes before its folder's subfolder.
			for(int folder = 0; folder < 4; folder++)
			{
				for(int file = 0; file < 6; file++) makeFile("d" + folder + "/f" + file + ".txt");
				makeFile("d" + folder + "/inner/g.txt");
			}
			MatchCollection percentages = Regex.Matches(run(tree, map, "-console"), @"\] (-?\d+)%");
			Assert.Equal("100", percentages[percentages.Count - 1].Groups[1].Value);
		}

		[Theory]
		[InlineData("", "pic.png", false)]
		[InlineData("-font Verdana -bgdir bg", "bg/pic.png", true)]
		public void StyleAndBackgroundFollowTheirSwitches(string switches, string background, bool fontGiven)
		{
			makeFile("a.txt");
			string[] args = (tree + " " + map + " -console -bgimage pic.png " + switches).Trim().Split(' ');
			run(args);
			string html = File.ReadAllText(map);
			Assert.Contains(" background=\"" + background + "\"", html);
			Assert.Contains("\ttext-decoration:none;\r\n", html);
			Assert.DoesNotContain(Rockabilly.Collectioneer.Cartography.UNSET, html);
			Assert.Equal(fontGiven ? 2 : 0, Regex.Matches(html, "\tfont-family:Verdana;\r\n").Count);
		}
	}
}
