using System.Drawing;
using System.Windows.Forms;

namespace Rockabilly.Common {
	/// <summary>
	/// A borderless box that comes up to MAX_OPACITY
	/// when it is shown, and that the user can drag
	/// about with the left mouse button.
	/// </summary>
	public class RockaBox : Form
	{
		/// <summary>
		/// The opacity the box takes when it is shown.
		/// </summary>
		protected double MAX_OPACITY = 1.0;

		/// <summary>
		/// Where the mouse holds the box, from its top-left corner, while a drag is on.
		/// </summary>
		private Point grip;
		private bool dragging = false;

		/// <summary>
		/// Brings the box up from the opacity it was designed with to MAX_OPACITY.
		/// </summary>
		protected override void OnLoad(System.EventArgs e) {
			Opacity = MAX_OPACITY;
			base.OnLoad(e);
		}

		/// <summary>
		/// The left button takes hold of the box. Screen coordinates are used, so the
		/// handler serves the form and each of its controls alike.
		/// </summary>
		protected void RockaBox_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button != MouseButtons.Left) return;
			grip = new Point(MousePosition.X - Left, MousePosition.Y - Top);
			dragging = true;
		}

		/// <summary>
		/// Moves the box along with the mouse while it is held.
		/// </summary>
		protected void RockaBox_MouseMove(object sender, MouseEventArgs e) {
			if (dragging)
				Location = new Point(MousePosition.X - grip.X, MousePosition.Y - grip.Y);
		}

		/// <summary>
		/// Lets go of the box.
		/// </summary>
		protected void RockaBox_MouseUp(object sender, MouseEventArgs e) {
			dragging = false;
		}
	}
}
