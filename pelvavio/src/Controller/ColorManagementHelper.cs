/*
 * Finds an installed RGB profile whose filename ends with a fixed suffix and caches its filename
 * and id in static fields. It also builds unmanaged BITMAPV5HEADER blocks that can carry an ICC
 * profile file's bytes right after the header. The id property fills its cache by reading the
 * filename property, which runs the engine lookup. Blocks returned by CreateBITMAPV5HEADER must be
 * released with DestroyBITMAPV5HEADER.
 */
using pelvavio;
using pelvavio.Controller;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
namespace pelvavio.Controller
{
	internal class ColorManagementHelper
	{
		/// <summary>
		/// Stays empty until a matching profile is found; while it is empty, every read of
		/// sRGBProfile repeats the engine scan.
		/// </summary>
		private static string _sRGBProfile = "";

		private static int _sRGBProfileId = -1;

		public static int sRGBProfileId
		{
			get
			{
				// Reading sRGBProfile fills both caches; if no installed profile matches, the id
				// stays -1 and the scan runs again on the next read.
				if (ColorManagementHelper._sRGBProfileId == -1)
				{
					ColorManagementHelper._sRGBProfile = ColorManagementHelper.sRGBProfile;
				}
				return ColorManagementHelper._sRGBProfileId;
			}
		}

		public static string sRGBProfile
		{
			get
			{
				if (string.IsNullOrEmpty(ColorManagementHelper._sRGBProfile))
				{
					string suffix = "NKsRGB.icm";
					pelvavio.Interface.Engine engine = ApplicationManager.getInstance().getEngine();
					pelvavio.Interface.ColorManager colorManager = engine.createColorManager();
					pelvavio.Interface.ColorProfileList installedRgbProfiles = colorManager.getInstalledRgbProfiles();
					try
					{
						int count = installedRgbProfiles.getCount();
						// The first profile whose filename ends with the suffix wins; an
						// EngineException during the scan is swallowed and leaves the caches
						// unchanged.
						for (int i = 0; i < count; i++)
						{
							pelvavio.Interface.ColorProfile profile = installedRgbProfiles.getProfile(i);
							string filename = profile.getFilename();
							if (filename.EndsWith(suffix))
							{
								ColorManagementHelper._sRGBProfile = filename;
								ColorManagementHelper._sRGBProfileId = profile.getId();
								break;
							}
						}
					}
					catch (pelvavio.Interface.EngineException)
					{
					}
					finally
					{
						// The profile list and the color manager are released whether or not a
						// match was found or an exception occurred.
						if (installedRgbProfiles != null)
						{
							installedRgbProfiles.erase();
						}
						colorManager.eraseColorManager();
					}
				}
				return ColorManagementHelper._sRGBProfile;
			}
		}

		private ColorManagementHelper()
		{
		}

		internal static IntPtr CreateBITMAPV5HEADER(Size imageSize, string profileFilename)
		{
			Win32.BITMAPV5HEADER header = default(Win32.BITMAPV5HEADER);
			header.bV5Size = (uint)Marshal.SizeOf(typeof(Win32.BITMAPV5HEADER));
			header.bV5Width = imageSize.Width;
			// A negative height makes the bitmap top-down: a 640x480 image gives bV5Height -480.
			header.bV5Height = -imageSize.Height;
			header.bV5Planes = 1;
			header.bV5BitCount = 24;
			header.bV5Compression = 0u;
			header.bV5SizeImage = 0u;
			header.bV5XPelsPerMeter = 0;
			header.bV5YPelsPerMeter = 0;
			header.bV5ClrUsed = 0u;
			header.bV5ClrImportant = 0u;
			header.bV5BlueMask = 255u;
			header.bV5GreenMask = 65280u;
			header.bV5RedMask = 16711680u;
			header.bV5AlphaMask = 4278190080u;
			header.bV5CSType = 1296188740u;
			header.bV5Endpoints = default(Win32.CIEXYZTRIPLE);
			header.bV5GammaRed = 0u;
			header.bV5GammaGreen = 0u;
			header.bV5GammaBlue = 0u;
			header.bV5Intent = default(Win32.LCSGAMUTMATCH);
			header.bV5Reserved = 0u;
			byte[] profile;
			try
			{
				// An empty filename, or any failure while opening or reading the file, leaves an
				// empty profile.
				if (profileFilename != "")
				{
					using (FileStream fileStream = File.OpenRead(profileFilename))
					{
						profile = new byte[fileStream.Length];
						fileStream.Read(profile, 0, (int)fileStream.Length);
					}
				}
				else
				{
					profile = new byte[0];
				}
			}
			catch
			{
				profile = new byte[0];
			}
			if (profile.Length == 0)
			{
				header.bV5CSType = 1934772034u;
			}
			else
			{
				// The profile is placed immediately after the header, so its offset equals
				// bV5Size; a 3144-byte profile yields a block of bV5Size + 3144 bytes.
				header.bV5ProfileData = header.bV5Size;
				header.bV5ProfileSize = (uint)profile.Length;
			}
			// The caller owns this unmanaged block and must free it with DestroyBITMAPV5HEADER.
			IntPtr headerBlock = Marshal.AllocHGlobal((int)header.bV5Size + profile.Length);
			Marshal.StructureToPtr(header, headerBlock, true);
			for (int i = 0; i < profile.Length; i++)
			{
				Marshal.WriteByte(headerBlock, (int)header.bV5Size + i, profile[i]);
			}
			return headerBlock;
		}

		internal static void DestroyBITMAPV5HEADER(IntPtr ptr)
		{
			Marshal.FreeHGlobal(ptr);
		}
	}
}
