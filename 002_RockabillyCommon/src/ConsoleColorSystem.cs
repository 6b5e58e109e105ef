namespace Rockabilly.Common.ConsoleColorSystem {
	/// <summary>
	/// The console's colours.
	/// </summary>
	public class ConsoleColorSystem
	{
		/// <summary>
		/// Sets the console's text colour.
		/// </summary>
		public static void SetColor(System.ConsoleColor color) {
			System.Console.ForegroundColor = color;
		}
	}
}
