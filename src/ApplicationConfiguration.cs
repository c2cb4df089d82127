/*
 * Keeps the program's user settings in one lazily created object and saves them as XML in a folder
 * under the user's application data directory. The nested serializable class holds the raw values
 * and their defaults. The outer class wraps it: it reads the file once, when Instance is first
 * used, and most setters then rewrite the whole file. Calendar colors are kept as a flat list of
 * name and ARGB-string pairs. The class also finds the install folder, from the current directory
 * or the machine registry, and builds the help and holiday paths from it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Drawing;
using System.Collections.Generic;

namespace Activity_Scheduler
{
	public class ApplicationConfiguration
	{
		/// <summary>
		/// Holds the single shared object; it is null until Instance or InstanceExists is first
		/// used.
		/// </summary>
		private static ApplicationConfiguration instance;

		/// <summary>
		/// Plain data class that XmlSerializer writes and reads, one element per public property.
		/// The outer class never writes XML except through this type.
		/// </summary>
		[Serializable()]
		public class SerializableConfiguration
		{
			private int[] customColors;
			private string exportToHtmlDirectory;
			private bool startupTipsFlag;
			private bool hideMenubar;
			private int[] startupSize;
			private int[] printMargins;
			private string productKey;
			private string[] favoriteImages;
			private string[][] monthlyDecorations;
			private DateTime lastUpdateCheckTime;
			/// <summary>
			/// Flat list of pairs: an even index holds a calendar name and the next index holds
			/// that calendar's Color.ToArgb value as a decimal string, for example "Work",
			/// "-65536".
			/// </summary>
			private List<string> calendarColors;

			/// <summary>
			/// XmlSerializer needs this parameterless constructor, and it runs before the XML
			/// values are applied, so any property absent from the file keeps the default set here.
			/// </summary>
			public SerializableConfiguration()
			{
				CustomColors = new int[0];
				ExportToHtmlDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				HideMenubar = false;
				StartupTipsFlag = true;
				this.StartupSize = new int[0];
				this.PrintMargins = new int[0];
				this.ProductKey = "";
				this.favoriteImages = new string[0];
				// Thirteen pairs, so a month number 1 to 12 can be used directly as the index;
				// entry 0 is an empty pair that fills index zero. Each pair holds two image file
				// names.
				this.monthlyDecorations = new string[][] 
					{ new string[2],
						new string[]{"Snowman.png", "Snowman.png"},
						new string[]{"Heart.png", "Heart.png"},
						new string[]{"Shamrock.png", "Shamrock.png"},
						new string[]{"Flowers.png", "Flowers.png"},
						new string[]{"Boat-2.png", "Boat-2.png"},
						new string[]{"Sun-2.png", "Sun-2.png"},
						new string[]{"Firecracker.png", "Firecracker.png"},
						new string[]{"School-2.png", "School-2.png"},
						new string[]{"Basketball.png", "Basketball.png"},
						new string[]{"Pumpkin.png", "Pumpkin.png"},
						new string[]{"Turkey-1.png", "Turkey-1.png"},
						new string[]{"Santa.png", "Bells.png"},
					};
				this.lastUpdateCheckTime = new DateTime(2000, 1, 1);
				this.calendarColors = new List<string>();
			}

			public int[] CustomColors
			{
				get { return customColors; }
				set { customColors = value; }
			}
			public string ExportToHtmlDirectory
			{
				get { return exportToHtmlDirectory; }
				set { exportToHtmlDirectory = value; }
			}
			public bool StartupTipsFlag
			{
				get { return startupTipsFlag; }
				set { startupTipsFlag = value; }
			}
			public bool HideMenubar
			{
				get { return hideMenubar; }
				set { hideMenubar = value; }
			}
			public int[] StartupSize
			{
				get { return startupSize; }
				set { startupSize = value; }
			}
			public int[] PrintMargins
			{
				get { return printMargins; }
				set { printMargins = value; }
			}
			public string ProductKey
			{
				get { return productKey; }
				set { productKey = value; }
			}
			public string[] FavoriteImages
			{
				get { return favoriteImages; }
				set { favoriteImages = value; }
			}
			public string[][] MonthlyDecorations
			{
				get { return monthlyDecorations; }
				set { monthlyDecorations = value; }
			}

			public DateTime LastUpdateCheckTime
			{
				get { return lastUpdateCheckTime; }
				set { lastUpdateCheckTime = value; }
			}

			public List<string> CalendarColors {
				get { return calendarColors; }
				set { calendarColors = value; }
			}
		}

		/// <summary>
		/// Live settings. ReadConfiguration replaces this object, and every save serializes it
		/// whole.
		/// </summary>
		private SerializableConfiguration configuration;
     
		/// <summary>
		/// Creates the object on first use, and its constructor reads the configuration file at
		/// that moment.
		/// </summary>
		public static ApplicationConfiguration Instance
		{
			get
			{
				if (instance == null) {
					instance = new ApplicationConfiguration();
				}
				return instance;
			}
		}

		/// <summary>
		/// Lets callers ask whether settings were loaded without causing the file read that
		/// Instance would trigger.
		/// </summary>
		public static bool InstanceExists
		{
			get
			{
				return (instance != null);
			}
		}

		/// <summary>
		/// Creates the folder when it is missing, so every call, including each save through
		/// ConfigurationFile, makes sure the folder exists.
		/// </summary>
		public string GetDataDirectory()
		{
			string appDataDir =
					Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			appDataDir += "\\Activity Scheduler";
			if (!Directory.Exists(appDataDir)) {
				Directory.CreateDirectory(appDataDir);
			}
			return appDataDir;
		}

		/// <summary>
		/// When the executable sits in the current directory, that directory is treated as the
		/// install folder. Otherwise the InstallDir value from the registry is used, and the
		/// current directory is the fallback when that lookup throws.
		/// </summary>
		public string GetInstallDirectory()
		{
			string path = Directory.GetCurrentDirectory();
			if (File.Exists(path + "\\Activity Scheduler.exe")) {
				// check if we're in debug or release which indicates we're in a dev/test environment
				string dir = path.Substring(path.LastIndexOf('\\') + 1);
				// Example: C:\src\proj\bin\Debug ends in "Debug", so the path moves up two levels
				// to C:\src\proj.
				if (dir == "Release" || dir == "Debug") {
					// two directories up
					path = Directory.GetParent(path).FullName;
					path = Directory.GetParent(path).FullName;
				}
				return path;
			}
			try {
				// GetAppKey may return null, and then GetValue throws, which lands in the catch
				// below. A key without InstallDir gives a null result instead.
				using (RegistryKey key = GetAppKey(false))
					return (string) key.GetValue("InstallDir");
			} catch (Exception) {
				Console.WriteLine("Couldn't find install directory");
				return Directory.GetCurrentDirectory();
			}
		}

		/// <summary>
		/// Plain case-sensitive substring test on whatever path GetInstallDirectory returns.
		/// </summary>
		public bool IsRealInstallation
		{
			get
			{
				return this.GetInstallDirectory().Contains("Program Files");
			}
		}

		public string GetVersion()
		{
			return Activity_Scheduler.Properties.Resources.version;
		}

		public int[] CustomColors
		{
			get { return configuration.CustomColors; }
			set {
				configuration.CustomColors = value;
				this.WriteConfiguration();
			}
		}

		public string ExportToHtmlDirectory
		{
			get { return configuration.ExportToHtmlDirectory; }
			set {
				configuration.ExportToHtmlDirectory = value;
				this.WriteConfiguration();
			}
		}
		public bool StartupTipsFlag
		{
			get { return configuration.StartupTipsFlag; }
			set {
				configuration.StartupTipsFlag = value;
				this.WriteConfiguration();
			}
		}
		public bool HideMenubar
		{
			get { return configuration.HideMenubar; }
			set {
				// Skips the file write when the value is unchanged.
				if (value != configuration.HideMenubar) {
					configuration.HideMenubar = value;
					this.WriteConfiguration();
				}
			}
		}
		public int[] StartupSize
		{
			get { return configuration.StartupSize; }
			set {
				// Equals on an array compares references, so only assigning the same array object
				// skips the write; a new array with equal numbers is still saved.
				if (configuration.StartupSize == null || !configuration.StartupSize.Equals(value)) {
					configuration.StartupSize = value;
					this.WriteConfiguration();
				}
			}
		}
		public int[] PrintMargins
		{
			get { return configuration.PrintMargins; }
			set {
				if (configuration.PrintMargins == null || !configuration.PrintMargins.Equals(value)) {
					configuration.PrintMargins = value;
					this.WriteConfiguration();
				}
			}
		}
		public string ProductKey
		{
			get { return configuration.ProductKey; }
			set {
				configuration.ProductKey = value;
				this.WriteConfiguration();
			}
		}

		/// <summary>
		/// There is no setter. Callers change the returned arrays in place and then call
		/// MonthlyDecorationsChanged to save them.
		/// </summary>
		public string[][] MonthlyDecorations
		{
			get { return configuration.MonthlyDecorations; }
		}

		public DateTime LastUpdateCheckTime
		{
			get { return configuration.LastUpdateCheckTime; }
			set {
				configuration.LastUpdateCheckTime = value;
				this.WriteConfiguration();
			}
		}

		public void MonthlyDecorationsChanged()
		{
			this.WriteConfiguration();
		}

		public string[] FavoriteImages
		{
			get { return configuration.FavoriteImages; }
			set {
				if (configuration.FavoriteImages == null || !configuration.FavoriteImages.Equals(value)) {
					configuration.FavoriteImages = value;
					this.WriteConfiguration();
					// Runs after the file is saved, so ImageManager is told only after the new
					// list is stored.
					ImageManager.Instance.FavoriteImagesChanged();
				}
			}
		}
     
		/// <summary>
		/// Doubles as the "no color" marker: it is returned for calendars without a stored color,
		/// and it is stored like any other color when a calendar is cleared.
		/// </summary>
		public Color NoColor
		{
			get { return Color.OliveDrab; }
		}

		/// <summary>
		/// Walks the pairs two at a time, comparing only names at even indexes. The first matching
		/// name whose value parses is returned; otherwise the result is NoColor.
		/// </summary>
		public Color GetCalendarColor(string calendar)
		{
			for (int i = 0; i < configuration.CalendarColors.Count; i += 2) {
				string c = configuration.CalendarColors[i];
				if (c.Equals(calendar)) {
					try {
						string colorString = configuration.CalendarColors[i + 1];
						int colorInt = int.Parse(colorString);
            
						Console.WriteLine("Returning calendar color (" + colorInt + ") for calendar: " + calendar);
						// FromArgb takes the packed 32-bit value, so "-65536" (0xFFFF0000) gives
						// opaque red.
						return Color.FromArgb(colorInt);
					} catch (Exception) {
						Console.WriteLine("error parsing CalendarColors; pair = " + configuration.CalendarColors[i] + configuration.CalendarColors[i + 1]);
						// A value that fails to parse skips this pair, and the search goes on to
						// later pairs.
						continue;
					}
				}
			}
			return NoColor;
		}

		/// <summary>
		/// Overwrites the value of the first pair with this name, or appends a new name and value
		/// pair. In both cases the file is saved at once.
		/// </summary>
		public void SetCalendarColor(string calendar, Color color)
		{
			for (int i = 0; i < configuration.CalendarColors.Count; i += 2) {
				string c = configuration.CalendarColors[i];
				if (c.Equals(calendar)) {
					configuration.CalendarColors[i + 1] = color.ToArgb().ToString();
					this.WriteConfiguration();
					return;
				}
			}
			configuration.CalendarColors.Add(calendar);
			configuration.CalendarColors.Add(color.ToArgb().ToString());
			this.WriteConfiguration();
		}

		/// <summary>
		/// Uses install\holidays when it exists. Otherwise it returns install\..\holidays without
		/// checking that this path exists.
		/// </summary>
		public string HolidayDirectory {
			get {
				string holidayDir = Instance.GetInstallDirectory() + "\\holidays";
				Console.WriteLine("checking if file exists: (" + holidayDir + ")");
				if (Directory.Exists(holidayDir)) {
					return holidayDir;
				} else {
					Console.WriteLine("file didn't exist; falling back to ..\\holidays");
					// maybe we're running under visual studio .NET
					holidayDir = Instance.GetInstallDirectory() + "\\..\\holidays";
					return holidayDir;
				}
			}
		}

		/// <summary>
		/// Tries Help\help.chm and then help.chm under the install folder, and returns null when
		/// neither exists, so callers must handle null.
		/// </summary>
		public string HelpFile
		{
			get {  
				string helpfile = Instance.GetInstallDirectory() + "\\Help\\help.chm";
				if (File.Exists(helpfile)) {
					return helpfile;
				} else {
					// maybe we're running under visual studio .NET
					helpfile = Instance.GetInstallDirectory() + "\\help.chm";
					if (File.Exists(helpfile)) {
						return helpfile;
					} else {
						return null; // couldn't find help manual
					}
				}
			}
		}
     
		public string ContactUrl
		{
			get { return "mailto:help@planner-vendor.example"; }
		}

		public string WebUrl
		{
			get { return "http://www.planner-vendor.example"; }
		}

		public string HelpUrlPrefix
		{
			get { return "http://www.planner-vendor.example/help/"; }
		}
     
		/// <summary>
		/// The edition string becomes part of the file name, so each edition asks for its own
		/// update document.
		/// </summary>
		public string UpdateUrl 
		{
			get { return "http://www.planner-vendor.example/update_" + this.Edition + ".xml"; }
		}

		public string DonateUrl
		{
			get { return "https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=YOUR_BUTTON_ID"; }
		}

		public string Edition
		{
			get { return "2008"; }
		}
     
		/// <summary>
		/// Private so that Instance is the only way to get an object; reading the file here means
		/// settings are loaded before any property is used.
		/// </summary>
		private ApplicationConfiguration()
		{
			this.ReadConfiguration();
		}

		private SerializableConfiguration MakeDefaultConfiguration()
		{
			return new SerializableConfiguration();
		}

		/// <summary>
		/// Any failure is only printed to the console, so the settings in memory stay as they are
		/// even when saving fails.
		/// </summary>
		private void WriteConfiguration()
		{
			try {
				// FileMode.Create empties an existing file before the new XML is written.
				FileStream writer = new FileStream(ConfigurationFile, FileMode.Create);
        
				XmlSerializer serializer = CreateSerializer();
				serializer.Serialize(writer, configuration);
				writer.Close();
				Console.WriteLine("wrote configuration");
			} catch (Exception e) {
				Console.WriteLine(e.GetType().ToString () + ": " + e.Message);
			}
		}

		/// <summary>
		/// Installs the defaults first, so a missing or unreadable file leaves the defaults in
		/// place and the exception is only printed.
		/// </summary>
		private void ReadConfiguration()
		{
			configuration = MakeDefaultConfiguration();
			try {
				using (FileStream reader = new FileStream(ConfigurationFile, FileMode.Open)) {
					XmlSerializer deserializer = CreateSerializer();
					configuration = (SerializableConfiguration) deserializer.Deserialize(reader);
				}
			} catch (Exception e) {
				Console.WriteLine(e);
			}
		}

		private static XmlSerializer CreateSerializer()
		{
			System.Type[] overrides;
			overrides = new System.Type[] {
					// don't need any overrides for now
			};
			// The list of extra types is empty, so only the nested class and the types of its
			// properties are handled.
			return new XmlSerializer(typeof (SerializableConfiguration), overrides);
		}

		/// <summary>
		/// Rebuilt on each use from GetDataDirectory, which also creates the folder when needed.
		/// </summary>
		private string ConfigurationFile
		{
			get { return GetDataDirectory() + "\\configuration.xml"; }
		}

		/// <summary>
		/// Looks for Software\Activity Scheduler under HKEY_LOCAL_MACHINE, then under
		/// Software\Wow6432Node, and returns null when neither exists. The caller owns the returned
		/// key and must close it.
		/// </summary>
		public RegistryKey GetAppKey(bool writable)
		{
			string appKeyPath = "Activity Scheduler";
			RegistryKey localMachine =
				Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
			RegistryKey appKey = localMachine.OpenSubKey(appKeyPath, writable);
			localMachine.Close();

			// The first lookup found nothing, so it is repeated under Wow6432Node.
			if (appKey == null) {
				// probably running 64-bit windows, we need to go to the Wow6432Node
				// for the 32-bit registry settings; 32-bit windows has none
				localMachine = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
				RegistryKey wow6432Node = localMachine.OpenSubKey("Wow6432Node");
				localMachine.Close();
				// With no Wow6432Node at all, there is no key to return.
				if (wow6432Node == null)
					return null;
				appKey = wow6432Node.OpenSubKey(appKeyPath, writable);
				wow6432Node.Close();
			}
			return appKey;
		}
	}
}
