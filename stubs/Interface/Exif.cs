// Stand-in for the image engine's metadata reader: the EXIF tags of a JPEG's APP1 segment or
// of a TIFF-structured file (TIFF, NEF, NRW), read from the file's bytes.
using System;
using System.Collections.Generic;
using System.Text;

namespace pelvavio.Interface
{
	internal static class Exif
	{
		internal const int DateTimeOriginal = 0x9003;
		internal const int Rating = 0x4746;
		private const int ExifIfd = 0x8769;

		/// <summary>The tags of IFD0 and the Exif IFD: numbers as int, text as string.</summary>
		internal static Dictionary<int, object> Read(byte[] file)
		{
			Dictionary<int, object> tags = new Dictionary<int, object>();
			int tiff = -1;
			if (file.Length > 4 && file[0] == 0xFF && file[1] == 0xD8)
			{
				// JPEG: walk the segments up to the APP1 that holds "Exif\0\0".
				for (int i = 2; i + 4 < file.Length && file[i] == 0xFF; i += 2 + (file[i + 2] << 8 | file[i + 3]))
					if (file[i + 1] == 0xE1 && i + 10 < file.Length && Encoding.ASCII.GetString(file, i + 4, 4) == "Exif")
					{
						tiff = i + 10;
						break;
					}
			}
			else if (file.Length > 8 && (file[0] == 'I' || file[0] == 'M'))
				tiff = 0;
			if (tiff < 0)
				return tags;
			try
			{
				bool little = file[tiff] == 'I';
				ReadIfd(file, tiff, little, (int)Number(file, tiff + 4, 4, little), tags);
				if (tags.ContainsKey(ExifIfd))
					ReadIfd(file, tiff, little, (int)tags[ExifIfd], tags);
			}
			catch (IndexOutOfRangeException)
			{
				// A cut-off block keeps the tags read so far.
			}
			return tags;
		}

		private static void ReadIfd(byte[] file, int tiff, bool little, int offset, Dictionary<int, object> tags)
		{
			int count = (int)Number(file, tiff + offset, 2, little);
			for (int e = 0; e < count; e++)
			{
				int entry = tiff + offset + 2 + e * 12;
				int tag = (int)Number(file, entry, 2, little);
				int type = (int)Number(file, entry + 2, 2, little);
				int length = (int)Number(file, entry + 4, 4, little);
				if (type == 2)
				{
					int data = length > 4 ? tiff + (int)Number(file, entry + 8, 4, little) : entry + 8;
					tags[tag] = Encoding.ASCII.GetString(file, data, length).TrimEnd('\0');
				}
				else if (type == 3)
					tags[tag] = (int)Number(file, entry + 8, 2, little);
				else if (type == 4)
					tags[tag] = (int)Number(file, entry + 8, 4, little);
			}
		}

		private static long Number(byte[] file, int at, int size, bool little)
		{
			long value = 0;
			for (int i = 0; i < size; i++)
				value |= (long)file[at + i] << (8 * (little ? i : size - 1 - i));
			return value;
		}
	}
}
