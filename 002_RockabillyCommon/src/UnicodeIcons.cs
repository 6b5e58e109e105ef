using System;

namespace Rockabilly.Common.UnicodeIcons {
	/// <summary>
	/// Console text dressed with Unicode icons,
	/// frames, dividers and bars.
	/// </summary>
	public class UnicodeIcons
	{
		/// <summary>
		/// The kinds of line that Divider draws.
		/// </summary>
		public enum DividerTypes { NARROW, WIDE };

		/// <summary>
		/// The text in spaced capitals between two stars.
		/// </summary>
		public static string Banner(string text) {
			return "★ " + string.Join(" ", text.ToUpper().ToCharArray()) + " ★";
		}

		/// <summary>
		/// A frame drawn around text of one or more lines.
		/// </summary>
		public static string WrapperBox(string text) {
			return WordBox(text, 1);
		}

		/// <summary>
		/// A frame drawn around the text, with padding spaces on each side of every line.
		/// </summary>
		public static string WordBox(string text, int padding) {
			string[] lines = text.Replace("\r\n", "\n").Split('\n');
			int width = 0;
			foreach (string line in lines) width = Math.Max(width, line.Length);
			string pad = new string(' ', padding);
			string edge = new string('═', width + 2 * padding);
			string box = "╔" + edge + "╗";
			foreach (string line in lines)
				box += "\r\n║" + pad + line.PadRight(width) + pad + "║";
			return box + "\r\n╚" + edge + "╝";
		}

		/// <summary>
		/// The text behind a warning sign.
		/// </summary>
		public static string ExclaimIcon(string text) {
			return "⚠ " + text;
		}

		/// <summary>
		/// The text behind a stop sign.
		/// </summary>
		public static string StopSign(string text) {
			return "⛔ " + text;
		}

		/// <summary>
		/// The text behind a bullet, not indented.
		/// </summary>
		public static string BulletLine(string text) {
			return BulletLine('•', 0, text);
		}

		/// <summary>
		/// The text behind the given bullet, indented by that many spaces.
		/// </summary>
		public static string BulletLine(char bullet, int indent, string text) {
			return new string(' ', indent) + bullet + " " + text;
		}

		/// <summary>
		/// A narrow dividing line.
		/// </summary>
		public static string Divider() {
			return Divider(DividerTypes.NARROW);
		}

		/// <summary>
		/// A dividing line of the given kind: WIDE is a long double line.
		/// </summary>
		public static string Divider(DividerTypes type) {
			return type == DividerTypes.WIDE ? new string('═', 70) : new string('─', 40);
		}

		/// <summary>
		/// A bar of cells filled in proportion to a fraction in [0, 1], then its percentage.
		/// It ends with a carriage return, so the next bar or frame written to the console
		/// redraws the same line. A fraction past either end draws an empty or a full bar
		/// and NaN an empty one; the percentage shows the fraction as it is.
		/// </summary>
		public static string ProgressIndicator(int cells, double fraction) {
			if (double.IsNaN(fraction)) fraction = 0;
			int filled = (int)Math.Round(Math.Max(0, Math.Min(1, fraction)) * cells);
			return "[" + new string('█', filled) + new string('░', cells - filled) + "] "
				+ Math.Round(fraction * 100) + "%\r";
		}

		/// <summary>
		/// A bar of cells filled in proportion to a percentage in [0, 100], then the percentage.
		/// </summary>
		public static string ProgressIndicator(int cells, int percentage) {
			return ProgressIndicator(cells, percentage / 100.0);
		}

		/// <summary>
		/// A spinner for work whose length is not known.
		/// </summary>
		public class WorkingIndicator
		{
			/// <summary>
			/// The console part of every frame: a word padded to 11 characters.
			/// </summary>
			private const string CONSOLE_PART = "Working... ";
			private const string FIGURES = "◐◓◑◒";
			private int figure = 0;

			/// <summary>
			/// The next frame: the console part, then the spinner's next figure and a carriage
			/// return, so the next frame or bar written to the console redraws the same line.
			/// </summary>
			public string nextFrame() {
				string frame = CONSOLE_PART + FIGURES[figure] + "\r";
				figure = (figure + 1) % FIGURES.Length;
				return frame;
			}
		}
	}
}
