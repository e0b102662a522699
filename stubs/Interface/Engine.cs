// Stand-in for the native image engine: pictures, filter chains, settings files, formats and
// colour profiles on System.Drawing. It renders no filter: pixels pass through unchanged.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using pelvavio.Interface.Types;

namespace pelvavio.Interface
{
	public class EngineException : Exception
	{
		public EngineException(string message) : base(message) { }
	}

	public partial class Engine
	{
		// Extensions per format; the raw ones are TIFF-structured, so System.Drawing reads them.
		private static readonly string[][] s_formats =
		{
			new[] { "jpg", "jpeg" }, new[] { "tif", "tiff" }, new[] { "png" }, new[] { "bmp" }, new[] { "nef", "nrw" }
		};
		private FilterChain _activeChain;

		/// <summary>The folder of installed colour profiles; the setting ColorProfileFolder may point elsewhere.</summary>
		public static string ColorProfileFolder = "/usr/share/color/icc";

		public Picture createPicture(string path)
		{
			return new Picture(path);
		}

		public FilterChain createFilterChain(bool withUndo)
		{
			return new FilterChain();
		}

		public FilterChain getActiveFilterChain()
		{
			return _activeChain;
		}

		public void setActiveFilterChain(FilterChain chain)
		{
			_activeChain = chain;
		}

		/// <summary>The names of the filters the engine offers, in menu order.</summary>
		public string[] getFilterNames()
		{
			return FilterCatalogue.Names;
		}

		public Filter createFilter(string name)
		{
			return FilterCatalogue.Create(name);
		}

		/// <summary>A control point of that kind: blackpoint, whitepoint, neutralpoint, colorpoint, redeye, selection.</summary>
		public Filter createControlPoint(string kind)
		{
			return FilterCatalogue.Create(FilterCatalogue.NameOfKind(kind));
		}

		/// <summary>The extensions of every format the engine reads, "" past the last.</summary>
		public FFMinfo createFFMinfo()
		{
			return new FFMinfo(s_formats.SelectMany(f => f).ToArray());
		}

		/// <summary>The extensions of the format that reads the file, by its extension.</summary>
		public FFMinfo createFFMinfoForFile(string path)
		{
			string ext = Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
			string[] format = s_formats.FirstOrDefault(f => f.Contains(ext));
			if (format == null)
				throw new EngineException("No format reads " + path);
			return new FFMinfo(format);
		}

		public ColorManager createColorManager()
		{
			return new ColorManager();
		}

		/// <summary>Writes the chain's filters and their parameters as XML.</summary>
		public void savePictureSettings(string path, FilterChain chain, IPTC iptc)
		{
			XElement root = new XElement("settings");
			foreach (Filter filter in chain.getFilters())
				root.Add(new XElement("filter", new XAttribute("name", filter.getName()),
					filter.getParameters().Select(p => new XElement("parameter",
						new XAttribute("name", p.Name), new XAttribute("type", p.Type),
						new XAttribute("int", p.Value.aInt), new XAttribute("double", p.Value.aDouble.ToString(CultureInfo.InvariantCulture)),
						p.Value.aArray == null ? null : p.Value.aArray.Select(s => new XElement("item", s)),
						p.Value.aVector == null ? null : p.Value.aVector.Select(d => new XElement("v", d.ToString(CultureInfo.InvariantCulture)))))));
			root.Save(path);
		}

		/// <summary>Reads a settings file into a new chain without a picture.</summary>
		public void loadPictureSettings(string path, out FilterChain chain, out IPTC iptc)
		{
			XElement root;
			try
			{
				root = XElement.Load(path);
			}
			catch (Exception ex)
			{
				throw new EngineException(ex.Message);
			}
			chain = new FilterChain();
			foreach (XElement element in root.Elements("filter"))
			{
				Filter filter = FilterCatalogue.Create((string)element.Attribute("name"));
				foreach (XElement p in element.Elements("parameter"))
				{
					IPMParameter parameter = new IPMParameter();
					parameter.Name = (string)p.Attribute("name");
					parameter.Type = (IPMParameterType)Enum.Parse(typeof(IPMParameterType), (string)p.Attribute("type"));
					parameter.Value.aInt = (int)p.Attribute("int");
					parameter.Value.aDouble = double.Parse((string)p.Attribute("double"), CultureInfo.InvariantCulture);
					if (p.Elements("item").Any())
						parameter.Value.aArray = p.Elements("item").Select(i => i.Value).ToArray();
					if (p.Elements("v").Any())
						parameter.Value.aVector = p.Elements("v").Select(v => double.Parse(v.Value, CultureInfo.InvariantCulture)).ToArray();
					filter.setParameter(parameter);
				}
				chain.addFilter(filter);
			}
			chain.clearUndo();
			iptc = new IPTC(IntPtr.Zero);
		}
	}

	public class Picture
	{
		private string _fileName;
		private Bitmap _bitmap;
		private Dictionary<int, object> _tags;

		/// <summary>Reads the file by its content, whatever its extension.</summary>
		internal Picture(string path)
		{
			try
			{
				byte[] file = File.ReadAllBytes(path);
				using (MemoryStream stream = new MemoryStream(file))
				using (Image image = Image.FromStream(stream))
					_bitmap = new Bitmap(image);
				_tags = Exif.Read(file);
			}
			catch (Exception ex)
			{
				throw new EngineException("Cannot read " + path + ": " + ex.Message);
			}
			_fileName = path;
		}

		public static bool IsValid(Picture picture)
		{
			return picture != null && picture._bitmap != null;
		}

		public string getFileName()
		{
			return _fileName;
		}

		/// <summary>The rendered picture; the stand-in renders no filter.</summary>
		public Bitmap getBitmap()
		{
			return _bitmap;
		}

		/// <summary>The shooting time from EXIF DateTimeOriginal (0x9003).</summary>
		public void getDateTime(out int year, out int month, out int day, out int hour, out int minute, out int second)
		{
			object text;
			DateTime dt;
			if (!_tags.TryGetValue(Exif.DateTimeOriginal, out text) || !DateTime.TryParseExact(text as string,
				"yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
				throw new EngineException("No shooting date in " + _fileName);
			year = dt.Year; month = dt.Month; day = dt.Day;
			hour = dt.Hour; minute = dt.Minute; second = dt.Second;
		}

		/// <summary>The EXIF rating (0 to 5 stars), -1 where the file has none.</summary>
		public int getRating()
		{
			object rating;
			return _tags.TryGetValue(Exif.Rating, out rating) && rating is int ? (int)rating : -1;
		}

		public void erase()
		{
			if (_bitmap != null)
				_bitmap.Dispose();
			_bitmap = null;
		}
	}

	public class SavePicture
	{
		private Picture _picture;
		private string _path;

		internal SavePicture(Picture picture, string path)
		{
			_picture = picture;
			_path = path;
		}

		public static bool IsValid(SavePicture savePicture)
		{
			return savePicture != null && savePicture._picture != null;
		}

		/// <summary>Writes the picture in the format of the target's extension.</summary>
		public void save()
		{
			ImageFormat format;
			switch (Path.GetExtension(_path).ToLowerInvariant())
			{
				case ".jpg": case ".jpeg": format = ImageFormat.Jpeg; break;
				case ".tif": case ".tiff": format = ImageFormat.Tiff; break;
				case ".png": format = ImageFormat.Png; break;
				case ".bmp": format = ImageFormat.Bmp; break;
				// Raw NEF and NRW are TIFF-structured.
				case ".nef": case ".nrw": format = ImageFormat.Tiff; break;
				default: throw new EngineException("No format writes " + _path);
			}
			try
			{
				_picture.getBitmap().Save(_path, format);
			}
			catch (Exception ex)
			{
				throw new EngineException(ex.Message);
			}
		}

		public void eraseSave()
		{
			_picture = null;
		}
	}

	public class IPTC
	{
		private bool _valid = true;

		/// <summary>IntPtr.Zero gives an empty block.</summary>
		public IPTC(IntPtr data) { }

		public static bool IsValid(IPTC iptc)
		{
			return iptc != null && iptc._valid;
		}

		public void eraseIPTC()
		{
			_valid = false;
		}
	}

	public class FFMinfo
	{
		private string[] _extensions;

		internal FFMinfo(string[] extensions)
		{
			_extensions = extensions;
		}

		/// <summary>The j-th extension, "" past the last.</summary>
		public string getFFMext(int j)
		{
			return j < _extensions.Length ? _extensions[j] : "";
		}

		public void eraseFFMinfo() { }
	}

	public class ColorManager
	{
		/// <summary>The .icc and .icm files of the colour-profile folder, by name.</summary>
		public ColorProfileList getInstalledRgbProfiles()
		{
			string[] files = Directory.Exists(Engine.ColorProfileFolder)
				? Directory.GetFiles(Engine.ColorProfileFolder).Where(f => f.EndsWith(".icc", StringComparison.OrdinalIgnoreCase)
					|| f.EndsWith(".icm", StringComparison.OrdinalIgnoreCase)).OrderBy(f => f, StringComparer.Ordinal).ToArray()
				: new string[0];
			return new ColorProfileList(files);
		}

		public void eraseColorManager() { }
	}

	public class ColorProfileList
	{
		private string[] _files;

		internal ColorProfileList(string[] files)
		{
			_files = files;
		}

		public int getCount()
		{
			return _files.Length;
		}

		public ColorProfile getProfile(int i)
		{
			return new ColorProfile(_files[i], i);
		}

		public void erase() { }
	}

	public class ColorProfile
	{
		private string _file;
		private int _id;

		internal ColorProfile(string file, int id)
		{
			_file = file;
			_id = id;
		}

		public string getFilename()
		{
			return _file;
		}

		public int getId()
		{
			return _id;
		}
	}
}
