using System;
using System.IO;
using System.Net;
using System.Reflection;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Rockabilly.Collectioneer
{
	/// <summary>	<p>Collectioneer Cartography, the base folder mapping toolset of a data collecting,
	/// organizing, and cataloguing utility system.</p>
	/// <p>Usage:  Cartography [root of subtree] [output filename] [-numbers | -bullets]</p>
	/// <p>[-relative | -absolute] [-sort | -nosort] [-maphidden | -nohidden]
	/// [-dirsonly | -showfiles] [-bold | -nobold] [-base] [-console]</p>
	/// <p>
	/// <pre>
	/// <root of subtree>  The directory where you want Cartography to start
    ///                       mapping.
	/// [output filename]  (Optional) File to create.  Default=folder_map.html
	/// -numbers        Use a numbered list (HTML ordered list).
	/// -bullets        Use a bulleted list (HTML unordered list).
	/// -relative       Output linked paths relative to the starting directory.
	/// -absolute       Output fully qualified linked paths.
	/// -sort           Sort names of directories and files.
	/// -nosort         Unsorted list of files (OS specific).
	/// -maphidden      Include files that are marked invisible.
	/// -nohidden       Don't include invisible files.
	/// -dirsonly       Directories only.  Don't list files.
	/// -showfiles      List both files and directories.
	/// -bold	        Boldface directory names (not files).
	/// -nobold	        Don't boldface directory names.
	/// -base		Adds the HTML tag <BASE target="_top">
	/// -console	Operates in console mode without showing user interface.
	/// </pre></p>
	/// <p>Cartography traverses the subtree specified by the root of subtree on the
	/// command line and maps the subdirectories and files to an HTML file of links.</p>
	/// </summary>
	public class Cartography : Rockabilly.Common.UnicodeIcons.UnicodeIcons
	{
		internal const bool REGISTERED = false;
		public const string UNSET = "PROGRAMMING ERROR:  STRING UNINITIATED";
		/// <summary>
		/// The version comes from the executing assembly's metadata, so it changes only when the
		/// assembly version changes. The title, the credit line and the page title all take it from
		/// here.
		/// </summary>
		public static readonly string VERSION = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		/// <summary>
		/// Builds a file URL to the data folder under Program Files. Backslashes become forward
		/// slashes, and a trailing slash lets a file name be appended directly.
		/// </summary>
		public static readonly string DATA_DIR = "file://" + (System.Environment.GetEnvironmentVariable("ProgramFiles")+ "/Collectioneer Data").Replace("\\", "/") + "/";
		public static readonly string CREDITSTRING = "Cartography version " + VERSION + "  2002, 2004, 2005 Pat Sample";
		public const string TITLESTRING = "Cartography";
		public static readonly string STARTERSTRING = "<title>\r\nFolder map created by Collectioneer Cartography " + VERSION + ".\r\n</title>\r\n";
		public static readonly string UNREGISTERED_NAG = "<center><a href=\"http://www.sampleworks.example/unicodeicons/jotpage.html\"><img src=\""
			+ Cartography.DATA_DIR + "jotpage_banner_mini.gif\" border=0></a> "
			+ "<a href=\"http://www.sampleworks.example/collectioneer\"><img src=\""
			+ Cartography.DATA_DIR + "UltraName Banner.png\" border=0></a>" +
			"<br><h1>Created by a Shareware Copy of Collectioneer Cartography</h1>" +
			"<small>This message and the advertisements above only appear when you " +
			"use the shareware version of Collectioneer Cartography.<br>" +
			"Would you like them to go away?<br>" +
			"Visit <a href=\"http://sampleworks.example\">Sampleworks Website</a> to " +
			"purchase the latest version.<br><br><h3>Thank You For Trying Cartography!</h3></center>";
		public const string ENDSTRING = "\r\n</body>\r\n</html>";
		private static MapFontStyle mapFontStyle = MapFontStyle.SANSSERIF;
		/// <summary>
		/// UNSET marks a string option that no switch has set. initialize compares against it to
		/// decide whether to emit the matching body attribute.
		/// </summary>
		private static string specificFont = UNSET;
		/// <summary>
		/// Because this starts as "Black" rather than UNSET, the link, vlink and alink attributes
		/// are written unless the colour is set back to UNSET.
		/// </summary>
		private static string fontColor = "Black";
		private static string backgroundColor = UNSET;
		private static string backgroundDirectory = UNSET;
		private static string backgroundImage = UNSET;
		internal static bool start_mapping_clicked = false;
		private static bool using_gui = true;
		private static bool adding_base_tag = true;
		public const string BASETAG = "<BASE target=\"_top\">\r\n";
		public const string NUMBERSWITCH = "-numbers";
		public const string BULLETSWITCH = "-bullets";
		public const string RELATIVESWITCH = "-relative";
		public const string ABSOLUTESWITCH = "-absolute";
		public const string USAGESWITCH = "-h";
		public const string SORTSWITCH = "-sort";
		public const string NOSORTSWITCH = "-nosort";
		public const string MAPINVISIBLESWITCH = "-maphidden";
		public const string OMITINVISIBLESWITCH = "-nohidden";
		public const string DIRSONLYSWITCH = "-dirsonly";
		public const string FILESTOOSWITCH = "-showfiles";
		public const string BOLDSWITCH = "-bold";
		public const string NOBOLDSWITCH = "-nobold";
		public const string ADDBASESWITCH = "-base";
		public const string NOGUISWITCH = "-console";
		public const string NOPROGRESSSWITCH = "-hideprogress";
		public const string SWITCH_font = "-font";
		public const string SWITCH_fontColor = "-fontcolor";
		public const string SWITCH_bgDir = "-bgdir";
		public const string SWITCH_bgImage = "-bgimage";
		public const string SWITCH_bgColor = "-bgcolor";
		public const string DEFAULTOUTPUTFILE = "folder_map.html";
		private static string root_directory = Directory.GetCurrentDirectory();
		/// <summary>
		/// The number of characters cut from the front of every path when relative links are on.
		/// With 7, "C:\maps\a\b.txt" becomes "\a\b.txt".
		/// </summary>
		private static int root_directory_relative = 0;
		private static bool use_numbers = true;
		private static bool relative_map = false;
		private static bool sorting = true;
		private static bool omit_invisible_files = true;
		private static bool list_files = true;
		private static bool boldface_dirs = true;
		private static string output_filename = DEFAULTOUTPUTFILE;
		private static StreamWriter output_file = null;
		/// <summary>
		/// This is the depth of the current entry in the tree. newLine writes this many tabs, so
		/// explore raises it before recursing and lowers it afterwards.
		/// </summary>
		private static int indent_count = 0;
		private static Rockabilly.Common.UnicodeIcons.UnicodeIcons.WorkingIndicator thisWorkingIndicator = new Rockabilly.Common.UnicodeIcons.UnicodeIcons.WorkingIndicator();
		private const int PROGRESS_INDICATOR_SIZE = 70;
		/// <summary>
		/// file_count is the total used as the denominator for progress. file_index counts the
		/// entries explore has visited so far.
		/// </summary>
		private static int file_count = 0;
		private static int file_index = 0;
		private static bool tracking_progress = true;
		private static bool viewing_map = false;
		internal static DateTime expirationDate = DateTime.MaxValue; //don't expire
		private static string reg_key = @"SOFTWARE\Rockabilly\Collectioneer_3";
		private static string reg_value = Cartography.TITLESTRING;
		private static string version_reg_value = "LAST_VERSION_Cartography";
		private static bool first_run = false;


		private static Rockabilly.Common.SliderBox thisSliderBox = new Rockabilly.Common.SliderBox();

		private enum MapFontStyle{ NONE, SERIF, SANSSERIF, MONOSPACE, SPECIFIC };

		/// <summary>  Map the folder tree named on the command line, showing progress in the
		/// SliderBox unless in console mode.</summary>
		[STAThread]
		public static void Main(string[] args)
		{
			debut();
			if(!configure(args))
			{
				printUsage();
				return;
			}
			Console.Out.WriteLine(realityCheck());
			if(!initialize()) return;
			if(using_gui) thisSliderBox.Show();
			if(relative_map) root_directory_relative = root_directory.Length;
			if(tracking_progress) countFiles(new DirectoryInfo(root_directory));
			explore(root_directory);
			cleanUp();
			thisSliderBox.Close();
		}//close Main

		/// <summary>
		/// Adds every entry of each directory it reaches to file_count, which explore later uses to
		/// report progress, and recurses into the entries that are directories. It draws a spinner
		/// frame on each call.
		/// </summary>
		private static void countFiles(DirectoryInfo thisDI)
		{
			Console.Out.Write(thisWorkingIndicator.nextFrame());
			if(using_gui) thisSliderBox.ShowWork();
			FileSystemInfo[] thisFSIList = thisDI.GetFileSystemInfos();
			// Both files and subdirectories are counted, because explore advances file_index once
			// for each entry of either kind.
			file_count += thisFSIList.Length;
			try{
				DirectoryInfo thisDirInfo;
				foreach(FileSystemInfo thisFSI in thisFSIList)
				{
					thisDirInfo = thisFSI as DirectoryInfo;
					if(thisDirInfo != null) countFiles(thisDirInfo);
				}
			}catch{}
		}

		/// <summary>  Report an introductory message on the command line.</summary>
		private static void debut()
		{
			Rockabilly.Common.ConsoleColorSystem.ConsoleColorSystem.SetColor(ConsoleColor.Blue);
			Console.Out.WriteLine(WrapperBox(Banner("Sampleworks")
				+ "\r\n" + Cartography.TITLESTRING));
			Rockabilly.Common.ConsoleColorSystem.ConsoleColorSystem.SetColor(ConsoleColor.White);
			Console.Out.WriteLine(WordBox(Cartography.CREDITSTRING, 2));
			Console.Out.WriteLine(ExclaimIcon("This is the shareware version of "
				+ "Cartography."));
		}

		/// <summary>  Print a usage message specifying the program flow.</summary>
		private static void printUsage()
		{
			string output_string = "";
			output_string +=
				"Usage:" +
				"\r\n" + Assembly.GetExecutingAssembly().GetName().Name +
				" <Root of Subtree> [Output FileName] [-numbers | -bullets]" +
				"\r\n[-relative | -absolute] [-sort | -nosort] [-maphidden | -nohidden]" +
				"\r\n[-dirsonly | -showfiles] [-bold | -nobold] [-base] [-console] [-hideprogress]" +
				"\r\n[-font <Font Name>] [-fontcolor <Color Name/Code>] [-bgdir <Subdirectory>]" +
				"\r\n[-bgimage <Image Path>] [-bgcolor <Color Name/Code>]" + "\r\n";
			output_string += Divider();
			output_string +=
				"\r\n<Root of Subtree>\tThe directory where you want Cartography to begin mapping.\r\n" +
				"[Output Filename]\t(Optional) File to create. Default=folder_map.html\r\n";
			output_string += Divider(DividerTypes.WIDE) + "\r\n";
			output_string +=
				"-numbers\tUse a numbered list (HTML ordered list).\r\n" +
				"-bullets\tUse a bulleted list (HTML unordered list).\r\n" +
				"-relative\tOutput linked paths relative to the starting directory.\r\n" +
				"-absolute\tOutput fully qualified linked paths.\r\n" +
				"-sort\t\tSort names of directories and files.\r\n" +
				"-nosort\t\tUnsorted list of files (OS specific).\r\n" +
				"-maphidden\tInclude files that are marked invisible.\r\n" +
				"-nohidden\tDon't include invisible files.\r\n" +
				"-dirsonly\tDirectories only. Don't list files.\r\n" +
				"-showfiles\tList both files and directories.\r\n" +
				"-bold\t\tBoldface directory names (not files).\r\n" +
				"-nobold\t\tDon't boldface directory names.\r\n" +
				"-base\t\tAdds the HTML tag <BASE target=\"_top\">\r\n" +
				"-console\tOperates in cosole mode without showing user interface.\r\n" +
				"-hideprogress\tMaps faster by not tracking progress.\r\n" +
				"-font\t\tFont or family to use.\r\n" +
				"-fontcolor\tFont color to use (Console mode only).\r\n" +
				"-bgimage\tImage to use as background.\r\n" +
				"-bgdir\t\tSubdir to assume bg pic is in.\r\n" +
				"-bgcolor\tBackground color to use (Console mode only).";
			Console.Out.WriteLine(output_string + "\r\n");
		}

		/// <summary>  Set the option variables.</summary>
		public static bool configure(string[] args)
		{
			Console.Out.WriteLine(BulletLine("Parsing Command Line Arguments"));
			int large_loop_i;
			bool rootIsSet=false;
			for(large_loop_i=0; large_loop_i < args.Length; large_loop_i++)
			{
				// if usage switch is set, return false
				if(args[large_loop_i].CompareTo(USAGESWITCH) == 0)
				{
					return false;
				}//close if usage switch is set, return false
				// if numbers switch is set, use numbers
				if(args[large_loop_i].CompareTo(NUMBERSWITCH) == 0)
				{
					use_numbers = true;
					Console.Out.WriteLine(BulletLine('·', 3, "Using numbered lists"));
				}else if(args[large_loop_i].CompareTo(NOGUISWITCH) == 0)
				{
					using_gui = false;
					Console.Out.WriteLine(BulletLine('·', 3, "Console Mode; No Graphical User Interface"));
				}else if(args[large_loop_i].CompareTo(ADDBASESWITCH) == 0)
				{
					adding_base_tag = true;
					Console.Out.WriteLine(BulletLine('·', 3, "Adding the base tag to HTML documents"));
				}else if(args[large_loop_i].CompareTo(BULLETSWITCH) == 0)
				{
					use_numbers = false;
					Console.Out.WriteLine(BulletLine('·', 3, "Using bulleted lists"));
				}else if(args[large_loop_i].CompareTo(SORTSWITCH) == 0)
				{
					sorting = true;
					Console.Out.WriteLine(BulletLine('·', 3, "Sorting the lists"));
				}else if(args[large_loop_i].CompareTo(NOSORTSWITCH) == 0)
				{
					sorting = false;
					Console.Out.WriteLine(BulletLine('·', 3, "Not sorting the lists"));
				}else if(args[large_loop_i].CompareTo(ABSOLUTESWITCH) == 0)
				{
					relative_map = false;
					Console.Out.WriteLine(BulletLine('·', 3, "Using absolute HTML links"));
				}else if(args[large_loop_i].CompareTo(RELATIVESWITCH) == 0)
				{
					relative_map = true;
					Console.Out.WriteLine(BulletLine('·', 3, "Using relative HTML links"));
				}else if(args[large_loop_i].CompareTo(MAPINVISIBLESWITCH) == 0)
				{
					omit_invisible_files = false;
					Console.Out.WriteLine(BulletLine('·', 3, "Listing invisible files"));
				}else if(args[large_loop_i].CompareTo(OMITINVISIBLESWITCH) == 0)
				{
					omit_invisible_files = true;
					Console.Out.WriteLine(BulletLine('·', 3, "Omitting invisible files"));
				}else if(args[large_loop_i].CompareTo(DIRSONLYSWITCH) == 0)
				{
					list_files = false;
					Console.Out.WriteLine(BulletLine('·', 3, "Only listing directories"));
				}else if(args[large_loop_i].CompareTo(FILESTOOSWITCH) == 0)
				{
					list_files = true;
					Console.Out.WriteLine(BulletLine('·', 3, "Listing both files and directories"));
				}else if(args[large_loop_i].CompareTo(BOLDSWITCH) == 0)
				{
					boldface_dirs = true;
					Console.Out.WriteLine(BulletLine('·', 3, "Boldfacing directory names"));
				}else if(args[large_loop_i].CompareTo(NOBOLDSWITCH) == 0)
				{
					boldface_dirs = false;
					Console.Out.WriteLine(BulletLine('·', 3, "Not boldfacing directory names"));
				}else if(args[large_loop_i].CompareTo(NOPROGRESSSWITCH) == 0)
				{
					tracking_progress = false;
					Console.Out.WriteLine(BulletLine('·', 3, "Not tracking progress during exploration"));
				}else if(args[large_loop_i].CompareTo(SWITCH_font) == 0)
				{
					// Value switches consume the next argument, so that argument is never itself
					// parsed as a switch or a path. A value switch with nothing after it is an error.
					if(++large_loop_i >= args.Length) return false;
					switch(args[large_loop_i].ToUpper())
					{
						case "NONE":
							mapFontStyle = MapFontStyle.NONE;
							break;
						case "SERIF":
							mapFontStyle = MapFontStyle.SERIF;
							break;
						case "SANSSERIF":
							mapFontStyle = MapFontStyle.SANSSERIF;
							break;
						case "MONOSPACE":
							mapFontStyle = MapFontStyle.MONOSPACE;
							break;
						default:
							mapFontStyle = MapFontStyle.SPECIFIC;
							break;
					}
					// The raw argument is kept even when it names one of the generic styles,
					// because initialize writes specificFont directly into the CSS font-family.
					specificFont = args[large_loop_i];
					Console.Out.WriteLine(BulletLine('·', 3, "Set font to " + specificFont));
				}else if(args[large_loop_i].CompareTo(SWITCH_fontColor) == 0)
				{
					if(++large_loop_i >= args.Length) return false;
					fontColor = args[large_loop_i];
					Console.Out.WriteLine(BulletLine('·', 3, "Set font color to " + fontColor));
				}else if(args[large_loop_i].CompareTo(SWITCH_bgDir) == 0)
				{
					if(++large_loop_i >= args.Length) return false;
					backgroundDirectory = args[large_loop_i];
					Console.Out.WriteLine(BulletLine('·', 3, "Set assumed background image subdirectory to " + backgroundDirectory));
				}else if(args[large_loop_i].CompareTo(SWITCH_bgImage) == 0)
				{
					if(++large_loop_i >= args.Length) return false;
					backgroundImage = args[large_loop_i];
					Console.Out.WriteLine(BulletLine('·', 3, "Set background image to " + backgroundImage));
				}else if(args[large_loop_i].CompareTo(SWITCH_bgColor) == 0)
				{
					if(++large_loop_i >= args.Length) return false;
					backgroundColor = args[large_loop_i];
					Console.Out.WriteLine(BulletLine('·', 3, "Set background color to " + backgroundColor));
				}else
				{
					// An unrecognised dash argument is an error rather than a path. This keeps a
					// mistyped switch from being taken as a directory name.
					if(args[large_loop_i].StartsWith("-")){ return false; }
					// Once the root has been taken, bare arguments name the output file.
					if(rootIsSet)
					{
						output_filename = args[large_loop_i];
						Console.Out.WriteLine(BulletLine('·', 3, "Will write output file " + output_filename));
					}
					else
					{
						root_directory = args[large_loop_i];
						rootIsSet = true;
						Console.Out.WriteLine(BulletLine('·', 3, "Will begin mapping from " + root_directory));
					}
				}//close else
			}//close reading our args
			Console.Out.WriteLine(BulletLine("Complete"));
			return true;
		}//close configure function

		/// <summary>  Make comments about the mapping parameters.</summary>
		private static string realityCheck()
		{
			string reality_string;
			reality_string = "Creating ";
			if(!sorting) reality_string += "un";
			reality_string += "sorted ";
			if(relative_map) reality_string += "relative";
			else reality_string += "absolute";
			reality_string += " map file " + output_filename + "\r\n" + "using ";
			if(use_numbers) reality_string += "numbers";
			else reality_string += "bullets";
			reality_string += ", ";
			if(!boldface_dirs) reality_string += "not ";
			reality_string += "boldfacing directory names, and ";
			if(!list_files) reality_string += "not ";
			reality_string += "showing files\r\n" + "based on directory subtree\r\n" + root_directory;
			return reality_string;
		}//close realityCheck method

		/// <summary>  Write the passed string to the output file.</summary>
		private static void writeOut(string out_string)
		{
			try
			{
				// Each write is flushed at once, so the file holds everything produced so far even
				// if the run stops partway.
				output_file.Write(out_string);
				output_file.Flush();
			}
			catch(IOException)
			{
				Console.Out.WriteLine("Can't write to output file.");
			}
		}//close writeOut function

		/// <summary>  Based on our settings, start up a list, either numbered or bulleted.</summary>
		private static void openList()
		{
			if(use_numbers)
			{
				writeOut("<ol>");
			}else{
				writeOut("<ul>");
			}
		}//close openList function

		/// <summary>  Based on our settings, close a list, either numbered or bulleted.</summary>
		private static void closeList()
		{
			if(use_numbers)
			{
				writeOut("</ol>");
			}else{
				writeOut("</ul>");
			}
		}//close closeList function

		/// <summary>  Insert \r\n and \t as necessary to keep the output file reasonably formatted.</summary>
		private static void newLine()
		{
			writeOut("\r\n");
			// Tabs only tidy the HTML source; the browser ignores them.
			for(int newLine_i=0;newLine_i < indent_count;newLine_i++)
			{
				writeOut("\t");
			}
		}//close newLine function

		/// <summary>  Simple bubble sorting method, just to avoid use of the System.Array class.</summary>
		public static void bubbleSort(String[] string_array, int length)
		{
			string temp;
			int pass, i;
			int last = length - 1;

			for(pass = 0; pass < last; pass++)
			{
				for(i = 0; i < last; i++)
				{
					if(string_array[i].CompareTo(string_array[i+1]) > 0)
					{
						temp = string_array[i];
						string_array[i] = string_array[i+1];
						string_array[i+1] = temp;
					}
				}
			}
		}//close bubbleSort function

		/// <summary>  Set up the output file, making sure that it is writable.</summary>
		/// <returns> Returns false if a problem is encountered.</returns>
		private static bool initialize()
		{
			try
			{
				// This creates the file or overwrites an existing one. Any failure while opening
				// or writing the header makes initialize return false, so the caller can stop
				// before exploring.
				output_file = new StreamWriter(output_filename);
				output_file.Write("<html>\r\n");
				output_file.Write("<STYLE>\r\n" +
					"<!--\r\n" +
					"A\r\n" +
					"\t{\r\n" +
					"\ttext-decoration:none;\r\n" +
					"\tcolor:" + fontColor + ";\r\n" +
					(specificFont != UNSET ? "\tfont-family:" + specificFont +";\r\n" : "") +
					"\t}\r\n" +
					"-->\r\n" +
					"</STYLE>" +
					"<STYLE TYPE=\"text/css\">\r\n" +
					"<!--\r\n" +
					"BODY\r\n" +
					"\t{\r\n" +
					"\tcolor:" + fontColor + ";\r\n" +
					(specificFont != UNSET ? "\tfont-family:" + specificFont +";\r\n" : "") +
					"\t}\r\n" +
					"-->\r\n" +
					"</STYLE>\r\n");
				output_file.Write(STARTERSTRING);
				output_file.Write("<body");
				// The attributes sit inside the opening body tag, so they must be written before
				// its closing ">".
				if(backgroundColor != UNSET) output_file.Write(" bgcolor=\"" + backgroundColor + "\"");
				// With -bgdir, the background image is taken to be in that subdirectory.
				if(backgroundImage != UNSET) output_file.Write(" background=\"" + (backgroundDirectory != UNSET ? backgroundDirectory + "/" : "") + backgroundImage + "\"");
				if(fontColor != UNSET) output_file.Write("  link=\"" + fontColor + "\" vlink=\"" + fontColor + "\" alink=\"" + fontColor + "\"");
				output_file.Write(">\r\n");
				// The base tag is written after the body tag opens, and with it links open in the
				// top-level frame.
				if(adding_base_tag) output_file.Write(BASETAG);
				output_file.Write(UNREGISTERED_NAG);
			}catch
			{
				Console.Error.WriteLine(StopSign("Can't write to output file during initiation."));
				return false;		
			}//close try-catch
			return true;
		}//close initialize function

		/// <summary>  The recursive piece that actually queries the file system</summary>
		public static void explore(string subtree_root)
		{
			// Progress is the fraction of entries visited so far. At entry 25 of 100 it is 0.25.
			// With progress tracking off, only a spinner frame is shown.
			if(tracking_progress)
			{
				// The post-increment means the first call reports 0 and the count moves on for the
				// next one.
				double percentDone = (double)(file_index++) / file_count;
				Console.Out.Write(ProgressIndicator(PROGRESS_INDICATOR_SIZE, percentDone));
				if(using_gui) thisSliderBox.ShowProgress(percentDone);
			}else
			{
				Console.Out.Write(thisWorkingIndicator.nextFrame());
				if(using_gui) thisSliderBox.ShowWork();
			}

			try
			{
				string link;
				// Directories are listed and recursed into, while anything else is treated as a
				// file. That gives the nested ol/ul structure, with one inner list per directory.
				if(Directory.Exists(subtree_root))
				{
					FileInfo thisFile = new FileInfo(subtree_root);
					string[] entries;
					try
					{
						entries = Directory.GetFileSystemEntries(thisFile.FullName);
					}catch(Exception e)
					{
						// When a directory cannot be read, its entries are replaced by message
						// strings. These are not directories, so they are listed as names in the
						// map instead of failing the whole run.
						entries = new string[]{"Cartography encountered a problem creating this portion of the map.", "The following error occurred", e.ToString()};
					}
					link = subtree_root;
					if(sorting)
					{
						bubbleSort(entries, entries.Length);
					}
					if(relative_map)
					{
						link = subtree_root.Substring(root_directory_relative);
					}else{
						link = "file://" + link;
					}//close creating file:// string or relative href
					newLine();
					if(boldface_dirs)
					{
						writeOut("<b>");
					}
					// The link and the name are HTML-encoded, so characters such as & or < in a
					// path cannot break the markup.
					writeOut("<li><a href=\"" + WebUtility.HtmlEncode(link) + "\">" + WebUtility.HtmlEncode(thisFile.Name) + "</a>");
					if(boldface_dirs)
					{
						writeOut("</b>");
					}
					newLine();
					openList();
					for(int explore_i = 0; explore_i < entries.Length; explore_i++)
					{
						// recursive loop continues, y'all
						// The depth goes up around the recursive call, so the child's lines are
						// indented one tab deeper.
						indent_count++;
						// Hidden entries are skipped only when omitting is on. A skipped hidden
						// directory is not descended into.
						if(!omit_invisible_files || (new FileInfo(entries[explore_i]).Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
							explore(entries[explore_i]);
						indent_count--;
					}//close for - looping through all of the files in the directory
					// every time we recurse we just finished a directory.  Let's wrap it up.
					newLine();
					closeList();
				}else if(list_files)
				{
					link = subtree_root;
					string displayString;
					if(relative_map)
					{
						link = subtree_root.Substring(root_directory_relative);
					}else{
						link = "file://" + link;
					}//close relativizing link
					newLine();
					displayString = "";
					try
					{
						// Path.GetFileName takes the text after the last directory separator.
						displayString = Path.GetFileName(subtree_root);
					}catch(System.Exception e)
					{
						displayString = "Could not determine filename due to the following problem:  " + e.ToString();
					}//close displayString decision
					writeOut("<li><a href=\"" + WebUtility.HtmlEncode(link) + "\">" + WebUtility.HtmlEncode(displayString) + "</a>");
				}//close if directory, else
			}catch(NullReferenceException)
			{
				Console.Out.WriteLine("Encountered a Null Reference Exception in " + subtree_root
					+ "\r\nDuring testing, this was usually the result of a permissions problem."
					+ "\r\nMake sure you have permission to access ALL subdirectories of" + "\r\n"
					+ root_directory);
			}//close try-catch
		}//close explore function

		/// <summary>  Flush, close, and end the program.</summary>
		public static void cleanUp()
		{
			try
			{
				output_file.Write(ENDSTRING);
				output_file.Flush();
				output_file.Close();
			}
			catch(IOException)
			{
				Console.Out.WriteLine("Can't write to output file during cleanup.");
			}//close try-catch
		}//close cleanUp function
	}//close main class
}//close namespace
