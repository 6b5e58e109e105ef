/*
 * Checks the shared helpers through their output: the SliderBox's opacity and title text while
 * shown, how ProgressIndicator fills cells by a clamped fraction yet prints the raw percentage,
 * and how the spinner cycles its figures behind an 11-character prefix.
 */
using System.Linq;
using Rockabilly.Common;
using Rockabilly.Common.UnicodeIcons;
using Xunit;

namespace Rockabilly.Tests
{
	public class RockabillyCommonTests
	{
		[Fact]
		public void SliderBoxShowsWorkAndProgressInItsTitle()
		{
			using(SliderBox box = new SliderBox())
			{
				box.Show();
				Assert.Equal(0.8, box.Opacity, 2);
				box.ShowWork();
				Assert.StartsWith("Working ", box.Text);
				box.ShowProgress(50);
				Assert.Contains("] 50%", box.Text);
				box.ShowProgress(0.25);
				Assert.Contains("████░░░░░░░░░░░░] 25%", box.Text);
				box.Close();
			}
		}

		[Theory]
		[InlineData(0.0, 0, "0")]
		[InlineData(0.5, 5, "50")]
		[InlineData(1.0, 10, "100")]
		[InlineData(1.5, 10, "150")]
		[InlineData(-0.5, 0, "-50")]
		[InlineData(double.NaN, 0, "0")]
		public void ProgressBarFillsInProportionAndShowsThePercentage(double fraction, int filled, string percent)
		{
			// Each row traces the clamp: 1.5 fills all 10 cells yet prints 150, -0.5 fills none
			// and prints -50, and NaN becomes 0 for both.
			Assert.Equal("[" + new string('█', filled) + new string('░', 10 - filled) + "] " + percent + "%\r",
				UnicodeIcons.ProgressIndicator(10, fraction));
		}

		[Fact]
		public void SpinnerFramesTurnBehindTheSameConsolePart()
		{
			UnicodeIcons.WorkingIndicator spinner = new UnicodeIcons.WorkingIndicator();
			string[] frames = Enumerable.Range(0, 5).Select(i => spinner.nextFrame()).ToArray();
			Assert.All(frames, frame => Assert.Equal(frames[0].Substring(0, 11), frame.Substring(0, 11)));
			Assert.All(frames, frame => Assert.EndsWith("\r", frame));
			// Four figures give four distinct tails, and the index taken modulo four makes the
			// fifth frame repeat the first.
			Assert.Equal(4, frames.Take(4).Select(frame => frame.Substring(11)).Distinct().Count());
			Assert.Equal(frames[0], frames[4]);
		}
	}
}
