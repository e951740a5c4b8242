/*
 * Holds every setting of a launcher configuration file as public fields, fills them from that XML
 * file and writes them back out. The parameterless constructor sets defaults; the other
 * constructor and Read go through _Init(fileName), which fills each field with its own lookup.
 * Plain elements and attributes are looked up by absolute XPath, while the media player item, the
 * three menu lists, the preset items and the news sources are found by forward-only XmlTextReader
 * scans. Bools are stored as "0"/"1" text, ints as decimal text, and the led and keyboardType
 * enums as names or codes. write emits the layout those readers expect, so a written file can be
 * read again.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Avalaunch
{
	/// <summary>
	/// Provides access to Avalaunch.xml
	/// </summary>
	public class avalaunch
	{

		/// <summary>
		/// Text of the language element, trimmed; the parameterless constructor sets a single
		/// space.
		/// </summary>
		public string language;
		//language end

		//clock
		public bool clock_sntp_enabled;
		public string clock_sntp_server;
		/// <summary>
		/// Port and count fields are parsed with Convert.ToInt32, so "123" loads but any
		/// non-numeric text makes the whole read fail.
		/// </summary>
		public int clock_sntp_port;
		//clock end

		//network
		public bool network_setup;
		/// <summary>
		/// Free-text type attribute of the network element, copied in and out unchanged; the
		/// parameterless constructor sets "dhcp".
		/// </summary>
		public string network_type;
		/// <summary>
		/// The address fields are element text under network, stored as strings without any format
		/// check.
		/// </summary>
		public string network_ip;
		public string network_subnet;
		public string network_gateway;
		public string network_dns1;
		public string network_dns2;
		//network end

		//proxy
		public bool network_proxy_enabled;
		public string network_proxy_server;
		public int network_proxy_port;
		//proxy end

		//ftpServer
		public bool ftpServer_enabled;
		/// <summary>
		/// Both ftpserver flags are attributes holding "0" or "1", converted by _Convertor and
		/// _EvaluateBool.
		/// </summary>
		public bool ftpServer_showRootFreeSpace;
		public int ftpServer_port;
		public int ftpServer_maxusers;
		//ftpServer end

		//quickstart
		public bool quickstart_enableLastRun;
		/// <summary>
		/// Each of the five quickstart groups has the same layout: an enabled attribute plus path
		/// and filename child elements.
		/// </summary>
		public bool quickstart_rightTrigger_enabled;
		public string quickstart_rightTrigger_path;
		public string quickstart_rightTrigger_fileName;
		public bool quickstart_aButton_enabled;
		public string quickstart_aButton_path;
		public string quickstart_aButton_fileName;
		public bool quickstart_bButton_enabled;
		public string quickstart_bButton_path;
		public string quickstart_bButton_fileName;
		public bool quickstart_xButton_enabled;
		public string quickstart_xButton_path;
		public string quickstart_xButton_fileName;
		public bool quickstart_yButton_enabled;
		public string quickstart_yButton_path;
		public string quickstart_yButton_fileName;
		//quickstart end

		//user tag and attributes
		public string user_name;
		/// <summary>
		/// Read from and written to an attribute of the user element as text, like user_name.
		/// </summary>
		public string user_password;
		//user tag and attributes end

		//skin
		public string user_skin_name;
		public string user_skin_path;
		public string user_skin_fileName;
		//skin end

		//preferences
		public keyboardType user_preferences_keyboardType;
		/// <summary>
		/// Sensitivity and transparency come from attributes and are parsed as ints with no range
		/// check.
		/// </summary>
		public int user_preferences_irRemoteSensitivity;
		public int user_preferences_windowTransparency;
		/// <summary>
		/// Both led fields come from attributes of one led element; text other than the four
		/// lowercase names loads as led.off.
		/// </summary>
		public led user_preferences_led_idle;
		public led user_preferences_led_busy;
		public bool user_preferences_screenSaver_enabled;
		public int user_preferences_screenSaver_delay;
		/// <summary>
		/// Taken from the enabled attribute of preferences/apod.
		/// </summary>
		public bool user_preferences_APODEnabled;
		//preferences end

		//launcher
		public bool user_launcher_icons_display;
		public bool user_launcher_icons_rotate;
		public bool user_launcher_icons_overRide;
		public bool user_launcher_audioPlayer_enabled;
		/// <summary>
		/// Unlike the quickstart paths, which are element text, the audio and movie player paths
		/// are attributes.
		/// </summary>
		public string user_launcher_audioPlayer_path;
		public bool user_launcher_moviePlayer_enabled;
		public string user_launcher_moviePlayer_path;
		//launcher end

		//irc
		public string user_irc_font_name;
		public int user_irc_font_size;
		public string user_irc_server;
		public string user_irc_nick;
		public string user_irc_altNick;
		//irc end

		//telnet
		public string user_telnet_font_name;
		public int user_telnet_font_size;
		public string user_telnet_server;
		//telnet end

		//sound
		public bool user_sound_backGroundMusic_enabled;
		public string user_sound_backGroundMusic_path;
		//sound end

		//menu
		public string user_menu_font_name;
		public int user_menu_font_size;
		/// <summary>
		/// Filled from the item found by _GetMediaPlayer, which matches by a fixed name, so after a
		/// successful read this name equals that fixed name.
		/// </summary>
		public string user_menu_mediaPlayer_name;
		public string user_menu_mediaPlayer_path;
		public string user_menu_games_name;
		/// <summary>
		/// Each menu has two paths; these scan levels come from the scanlevel attribute of the
		/// first and second path, and an absent attribute loads as 0.
		/// </summary>
		public int user_menu_games_path1_scanLevel;
		public string user_menu_games_path1_path;
		public int user_menu_games_path2_scanLevel;
		public string user_menu_games_path2_path;
		public string user_menu_apps_name;
		public int user_menu_apps_path1_scanLevel;
		public string user_menu_apps_path1_path;
		public int user_menu_apps_path2_scanLevel;
		public string user_menu_apps_path2_path;
		public string user_menu_emuls_name;
		public int user_menu_emuls_path1_scanLevel;
		public string user_menu_emuls_path1_path;
		public int user_menu_emuls_path2_scanLevel;
		public string user_menu_emuls_path2_path;
		/// <summary>
		/// The menu switches have no attribute of their own; true means an item element with the
		/// matching function attribute exists, and write emits that item only when the switch is
		/// true.
		/// </summary>
		public bool user_menu_fileManager_enabled;
		public bool user_menu_irc_enabled;
		public bool user_menu_telnet_enabled;
		public bool user_menu_settings_enabled;
		public bool user_menu_restart_enabled;
		public bool user_menu_shutdown_enabled;
		//menu end

		//new mods addons
		public bool user_sound_backGroundMusic_cdda;
		public bool user_sound_backGroundMusic_cdmp3;
		/// <summary>
		/// Enabled flag of the newsfeed element; its three sources are read separately by
		/// _GetnewsfeedSources.
		/// </summary>
		public bool user_newsfeed_enabled;
		/// <summary>
		/// The sources are the url attributes of the first, second and third source children of
		/// newsfeed, in document order.
		/// </summary>
		public string user_newsfeed_source1;
		public string user_newsfeed_source2;
		public string user_newsfeed_source3;
		/// <summary>
		/// autoregion attribute of launcher/videomode, read last in _Init.
		/// </summary>
		public bool user_launcher_videoMode_autoRegion;

		//end

		private string _GetNodeValue( string fileName, string node ) {
			// Each call parses the whole file into a new XPathDocument, so _Init opens and parses
			// the file once for every field read this way.
			XmlTextReader reader = new XmlTextReader( fileName );
			// A null resolver stops the parser from fetching external DTDs or entities that the
			// file refers to.
			reader.XmlResolver = null;
			XPathDocument doc;
			// Closing in finally releases the file even when the XML is malformed; the
			// XPathDocument keeps its own copy of the content, so navigation after Close still
			// works.
			try { doc = new XPathDocument( reader ); } finally { reader.Close(); }
			XPathNavigator nav = doc.CreateNavigator();
			XPathNodeIterator iter = nav.Select( node );
			// A path with no match throws here instead of returning null; _Init's catch then wraps
			// the message.
			if( !iter.MoveNext() ) {
				throw new Exception( "Node '" + node + "' does not exist" );
			}

			// For an element, the value is all its descendant text joined together, including the
			// indentation whitespace that callers trim.
			return iter.Current.Value;
		}

		/// <summary>
		/// Loads the file the same way as _GetNodeValue, takes the first node the path selects and
		/// returns one attribute of it.
		/// </summary>
		private string _GetAttributeValue( string fileName, string node, string attribute ) {
			XmlTextReader reader = new XmlTextReader( fileName );
			reader.XmlResolver = null;
			XPathDocument doc;
			try { doc = new XPathDocument( reader ); } finally { reader.Close(); }
			XPathNavigator nav = doc.CreateNavigator();
			XPathNodeIterator iter = nav.Select( node );
			// The result of MoveNext is not checked; the name comparison below decides whether the
			// node was found.
			iter.MoveNext();
			// The node is accepted only when its name equals the text after the last slash; for
			// example, "/avalaunch/user/preferences/ir-remote" gives "ir-remote".
			if( iter.Current.Name == node.Substring( node.LastIndexOf( "/" ) + 1 ) ) {
				// The lookup uses the element's own namespace URI, which is empty for unprefixed
				// elements, so plain attributes match. A missing attribute gives an empty string,
				// which the numeric converters then reject.
				return iter.Current.GetAttribute( attribute, iter.Current.NamespaceURI );
			} else {
				throw new Exception( "Node '" + node + "' does not exist" );
			}
		}

		//String 0 = name attribute value
		//String 1 = path attribute value
		private string[] _GetMediaPlayer( string fileName ) {
			// Streams the file forward and stops at the first item element whose name attribute
			// equals the fixed name that _Init() also uses as its default. It returns that name
			// and the path attribute, or null if no such item is found.
			XmlTextReader reader = new XmlTextReader( fileName );
			reader.XmlResolver = null;
			while( reader.Read() ) {
				// End tags also report the name "item" but carry no attributes, so GetAttribute
				// gives null and they never match.
				if( reader.Name == "item" ) {
					if( reader.GetAttribute( "name" ) == "XBox Media Player" ) {
						string[] s = new string[2];
						s[0] = reader.GetAttribute( "name" );
						s[1] = reader.GetAttribute( "path" );

						// The reader is closed on both return paths so the file is released before
						// _Init opens it again.
						reader.Close();
						return s;
					}
				}
			}

			reader.Close();
			// A null result makes the indexing into s in _Init throw, which ends in the wrapped
			// format error.
			return null;
		}
		
		//String 0 = presetName attribute value
		//String 1 = scanLevel for path1 attribute value
		//String 2 = path1 value
		//String 3 = scanLevel for path2 attribute value
		//String 4 = path2 value
		private string[] _GetMenu( string fileName, string menuName ) {
			// Finds the list element whose presetname equals menuName and reads its first two path
			// children in order, or returns null if no list matches. It depends on write's layout:
			// two path elements directly inside list, each holding only text.
			XmlTextReader reader = new XmlTextReader( fileName );
			reader.XmlResolver = null;
			while( reader.Read() ) {
				if( reader.Name == "list" ) {
					if( reader.GetAttribute( "presetname" ) == menuName ) {
						string[] s = new string[5];
						string newlines = "\t\r\n ";
						s[0] = reader.GetAttribute( "presetname" );
						// ReadStartElement moves past the list start tag, and MoveToContent skips
						// the whitespace so the reader rests on the first path start tag.
						reader.ReadStartElement( "list" );
						reader.MoveToContent();
						// scanlevel must be read while the reader still sits on the path start
						// tag, because ReadElementString moves past it. A missing attribute gives
						// null, which _ConvertorInt turns into 0.
						s[1] = reader.GetAttribute( "scanlevel" );
						// Indented output puts line breaks and tabs around text content, so tabs,
						// CR, LF and spaces are trimmed from both ends. For example
						// "\n\t\t\tE:\\Games\n\t\t" becomes "E:\\Games".
						// ReadElementString also reads an empty path, which write emits as
						// "<path scanlevel="0" />", and consumes the first path's end tag so
						// MoveToContent lands on the second path element. A path with child
						// elements instead of plain text would make it throw.
						s[2] = reader.ReadElementString( "path" ).Trim( newlines.ToCharArray() );
						// Skips the whitespace between the two path elements so GetAttribute reads
						// the second path's start tag.
						reader.MoveToContent();
						s[3] = reader.GetAttribute( "scanlevel" );
						s[4] = reader.ReadElementString( "path" ).Trim( newlines.ToCharArray() );

						reader.Close();
						return s;
					}
				}
			}

			reader.Close();
			return null;
		}
		
		//String 0 = url for source1
		//String 1 = url for source2
		//String 2 = url for source3
		private string[] _GetnewsfeedSources( string fileName) {
			// On the first newsfeed start tag, it steps through consecutive source children and
			// returns their url attributes, or returns null if the file has no newsfeed element.
			// Only the first three sources are read, and they must directly follow the newsfeed
			// start tag as write places them.
			XmlTextReader reader = new XmlTextReader( fileName );
			reader.XmlResolver = null;
			while( reader.Read() ) {
				if( reader.Name == "newsfeed" ) {
						string[] s = new string[3];
						reader.ReadStartElement( "newsfeed" );
						reader.MoveToContent();
						// After MoveToContent, the reader sits on the first source start tag, so
						// GetAttribute reads that element's url.
						s[0] = reader.GetAttribute( "url" );
						// Consumes the current source element, which write emits as empty;
						// MoveToContent then lands on the next source.
						reader.ReadStartElement( "source" );
						reader.MoveToContent();
						s[1] = reader.GetAttribute( "url" );
						reader.ReadStartElement( "source" );
						reader.MoveToContent();
						s[2] = reader.GetAttribute( "url" );

						reader.Close();
						return s;
				}
			}

			reader.Close();
			return null;
		}

		/// <summary>
		/// Returns true as soon as any item element anywhere in the file has a function attribute
		/// equal to presetName, for example function="IRC". The comparison is case-sensitive, and
		/// it returns false after reading to the end.
		/// </summary>
		private bool _CheckPreset( string fileName, string presetName ) {
			XmlTextReader reader = new XmlTextReader( fileName );
			reader.XmlResolver = null;
			while( reader.Read() ) {
				if( reader.Name == "item" ) {
					if( reader.GetAttribute( "function" ) == presetName ) {
						reader.Close();
						return true;
					}
				}
			}

			reader.Close();
			return false;
		}

		private bool _Convertor( string toConvert ) {
			// Parses the text as an int and treats any nonzero value as true: "1" and "2" give
			// true and "0" gives false. Text such as "true", or an empty string, throws
			// FormatException.
			return Convert.ToBoolean( Convert.ToInt32( toConvert ) );
		}

		private string _EvaluateBool( bool toConvert ) {
			// The inverse of _Convertor: true becomes "1" and false becomes "0", the form write
			// stores.
			return Convert.ToString( Convert.ToInt32( toConvert ) );
		}

		private int _ConvertorInt( string toConvert ) {
			// Convert.ToInt32 returns 0 for null, which covers a missing scanlevel. Non-numeric
			// text throws FormatException, and values outside the Int32 range throw
			// OverflowException.
			return Convert.ToInt32( toConvert );
		}

		private led _CheckLed( string fileName, string path, string attribute ) {
			string newlines = "\t\r\n ";
			// Trims the attribute, then matches exact lowercase names, so "Green" or an empty
			// value falls to the default and loads as off. write stores the enum member name
			// through ToString, which is the same text for these members, so the value reads back
			// unchanged.
			switch( _GetAttributeValue( fileName, path, attribute ).Trim( newlines.ToCharArray() ) ) {
				case "green":
					return led.green;
				case "red":
					return led.red;
				case "orange":
					return led.orange;
				case "off":
					return led.off;
				default:
					return led.off;
			}
		}

		private keyboardType _CheckKey( string fileName, string path, string attribute ) {
			string newlines = "\t\r\n ";
			// "1" maps to xbFtp; "2" and any other text, including a missing attribute's empty
			// string, map to xToolBox, matching the codes write emits.
			switch( _GetAttributeValue( fileName, path, attribute ).Trim( newlines.ToCharArray() ) ) {
				case "1":
					return keyboardType.xbFtp;
				case "2":
					return keyboardType.xToolBox;
				default:
					return keyboardType.xToolBox;
			}
		}

		/// <summary>
		/// Initialize the object and read the with file name
		/// </summary>
		/// <param name="fileName"></param>
		public avalaunch( string fileName ) {
			// Any failure while loading comes out as the wrapped exception from _Init, so no
			// object is returned.
			_Init( fileName );
		}

		public avalaunch() {
			// Sets defaults without reading any file.
			_Init();
		}

		public void Read( string fileName) {
			// Reloads this instance from a file. If a lookup fails, the fields read before it keep
			// their new values and the rest keep their previous ones.
			_Init( fileName );
		}

		private void _Init( string fileName ) {
			// Every value below is trimmed of these four characters before conversion, so
			// "\n\t\t1\n\t" is read as "1".
			string newlines = "\t\r\n ";
			try {
				//language
				language = _GetNodeValue( fileName, "/avalaunch/language" ).Trim(newlines.ToCharArray());
				//language end

				//clock
				clock_sntp_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/clock/sntp", "enabled" ).Trim(newlines.ToCharArray()) );
				clock_sntp_server = _GetNodeValue( fileName, "/avalaunch/clock/sntp/server" ).Trim(newlines.ToCharArray());
				clock_sntp_port = _ConvertorInt( _GetNodeValue( fileName, "/avalaunch/clock/sntp/port" ).Trim(newlines.ToCharArray()) );
				//clock end

				//network
				network_setup = _Convertor( _GetAttributeValue( fileName, "/avalaunch/network", "setup" ).Trim(newlines.ToCharArray()) );
				network_type = _GetAttributeValue( fileName, "/avalaunch/network", "type" ).Trim(newlines.ToCharArray());
				network_ip = _GetNodeValue( fileName, "/avalaunch/network/ip" ).Trim(newlines.ToCharArray());
				network_subnet = _GetNodeValue( fileName, "/avalaunch/network/subnet" ).Trim(newlines.ToCharArray());
				network_gateway = _GetNodeValue( fileName, "/avalaunch/network/gateway" ).Trim(newlines.ToCharArray());
				network_dns1 = _GetNodeValue( fileName, "/avalaunch/network/dns1" ).Trim(newlines.ToCharArray());
				network_dns2 = _GetNodeValue( fileName, "/avalaunch/network/dns2" ).Trim(newlines.ToCharArray());
				//network end

				//proxy
				network_proxy_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/network/proxy", "enabled" ).Trim(newlines.ToCharArray()) );
				network_proxy_server = _GetNodeValue( fileName, "/avalaunch/network/proxy/server" ).Trim(newlines.ToCharArray());
				network_proxy_port = _ConvertorInt( _GetNodeValue( fileName, "/avalaunch/network/proxy/port" ).Trim(newlines.ToCharArray()) );
				//proxy end

				//ftpserver
				ftpServer_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/ftpserver", "enabled" ).Trim(newlines.ToCharArray()) );
				ftpServer_showRootFreeSpace = _Convertor( _GetAttributeValue( fileName, "/avalaunch/ftpserver", "showrootfreespace" ).Trim(newlines.ToCharArray()) );
				ftpServer_port = _ConvertorInt( _GetNodeValue( fileName, "/avalaunch/ftpserver/port" ).Trim(newlines.ToCharArray()) );
				ftpServer_maxusers = _ConvertorInt( _GetNodeValue( fileName, "/avalaunch/ftpserver/maxusers" ).Trim(newlines.ToCharArray()) );
				//ftpserver end

				//quickstart
				quickstart_enableLastRun = _Convertor( _GetNodeValue( fileName, "/avalaunch/quickstart/enablelastrun" ).Trim(newlines.ToCharArray()) );
				quickstart_rightTrigger_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/quickstart/righttrigger", "enabled" ).Trim(newlines.ToCharArray()) );
				quickstart_rightTrigger_path = _GetNodeValue( fileName, "/avalaunch/quickstart/righttrigger/path" ).Trim(newlines.ToCharArray());
				quickstart_rightTrigger_fileName = _GetNodeValue( fileName, "/avalaunch/quickstart/righttrigger/filename" ).Trim(newlines.ToCharArray());
				quickstart_aButton_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/quickstart/abutton", "enabled" ).Trim(newlines.ToCharArray()) );
				quickstart_aButton_path = _GetNodeValue( fileName, "/avalaunch/quickstart/abutton/path" ).Trim(newlines.ToCharArray());
				quickstart_aButton_fileName = _GetNodeValue( fileName, "/avalaunch/quickstart/abutton/filename" ).Trim(newlines.ToCharArray());
				quickstart_bButton_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/quickstart/bbutton", "enabled" ).Trim(newlines.ToCharArray()) );
				quickstart_bButton_path = _GetNodeValue( fileName, "/avalaunch/quickstart/bbutton/path" ).Trim(newlines.ToCharArray());
				quickstart_bButton_fileName = _GetNodeValue( fileName, "/avalaunch/quickstart/bbutton/filename" ).Trim(newlines.ToCharArray());
				quickstart_xButton_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/quickstart/xbutton", "enabled" ).Trim(newlines.ToCharArray()) );
				quickstart_xButton_path = _GetNodeValue( fileName, "/avalaunch/quickstart/xbutton/path" ).Trim(newlines.ToCharArray());
				quickstart_xButton_fileName = _GetNodeValue( fileName, "/avalaunch/quickstart/xbutton/filename" ).Trim(newlines.ToCharArray());
				quickstart_yButton_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/quickstart/ybutton", "enabled" ).Trim(newlines.ToCharArray()) );
				quickstart_yButton_path = _GetNodeValue( fileName, "/avalaunch/quickstart/ybutton/path" ).Trim(newlines.ToCharArray());
				quickstart_yButton_fileName = _GetNodeValue( fileName, "/avalaunch/quickstart/ybutton/filename" ).Trim(newlines.ToCharArray());
				//quickstart end

				//user tag and attributes
				user_name = _GetAttributeValue( fileName, "/avalaunch/user", "name" ).Trim(newlines.ToCharArray());
				user_password = _GetAttributeValue( fileName, "/avalaunch/user", "password" ).Trim(newlines.ToCharArray());
				//user tag and attributes end

				//skin
				user_skin_name = _GetAttributeValue( fileName, "/avalaunch/user/skin", "name" ).Trim(newlines.ToCharArray());
				user_skin_path = _GetNodeValue( fileName, "/avalaunch/user/skin/path" ).Trim(newlines.ToCharArray());
				user_skin_fileName = _GetNodeValue( fileName, "/avalaunch/user/skin/filename" ).Trim(newlines.ToCharArray());
				//skin end

				//preferences
				user_preferences_keyboardType = _CheckKey( fileName, "/avalaunch/user/preferences/keyboard", "type" );
				user_preferences_irRemoteSensitivity = _ConvertorInt( _GetAttributeValue( fileName, "/avalaunch/user/preferences/ir-remote", "sensitivity" ).Trim(newlines.ToCharArray()) );
				user_preferences_windowTransparency = _ConvertorInt( _GetAttributeValue( fileName, "/avalaunch/user/preferences/window", "transparency" ).Trim(newlines.ToCharArray()) );
				user_preferences_led_idle = _CheckLed( fileName, "/avalaunch/user/preferences/led", "idle" );
				user_preferences_led_busy = _CheckLed( fileName, "/avalaunch/user/preferences/led", "busy" );
				user_preferences_screenSaver_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/user/preferences/screensaver", "enabled" ).Trim(newlines.ToCharArray()) );
				user_preferences_screenSaver_delay = _ConvertorInt( _GetAttributeValue( fileName, "/avalaunch/user/preferences/screensaver", "delay" ).Trim(newlines.ToCharArray()) );
				user_preferences_APODEnabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/user/preferences/apod", "enabled" ).Trim(newlines.ToCharArray()) );
				//preferences end

				//launcher
				user_launcher_icons_display = _Convertor( _GetAttributeValue( fileName, "/avalaunch/user/launcher/icons", "display" ).Trim(newlines.ToCharArray()) );
				user_launcher_icons_rotate = _Convertor( _GetAttributeValue( fileName, "/avalaunch/user/launcher/icons", "rotate" ).Trim(newlines.ToCharArray()) );
				user_launcher_icons_overRide = _Convertor( _GetAttributeValue( fileName, "/avalaunch/user/launcher/icons", "override" ).Trim(newlines.ToCharArray()) );
				user_launcher_audioPlayer_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/user/launcher/audioplayer", "enabled" ).Trim(newlines.ToCharArray()) );
				user_launcher_audioPlayer_path = _GetAttributeValue( fileName, "/avalaunch/user/launcher/audioplayer", "path" ).Trim(newlines.ToCharArray());
				user_launcher_moviePlayer_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/user/launcher/movieplayer", "enabled" ).Trim(newlines.ToCharArray()) );
				user_launcher_moviePlayer_path = _GetAttributeValue( fileName, "/avalaunch/user/launcher/movieplayer", "path" ).Trim(newlines.ToCharArray());
				//launcher end

				//irc
				user_irc_font_name = _GetAttributeValue( fileName, "/avalaunch/user/irc/font", "name" ).Trim(newlines.ToCharArray());
				user_irc_font_size = _ConvertorInt( _GetAttributeValue( fileName, "/avalaunch/user/irc/font", "size" ).Trim(newlines.ToCharArray()) );
				user_irc_server = _GetNodeValue( fileName, "/avalaunch/user/irc/server" ).Trim(newlines.ToCharArray());
				user_irc_nick = _GetNodeValue( fileName, "/avalaunch/user/irc/nick" ).Trim(newlines.ToCharArray());
				user_irc_altNick = _GetNodeValue( fileName, "/avalaunch/user/irc/altnick" ).Trim(newlines.ToCharArray());
				//irc end

				//telnet
				user_telnet_font_name = _GetAttributeValue( fileName, "/avalaunch/user/telnet/font", "name" ).Trim(newlines.ToCharArray());
				user_telnet_font_size = _ConvertorInt( _GetAttributeValue( fileName, "/avalaunch/user/telnet/font", "size" ).Trim(newlines.ToCharArray()) );
				user_telnet_server = _GetNodeValue( fileName, "/avalaunch/user/telnet/server" ).Trim(newlines.ToCharArray());
				//telnet end

				//menu
				user_menu_font_name = _GetAttributeValue( fileName, "/avalaunch/user/menu/font", "name" ).Trim(newlines.ToCharArray());
				user_menu_font_size = _ConvertorInt( _GetAttributeValue( fileName, "/avalaunch/user/menu/font", "size" ).Trim(newlines.ToCharArray()) );
				// s is reused for the media player and each menu list; a null from either reader
				// makes the indexing throw, and the catch reports it.
				string[] s = _GetMediaPlayer( fileName );
				user_menu_mediaPlayer_name = s[0];
				user_menu_mediaPlayer_path = s[1];
				// The lists are looked up by these fixed preset names, so a list whose presetname
				// differs is not found and the load fails.
				s = _GetMenu( fileName, "Games" );
				user_menu_games_name = s[0];
				user_menu_games_path1_scanLevel = _ConvertorInt( s[1] );
				user_menu_games_path1_path = s[2];
				user_menu_games_path2_scanLevel = _ConvertorInt( s[3] );
				user_menu_games_path2_path = s[4];
				s = _GetMenu( fileName, "Applications" );
				user_menu_apps_name = s[0];
				user_menu_apps_path1_scanLevel = _ConvertorInt( s[1] );
				user_menu_apps_path1_path = s[2];
				user_menu_apps_path2_scanLevel = _ConvertorInt( s[3] );
				user_menu_apps_path2_path = s[4];
				s = _GetMenu( fileName, "Emulators" );
				user_menu_emuls_name = s[0];
				user_menu_emuls_path1_scanLevel = _ConvertorInt( s[1] );
				user_menu_emuls_path1_path = s[2];
				user_menu_emuls_path2_scanLevel = _ConvertorInt( s[3] );
				user_menu_emuls_path2_path = s[4];
				// These function values are the same ones write emits for each enabled menu item.
				user_menu_fileManager_enabled = _CheckPreset( fileName, "FileManager" );
				user_menu_irc_enabled = _CheckPreset( fileName, "IRC");
				user_menu_telnet_enabled = _CheckPreset( fileName, "Telnet");
				user_menu_settings_enabled = _CheckPreset( fileName, "Settings");
				user_menu_restart_enabled = _CheckPreset( fileName, "Restart");
				user_menu_shutdown_enabled = _CheckPreset( fileName, "Shutdown");
				//menu end


				//sound
				user_sound_backGroundMusic_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/user/sound/backgroundmusic", "enabled" ).Trim(newlines.ToCharArray()) );
				user_sound_backGroundMusic_path = _GetNodeValue( fileName, "/avalaunch/user/sound/backgroundmusic/path" ).Trim(newlines.ToCharArray());

				//new mods addons
				user_sound_backGroundMusic_cdda = _Convertor( _GetAttributeValue( fileName, "/avalaunch/user/sound/backgroundmusic", "cdda" ).Trim(newlines.ToCharArray()) );
				user_sound_backGroundMusic_cdmp3 = _Convertor( _GetAttributeValue( fileName, "/avalaunch/user/sound/backgroundmusic", "cdmp3" ).Trim(newlines.ToCharArray()) );
				user_newsfeed_enabled = _Convertor( _GetAttributeValue( fileName, "/avalaunch/user/newsfeed", "enabled" ).Trim(newlines.ToCharArray()) );
				// n holds the three source urls in document order; a url attribute that is absent
				// gives null here rather than an empty string.
				string[] n = _GetnewsfeedSources( fileName );
				user_newsfeed_source1 = n[0];
				user_newsfeed_source2 = n[1];
				user_newsfeed_source3 = n[2];
				user_launcher_videoMode_autoRegion = _Convertor( _GetAttributeValue( fileName, "/avalaunch/user/launcher/videomode", "autoregion" ).Trim(newlines.ToCharArray()) );
			}
			catch( Exception e1 ) {
				// Every failure, including a missing node, bad number text or an I/O error, is
				// rethrown as a plain Exception. Its message is this text plus the cause's
				// message, and the cause is kept as InnerException.
				string s1 = "Bad XML file format, don't use regular XML file, generate a blank one from the application, then modify it to your needs.";
				throw new Exception( s1 + e1.Message, e1 );
			}
		}

		/// <summary>
		/// Defaults for a new file. Text fields get a single space; after write and Read, trimming
		/// turns " " into "". For example, quickstart_aButton_path goes from " " to "", so a
		/// default object does not read back exactly as it was.
		/// </summary>
		private void _Init() {
			//language
			language = " ";
			//language end

			//clock
			clock_sntp_enabled = false;
			clock_sntp_server = "0.0.0.0";
			clock_sntp_port = 0;
			//clock end

			//network
			network_setup = false;
			network_type = "dhcp";
			network_ip = "0.0.0.0";
			network_subnet = "0.0.0.0";
			network_gateway = "0.0.0.0";
			network_dns1 = "0.0.0.0";
			network_dns2 = "0.0.0.0";
			//network end

			//proxy
			network_proxy_enabled = false ;
			network_proxy_server = "0.0.0.0";
			network_proxy_port = 0;
			//proxy end

			//ftpserver
			ftpServer_enabled = false;
			ftpServer_showRootFreeSpace = false;
			ftpServer_port = 0;
			ftpServer_maxusers = 0;
			//ftpserver end

			//quickstart
			quickstart_enableLastRun = false;
			quickstart_rightTrigger_enabled = false;
			quickstart_rightTrigger_path = " ";
			quickstart_rightTrigger_fileName = " ";
			quickstart_aButton_enabled = false;
			quickstart_aButton_path = " ";
			quickstart_aButton_fileName = " ";
			quickstart_bButton_enabled = false;
			quickstart_bButton_path = " ";
			quickstart_bButton_fileName = " ";
			quickstart_xButton_enabled = false;
			quickstart_xButton_path = " ";
			quickstart_xButton_fileName = " ";
			quickstart_yButton_enabled = false;
			quickstart_yButton_path = " ";
			quickstart_yButton_fileName = " ";
			//quickstart end

			//user tag and attributes
			user_name = " ";
			user_password = " ";
			//user tag and attributes end

			//skin
			user_skin_name = " ";
			user_skin_path = " ";
			user_skin_fileName = " ";
			//skin end

			//preferences
			user_preferences_keyboardType = keyboardType.xToolBox;
			user_preferences_irRemoteSensitivity = 0;
			user_preferences_windowTransparency = 0;
			// The led defaults are green for idle and red for busy, written back as those
			// lowercase names.
			user_preferences_led_idle = led.green;
			user_preferences_led_busy = led.red;
			user_preferences_screenSaver_enabled = false;
			user_preferences_screenSaver_delay = 0;
			user_preferences_APODEnabled = false;
			//preferences end

			//launcher
			user_launcher_icons_display = false;
			user_launcher_icons_rotate = false;
			user_launcher_icons_overRide = false;
			user_launcher_audioPlayer_enabled = false;
			user_launcher_audioPlayer_path = " ";
			user_launcher_moviePlayer_enabled = false;
			user_launcher_moviePlayer_path = " ";
			//launcher end

			//irc
			user_irc_font_name = " ";
			user_irc_font_size = 0;
			user_irc_server = " ";
			user_irc_nick = " ";
			user_irc_altNick = " ";
			//irc end

			//telnet
			user_telnet_font_name = " ";
			user_telnet_font_size = 0;
			user_telnet_server = " ";
			//telnet end

			//sound
			user_sound_backGroundMusic_enabled = false;
			user_sound_backGroundMusic_path = " ";
			//sound end

			//menu
			user_menu_font_name = " ";
			user_menu_font_size = 0;
            // These names must match the fixed names that Read looks up, the media player name and
            // "Games", "Applications" and "Emulators", so a written default file can be read back.
            user_menu_mediaPlayer_name = "XBox Media Player";
			user_menu_mediaPlayer_path = " ";
            user_menu_games_name = "Games";
			user_menu_games_path1_scanLevel = 0;
			user_menu_games_path1_path = " ";
			user_menu_games_path2_scanLevel = 0;
			user_menu_games_path2_path = " ";
            user_menu_apps_name = "Applications";
            user_menu_apps_path1_scanLevel = 0;
			user_menu_apps_path1_path = " ";
			user_menu_apps_path2_scanLevel = 0;
			user_menu_apps_path2_path = " ";
            user_menu_emuls_name = "Emulators";
            user_menu_emuls_path1_scanLevel = 0;
			user_menu_emuls_path1_path = " ";
			user_menu_emuls_path2_scanLevel = 0;
			user_menu_emuls_path2_path = " ";
			// All menu switches start false, so write emits none of the function items and a
			// reread keeps them false.
			user_menu_fileManager_enabled = false;
			user_menu_irc_enabled = false;
			user_menu_telnet_enabled = false;
			user_menu_settings_enabled = false;
			user_menu_restart_enabled = false;
			user_menu_shutdown_enabled = false;
			//menu end

			//new mods addons
			user_sound_backGroundMusic_cdda = false;
			user_sound_backGroundMusic_cdmp3 = false;
			user_newsfeed_enabled = false;
			user_newsfeed_source1 = " ";
			user_newsfeed_source2 = " ";
			user_newsfeed_source3 = " ";
			user_launcher_videoMode_autoRegion = false;
		}

		/// <summary>
		/// last write of avalaunch.xml, overwrites file
		/// </summary>
		/// <param name="fileName"></param>
		public void write( string fileName ) {
			// Creates or overwrites fileName. A null encoding makes the writer use UTF-8, and no
			// XML declaration is written because WriteStartDocument is never called.
			XmlTextWriter writer = new XmlTextWriter( fileName, null );
			// The indentation adds whitespace that the readers trim or skip with MoveToContent.
			writer.Formatting = Formatting.Indented;
			writer.WriteStartElement( "avalaunch" );
			// This comment is not part of any element's text, so it does not affect the values the
			// XPath readers return.
			writer.WriteComment( "\n\t\tThis file was created by XConfigurator\n\t\tA tool made in C# by JalmeTro\n\t\tFeel free to redistribute but please do not delete theses lines and give me some credits\n\t" );

			//language
			writer.WriteStartElement( "language" );
				writer.WriteString( language );
			writer.WriteEndElement();
			//language end

			//clock
			writer.WriteStartElement( "clock" );
				//sntp
				writer.WriteStartElement( "sntp" );
					// Each attribute must be written while its start tag is still open, before any
					// child element or text.
					writer.WriteAttributeString( "enabled", _EvaluateBool( clock_sntp_enabled ) );

					writer.WriteStartElement( "server" );
						writer.WriteString( clock_sntp_server );
					writer.WriteEndElement();

					writer.WriteStartElement( "port" );
						// Ints are written with ToString and parsed back with Convert.ToInt32 by
						// _Init.
						writer.WriteString( clock_sntp_port.ToString() );
					writer.WriteEndElement();
				//sntp end
				writer.WriteEndElement(); 
			//clock end
			writer.WriteEndElement();

			//network
			writer.WriteStartElement( "network" );
				writer.WriteAttributeString( "setup", _EvaluateBool( network_setup ) );
				writer.WriteAttributeString( "type", network_type );

				writer.WriteStartElement( "ip" );
					writer.WriteString( network_ip );
				writer.WriteEndElement();

				writer.WriteStartElement( "subnet" );
					writer.WriteString( network_subnet );
				writer.WriteEndElement();

				writer.WriteStartElement( "gateway" );
					writer.WriteString( network_gateway );
				writer.WriteEndElement();

				writer.WriteStartElement( "dns1" );
					writer.WriteString( network_dns1 );
				writer.WriteEndElement();

				writer.WriteStartElement( "dns2" );
					writer.WriteString( network_dns2 );
				writer.WriteEndElement();

				//proxy
				writer.WriteStartElement( "proxy" );
					writer.WriteAttributeString( "enabled", _EvaluateBool( network_proxy_enabled ) );

					writer.WriteStartElement( "server" );
						writer.WriteString( network_proxy_server );
					writer.WriteEndElement();

					writer.WriteStartElement( "port" );
						writer.WriteString( network_proxy_port.ToString() );
					writer.WriteEndElement();
				//proxy end
				writer.WriteEndElement();
			//network end
			writer.WriteEndElement();

			//ftpserver
			writer.WriteStartElement( "ftpserver" );
				writer.WriteAttributeString( "enabled", _EvaluateBool( ftpServer_enabled ) );
				writer.WriteAttributeString( "showrootfreespace", _EvaluateBool( ftpServer_showRootFreeSpace ) );

				writer.WriteStartElement( "port" );
					writer.WriteString( ftpServer_port.ToString() );
				writer.WriteEndElement();

				writer.WriteStartElement( "maxusers" );
					writer.WriteString( ftpServer_maxusers.ToString() );
				writer.WriteEndElement();
			//ftpserver end
			writer.WriteEndElement();

			//quickstart
			writer.WriteStartElement( "quickstart" );
					// enablelastrun is stored as element text rather than as an attribute, which
					// is why _Init reads it with _GetNodeValue.
					writer.WriteStartElement( "enablelastrun" );
						writer.WriteString( _EvaluateBool( quickstart_enableLastRun ) );
					writer.WriteEndElement();

					//right trigger
					writer.WriteStartElement( "righttrigger" );
						writer.WriteAttributeString( "enabled", _EvaluateBool( quickstart_rightTrigger_enabled ) );

						writer.WriteStartElement( "path" );
							writer.WriteString( quickstart_rightTrigger_path );
						writer.WriteEndElement();

						writer.WriteStartElement( "filename" );
							writer.WriteString( quickstart_rightTrigger_fileName );
						writer.WriteEndElement();
					//right trigger end
					writer.WriteEndElement();

					//a button
					writer.WriteStartElement( "abutton" );
						writer.WriteAttributeString( "enabled", _EvaluateBool( quickstart_aButton_enabled ) );

						writer.WriteStartElement( "path" );
							writer.WriteString( quickstart_aButton_path );
						writer.WriteEndElement();

						writer.WriteStartElement( "filename" );
							writer.WriteString( quickstart_aButton_fileName );
						writer.WriteEndElement();
					//a button end
					writer.WriteEndElement();

					//b button
					writer.WriteStartElement( "bbutton" );
						writer.WriteAttributeString( "enabled", _EvaluateBool( quickstart_bButton_enabled ) );

						writer.WriteStartElement( "path" );
							writer.WriteString( quickstart_bButton_path );
						writer.WriteEndElement();

						writer.WriteStartElement( "filename" );
							writer.WriteString( quickstart_bButton_fileName );
						writer.WriteEndElement();
					//b button end
					writer.WriteEndElement();

					//x button
					writer.WriteStartElement( "xbutton" );
						writer.WriteAttributeString( "enabled", _EvaluateBool( quickstart_xButton_enabled ) );

						writer.WriteStartElement( "path" );
							writer.WriteString( quickstart_xButton_path );
						writer.WriteEndElement();

						writer.WriteStartElement( "filename" );
							writer.WriteString( quickstart_xButton_fileName );
						writer.WriteEndElement();
					//x button end
					writer.WriteEndElement();

					//y button
					writer.WriteStartElement( "ybutton" );
						writer.WriteAttributeString( "enabled", _EvaluateBool( quickstart_yButton_enabled ) );

						writer.WriteStartElement( "path" );
							writer.WriteString( quickstart_yButton_path );
						writer.WriteEndElement();

						writer.WriteStartElement( "filename" );
							writer.WriteString( quickstart_yButton_fileName );
						writer.WriteEndElement();
					//y button end
					writer.WriteEndElement();
			//quickstart end
			writer.WriteEndElement();

			//user tag and attributes
			writer.WriteStartElement( "user" );
				// The user element stays open for every section that follows, through menu, and is
				// closed by the first of the two final WriteEndElement calls.
				writer.WriteAttributeString( "name", user_name );
				writer.WriteAttributeString( "password", user_password );
			//user tag and attributes end

				//skin
				writer.WriteStartElement( "skin" );
					writer.WriteAttributeString( "name", user_skin_name );

					writer.WriteStartElement( "path" );
						writer.WriteString( user_skin_path );
					writer.WriteEndElement();

					writer.WriteStartElement( "filename" );
						writer.WriteString( user_skin_fileName );
					writer.WriteEndElement();
				//skin end
				writer.WriteEndElement();

				//preferences
				writer.WriteStartElement( "preferences" );
					//keyboard
					writer.WriteStartElement( "keyboard" );
						// Writes "1" or "2", the codes _CheckKey maps back; only these two members
						// produce a type attribute.
						switch( user_preferences_keyboardType ) {
							case keyboardType.xbFtp:
								writer.WriteAttributeString( "type", "1" );
								break;
							case keyboardType.xToolBox:
								writer.WriteAttributeString( "type", "2" );
								break;
						}
					writer.WriteEndElement();
					//keyboard end

					//ir-remote
					writer.WriteStartElement( "ir-remote" );
						writer.WriteAttributeString( "sensitivity", user_preferences_irRemoteSensitivity.ToString() );
					writer.WriteEndElement();
					//ir-remote end

					//window
					writer.WriteStartElement( "window" );
						writer.WriteAttributeString( "transparency", user_preferences_windowTransparency.ToString() );
					writer.WriteEndElement();
					//window end

					//led
					writer.WriteStartElement( "led" );
						// Writes the enum member name, which _CheckLed matches back to the same
						// led value.
						writer.WriteAttributeString( "idle", user_preferences_led_idle.ToString() );
						writer.WriteAttributeString( "busy", user_preferences_led_busy.ToString() );
					writer.WriteEndElement();
					//led end

					//screensaver
					writer.WriteStartElement( "screensaver" );
						writer.WriteAttributeString( "enabled", _EvaluateBool( user_preferences_screenSaver_enabled ) );
						writer.WriteAttributeString( "delay", user_preferences_screenSaver_delay.ToString() );
					writer.WriteEndElement();
					//screensaver end

					//apod
					writer.WriteStartElement( "apod" );
						writer.WriteAttributeString( "enabled", _EvaluateBool( user_preferences_APODEnabled ) );
					//apod end
					writer.WriteEndElement();
				//preferences end
				writer.WriteEndElement();

				//sound
				writer.WriteStartElement( "sound" );
					//backgroundmusic
					writer.WriteStartElement( "backgroundmusic" );
						writer.WriteAttributeString( "enabled", _EvaluateBool( user_sound_backGroundMusic_enabled ) );
						writer.WriteAttributeString( "cdda", _EvaluateBool( user_sound_backGroundMusic_cdda ) );
						writer.WriteAttributeString( "cdmp3", _EvaluateBool( user_sound_backGroundMusic_cdmp3 ) );
						// The path child follows the three attributes, which had to be added
						// before it while the start tag was open.
						writer.WriteStartElement( "path" );
							writer.WriteString( user_sound_backGroundMusic_path );
						writer.WriteEndElement();
					//backgroundmusic end
					writer.WriteEndElement();
				//sound end
				writer.WriteEndElement();
				
				//newsfeed
				writer.WriteStartElement( "newsfeed" );
					writer.WriteAttributeString( "enabled", _EvaluateBool( user_newsfeed_enabled ) );
					// Three empty source elements, each with a url attribute, placed directly
					// inside newsfeed as _GetnewsfeedSources reads them; adding other children
					// before them would break that sequential read.
					writer.WriteStartElement( "source" );
					writer.WriteAttributeString( "url", user_newsfeed_source1 );
					writer.WriteEndElement();
					writer.WriteStartElement( "source" );
					writer.WriteAttributeString( "url", user_newsfeed_source2 );
					writer.WriteEndElement();
					writer.WriteStartElement( "source" );
					writer.WriteAttributeString( "url", user_newsfeed_source3 );
					writer.WriteEndElement();
				//newsfeed end
				writer.WriteEndElement();

				//launcher
				writer.WriteStartElement( "launcher" );
					//icons
					writer.WriteStartElement( "icons" );
						writer.WriteAttributeString( "display", _EvaluateBool( user_launcher_icons_display ) );
						writer.WriteAttributeString( "rotate", _EvaluateBool( user_launcher_icons_rotate ) );
						writer.WriteAttributeString( "override", _EvaluateBool( user_launcher_icons_overRide ) );
					//icons end
					writer.WriteEndElement();
					//videomode
					writer.WriteStartElement( "videomode" );
						writer.WriteAttributeString( "autoregion", _EvaluateBool( user_launcher_videoMode_autoRegion ) );
					//videomode end
					writer.WriteEndElement();
					//audioplayer
					writer.WriteStartElement( "audioplayer" );
						writer.WriteAttributeString( "enabled", _EvaluateBool( user_launcher_audioPlayer_enabled ) );
						writer.WriteAttributeString( "path", user_launcher_audioPlayer_path );
					//audioplayer end
					writer.WriteEndElement();
					
					//movieplayer
					writer.WriteStartElement( "movieplayer" );
						writer.WriteAttributeString( "enabled", _EvaluateBool( user_launcher_moviePlayer_enabled ) );
						writer.WriteAttributeString( "path", user_launcher_moviePlayer_path );
					//movieplayer end
					writer.WriteEndElement();
				//launcher end
				writer.WriteEndElement();

				//irc
				writer.WriteStartElement( "irc" );
					//font
					writer.WriteStartElement( "font" );
						writer.WriteAttributeString( "name", user_irc_font_name );
						writer.WriteAttributeString( "size", user_irc_font_size.ToString() );
					//font end	
					writer.WriteEndElement();

					//server
					writer.WriteStartElement( "server" );
						writer.WriteString( user_irc_server );
					//server end
					writer.WriteEndElement();

					//nick
					writer.WriteStartElement( "nick" );
						writer.WriteString( user_irc_nick );
					//nick end
					writer.WriteEndElement();

					//altnick
					writer.WriteStartElement( "altnick" );
						writer.WriteString( user_irc_altNick );
					//altnick end
					writer.WriteEndElement();
				//irc end
				writer.WriteEndElement();

				//telnet
				writer.WriteStartElement( "telnet" );
					//font
					writer.WriteStartElement( "font" );
						writer.WriteAttributeString( "name", user_telnet_font_name );
						writer.WriteAttributeString( "size", user_telnet_font_size.ToString() );
					//font end	
					writer.WriteEndElement();

					//server
					writer.WriteStartElement( "server" );
						writer.WriteString( user_telnet_server );
					//server end
					writer.WriteEndElement();
				//telnet end
				writer.WriteEndElement();

				//menu
				writer.WriteStartElement( "menu" );
					//font
					writer.WriteStartElement( "font" );
						writer.WriteAttributeString( "name", user_menu_font_name );
						writer.WriteAttributeString( "size", user_menu_font_size.ToString() );
					//font end	
					writer.WriteEndElement();

					//xbox media player
					writer.WriteStartElement( "item" );
						// _GetMediaPlayer finds this item by its name attribute, so the name must
						// stay equal to the fixed name it looks for.
						writer.WriteAttributeString( "name", user_menu_mediaPlayer_name );
						writer.WriteAttributeString( "path", user_menu_mediaPlayer_path );
					writer.WriteEndElement();

					//games
					writer.WriteStartElement( "list" );
							// _Init looks for the fixed name "Games", so a different value here
							// makes the next read of this file fail.
							writer.WriteAttributeString( "presetname", user_menu_games_name );

							writer.WriteStartElement( "path" );
							// The scanlevel attribute goes before WriteString because attributes
							// can only be added while the path start tag is open.
							writer.WriteAttributeString( "scanlevel", user_menu_games_path1_scanLevel.ToString() );
								writer.WriteString( user_menu_games_path1_path );
							writer.WriteEndElement();

							writer.WriteStartElement( "path" );
							// _GetMenu reads the two path elements in this order, so the first
							// becomes path1 and the second path2.
							writer.WriteAttributeString( "scanlevel", user_menu_games_path2_scanLevel.ToString() );
								writer.WriteString( user_menu_games_path2_path );
							writer.WriteEndElement();
						//games end
					writer.WriteEndElement();

					//Applications
					writer.WriteStartElement( "list" );
							writer.WriteAttributeString( "presetname", user_menu_apps_name );

							writer.WriteStartElement( "path" );
							writer.WriteAttributeString( "scanlevel", user_menu_apps_path1_scanLevel.ToString() );
							writer.WriteString( user_menu_apps_path1_path );
							writer.WriteEndElement();

							writer.WriteStartElement( "path" );
							writer.WriteAttributeString( "scanlevel", user_menu_apps_path2_scanLevel.ToString() );
							writer.WriteString( user_menu_apps_path2_path );
							writer.WriteEndElement();
						//Applications end
					writer.WriteEndElement();

					//Emulators
					writer.WriteStartElement( "list" );
							writer.WriteAttributeString( "presetname", user_menu_emuls_name );

							writer.WriteStartElement( "path" );
							writer.WriteAttributeString( "scanlevel", user_menu_emuls_path1_scanLevel.ToString() );
							writer.WriteString( user_menu_emuls_path1_path );
							writer.WriteEndElement();

							writer.WriteStartElement( "path" );
							writer.WriteAttributeString( "scanlevel", user_menu_emuls_path2_scanLevel.ToString() );
							writer.WriteString( user_menu_emuls_path2_path );
							writer.WriteEndElement();
					//Emulators end
					writer.WriteEndElement();

					//filemanager
					if( user_menu_fileManager_enabled ) {
						// The item is written only when the switch is on, so its presence alone
						// records the flag for _CheckPreset.
						writer.WriteStartElement( "item" );
							writer.WriteAttributeString( "presetname", "File manager" );
							writer.WriteAttributeString( "function", "FileManager" );
						writer.WriteEndElement();
					}

					//irc
					if( user_menu_irc_enabled ) {
						writer.WriteStartElement( "item" );
							writer.WriteAttributeString( "presetname", "IRC" );
							writer.WriteAttributeString( "function", "IRC" );
						writer.WriteEndElement();
					}

					//telnet
					if( user_menu_telnet_enabled ) {
						writer.WriteStartElement( "item" );
							writer.WriteAttributeString( "presetname", "Telnet" );
							writer.WriteAttributeString( "function", "Telnet" );
						writer.WriteEndElement();
					}

					//settings
					if( user_menu_settings_enabled ) {
						writer.WriteStartElement( "item" );
							writer.WriteAttributeString( "presetname", "Settings" );
							writer.WriteAttributeString( "function", "Settings" );
						writer.WriteEndElement();
					}

					//restart
					if( user_menu_restart_enabled ) {
						writer.WriteStartElement( "item" );
							writer.WriteAttributeString( "presetname", "Restart" );
							writer.WriteAttributeString( "function", "Restart" );
						writer.WriteEndElement();
					}

					//shutdown
					if( user_menu_shutdown_enabled ) {
						writer.WriteStartElement( "item" );
							writer.WriteAttributeString( "presetname", "Shutdown" );
							writer.WriteAttributeString( "function", "Shutdown" );
						writer.WriteEndElement();
					}
				//menu end
				writer.WriteEndElement();

			// Closes the user element that was opened before the skin section.
			writer.WriteEndElement();
			// Closes the avalaunch root element.
			writer.WriteEndElement();
			writer.Flush();
			// Close writes any remaining buffered output and releases the file.
			writer.Close();
		}
	}
}
