namespace Rockabilly.Common.ConsoleColorSystem {
	/// <summary>
	/// Console colours by their Windows console colour numbers.
	/// </summary>
	public class ConsoleColorSystem
	{
		/// <summary>
		/// Sets the console's text colour from a Windows console colour number
		/// (9 is bright blue, 15 white), the numbers that System.ConsoleColor uses.
		/// </summary>
		public static void SetColor(int color) {
			System.Console.ForegroundColor = (System.ConsoleColor)color;
		}
	}
}
