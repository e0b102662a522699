/*
 * Serves a fixed table of 664 pictures from one embedded resource set, looked up by ImageEnum
 * value, and also converts bitmaps to icons. The static constructor fills the name table first.
 * The first read of Instance then runs the private constructor, which looks up each name through
 * one ResourceManager and stores the result in a parallel array, with null for a miss. After that
 * the indexer only reads that array, so every caller shares the same Image objects for as long as
 * the static instance lives. BitmapToIcon and its Image-taking wrapper do not touch the table:
 * they rescale or crop a bitmap and build an owned Icon through a native handle that they release
 * before returning.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;


namespace ImagesCPP {
	// singleton catalog of one line image resources
	public class ImageContainer :IDisposable {
		/// <summary>
		/// The single shared instance. Only the Instance getter assigns it, and it is never reset.
		/// </summary>
		private static			ImageContainer		_instance		= null;
		/// <summary>
		/// The resource key for each slot, filled by the static constructor. A key's position is
		/// the ImageEnum value its picture is served under.
		/// </summary>
		private static			String []			_imagesNames;
		/// <summary>
		/// Loaded pictures, parallel to _imagesNames. Holds null wherever a lookup failed.
		/// </summary>
		private					Image[]				_images;
        
		/// <summary>
		/// Loads every picture at once. The first read of Instance pays for all 664 lookups, and
		/// later reads only index the array.
		/// </summary>
		private ImageContainer()	{
			// One ResourceManager serves all 664 lookups in the loop below, so the resource set is
			// located once and not once per name.
			ResourceManager rm;
			// GetObject(string) uses the current UI culture, so satellite resources for that
			// culture, if any are deployed, are searched before this assembly's neutral resources.
			Assembly assembly		= Assembly.GetExecutingAssembly();
			// The base name has to match the embedded .resources in the assembly holding this
			// class, since GetExecutingAssembly returns that assembly. If it is missing, the first
			// GetObject call throws MissingManifestResourceException and no instance is built.
			rm						= new ResourceManager("pelvavioGUIBaseResources.Images", assembly);
			
			// Sized from _imagesNames so the two arrays stay parallel: _images[i] is always the
			// picture looked up under _imagesNames[i].
			_images		= new Image[_imagesNames.Length];
			// i is both the read position in _imagesNames and the write position in _images, which
			// keeps the indexer's value-to-picture mapping equal to the name table's order. With
			// every name present this makes 664 GetObject calls, and slots 87 and 88 each make
			// their own call for the same key.
			for (int i = 0; i < _imagesNames.Length; i++) {
				// The key is read once for the lookup. The console message below reads the same
				// slot again and prints the same string.
				String resourceName = _imagesNames[i];
				// GetObject returns null when no resource has this name, and the as cast returns
				// null when the resource is not an Image. Both cases end up as a null slot. Names
				// are matched case-sensitively because IgnoreCase is left at false.
				Image obm			= rm.GetObject(resourceName) as Image;
				_images[i]			= obm;
				// A missing picture does not stop the loop. It is reported to standard output and
				// its slot stays null, so the indexer returns null for it.
				if (obm == null)
					Console.WriteLine("Did not find image in resource file {0}", _imagesNames[i]);
			}
		}

		public static ImageContainer Instance {
			get {
				// Built on first read and kept from then on. If the constructor throws, _instance
				// stays null and the next read tries to load all pictures again.
				if (_instance == null) 
					_instance			= new ImageContainer();
				// Once built, the same object comes back on every read. Nothing in this class sets
				// _instance back to null, so calling Dispose on it does not cause a reload.
				return _instance;
			}
		}

		/// <summary>
		/// For example, an ImageEnum value whose number is 631 returns the picture loaded from
		/// batch\activity_spinner_0.png, and values 87 and 88 both return a picture loaded under
		/// hueBackground.tiff.
		/// </summary>
		public Image this[ImageEnum nIndex] {
			// The numeric value of nIndex is used directly as the slot, so it has to lie in 0..663
			// or IndexOutOfRangeException is thrown. The result is null for a picture that was not
			// found. Every call returns the same cached Image object, so a caller that disposes it
			// or draws into it changes it for every other caller.
			get { return _images[(int)nIndex]; }
		}

		// -----------------------------------

		public Icon BitmapToIcon(Bitmap obm, bool preserve) {
			// Converts obm to an Icon. With preserve false the picture is stretched to the target
			// box. With preserve true it is scaled keeping its proportions, and the middle of the
			// longer side is cut out to fill the box. obm must not be null.
			Bitmap bm_temp;
			// The target box is the source's own size: i_width takes the width and i_height the
			// height. Both sizes below are built from these two values.
			int i_width 			= obm.Width;
			// Because i_width and i_height are obm's own sides, the non-preserve branch produces a
			// same-size redraw of obm. For example, a 32x32 source gives a new 32x32 bitmap.
			int i_height 			= obm.Height;
			// The Bitmap(Image, int, int) constructor redraws the source at the given size without
			// keeping its proportions.
			if (!preserve)
				bm_temp				= new Bitmap(obm, i_width, i_height);
			else {
				// Starts at the origin with the box size. Only one of X or Y is moved below,
				// depending on which side of the source is longer, so the crop is centred along
				// one axis only.
				Rectangle r_rect 	= new Rectangle(0, 0, i_width, i_height);
				// Wider or square sources scale to the box height and crop across. Taller ones
				// scale to the box width and crop down.
				if (obm.Width >= obm.Height) {
					// Scaled width = obm.Width * i_height / obm.Height, multiplied first so the
					// integer division truncates only once. For a 64x48 source: 64 * 48 = 3072,
					// 3072 / 48 = 64, giving a 64x48 bitmap and X = (64 - 64) / 2 = 0.
					int ix			= obm.Width * i_height;
					// bm_temp is a new bitmap created by this method. The code after the branch
					// disposes it or its cropped copy, so no intermediate bitmap is handed back to
					// the caller.
					bm_temp 		= new Bitmap(obm, ix / obm.Height, i_height);
					// Half the excess width, truncated. A scaled width of 65 against a box of 64
					// would give (65 - 64) / 2 = 0, so an odd leftover pixel comes off the right
					// edge.
					r_rect.X 		= (bm_temp.Width - i_width) / 2;
					// Clamped so the crop rectangle never starts left of the bitmap. Bitmap.Clone
					// throws OutOfMemoryException for a rectangle that falls outside the source.
					if (r_rect.X < 0)
						r_rect.X 	= 0;
				}
				else {
					// Same as the wider case with the axes swapped: scaled height = obm.Height *
					// i_width / obm.Width. For a 48x64 source: 64 * 48 = 3072, 3072 / 48 = 64,
					// giving a 48x64 bitmap and Y = (64 - 64) / 2 = 0.
					int iy			= obm.Height * i_width;
					// As in the wider case, iy / obm.Width comes back to obm.Height here because
					// i_width is obm.Width. The bitmap made here belongs to this method and is
					// released after the crop.
					bm_temp 		= new Bitmap(obm, i_width, iy / obm.Width);
					// Same clamp for the top edge, so the rectangle never starts above the bitmap.
					r_rect.Y 		= (bm_temp.Height - i_height) / 2;
					// C# integer division truncates toward zero, so a difference of -1 already
					// gives 0. The clamp only changes the result for differences of -2 or less,
					// for example -3 / 2 = -1, which becomes 0.
					if (r_rect.Y < 0)
						r_rect.Y 	= 0;
				}
				// Clone copies only the rectangle and keeps the pixel format, so the result has
				// the box size as long as the rectangle lies inside bm_temp.
				Bitmap bm_scaled	= bm_temp;
				// After this assignment bm_temp holds the cropped copy and bm_scaled holds the
				// only other reference to the scaled bitmap.
				bm_temp				= bm_temp.Clone(r_rect, bm_temp.PixelFormat);
				// The scaled bitmap is released only after Clone has copied from it. Releasing it
				// first would make Clone fail on a disposed image.
				bm_scaled.Dispose();
			}
			// GetHicon creates a separate icon handle from the pixels, so the icon no longer
			// depends on bm_temp. The handle has to be taken before bm_temp is disposed below.
			// An icon from a handle does not own it: the clone owns a copy, and the handle is
			// destroyed here.
			IntPtr h_icon		= bm_temp.GetHicon();
			// The returned Icon is the caller's to dispose. This method keeps no reference to it.
			Icon icon			= (Icon)System.Drawing.Icon.FromHandle(h_icon).Clone();
			// Frees the native handle made by GetHicon above. The cloned Icon no longer depends on
			// it.
			DestroyIcon(h_icon);
			if (bm_temp != null) bm_temp.Dispose();
			return icon;
		}

		/// <summary>
		/// Binds to the Windows user32 DestroyIcon export, which is resolved the first time it is
		/// called. BitmapToIcon is its only caller here.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr hIcon);

		/// <summary>
		/// Takes any Image, but one that is not a Bitmap becomes null here. BitmapToIcon then
		/// throws NullReferenceException on its first read of obm.Width.
		/// </summary>
		public Icon _BitmapToIcon(Image obm, bool preserve) {
			// For a Bitmap argument this is the same as calling BitmapToIcon directly. An Image of
			// another type, such as a Metafile, reaches BitmapToIcon as null.
			return BitmapToIcon(obm as Bitmap, preserve);
		}
		
		#region IDisposable Members
		/// <summary>
		/// Receives true from Dispose(). It has no statements, so a call changes no state of the
		/// container and leaves _images and the pictures in it as they are.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
		}

		/// <summary>
		/// SuppressFinalize runs after Dispose(true), so the runtime is told to skip finalization
		/// only once the dispose step has run. The class declares no finalizer of its own.
		/// </summary>
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		// =========================================================
		// Resources file names
		static ImageContainer() {
			// Runs once, before the first instance is built, so the names are in place when the
			// instance constructor reads them. Slots are positional: a slot's number is the
			// ImageEnum value its picture is served under, so inserting or removing a name in the
			// middle moves every later picture to another value. The length 664 has to stay one
			// past the highest slot assigned (663). A slot left unassigned holds null, and
			// ResourceManager.GetObject(null) throws ArgumentNullException when the instance is
			// built.
			_imagesNames	= new String[664];		

			// =============================== top level
			_imagesNames[0]	= "Icon_pc_alias_link_22.png";
			// If this .ico is stored in the resources as an Icon rather than an Image, the as cast
			// in the constructor leaves its slot null, since Icon does not derive from Image.
			_imagesNames[1]	= "blank_format.ico";
			// The \\ in the literal is a single backslash, so the key is adjustments\his_x_AT.png.
			// It has to match the resource key exactly, folder part included.
			_imagesNames[2]	= "adjustments\\his_x_AT.png";
			// Slots 2 to 4 share the stem adjustments\his_x and differ only in the _AT, _BT or _RL
			// ending. This stem-plus-ending layout recurs through most of the table, with each
			// stem's variants in consecutive slots.
			_imagesNames[3] = "adjustments\\his_x_BT.png";
			_imagesNames[4] = "adjustments\\his_x_RL.png";
			// Names in this top-level group carry no folder part, so their keys are just file
			// names. Apart from the .ico in slot 1 and the .tiff in slots 87 and 88, every name in
			// the table ends in .png.
			_imagesNames[5] = "Capture-NX-Logo-for-Welcome.png";
			_imagesNames[6] = "Bellerio-Logo-for-Welcome-Scre.png";
			_imagesNames[7] = "aboutWindow.png";
			_imagesNames[8] = "splashWindow.png";

			// ==================================== "AboutWindow"
			_imagesNames[9] = "btn_about_left.png";
			// Slots 9, 10 and 11 hold left, mid and right pieces under one stem, in that order,
			// and slots 162 to 164 use the same order.
			_imagesNames[10] = "btn_about_mid.png";
			_imagesNames[11] = "btn_about_right.png";

			// **************************************** ClientLib

			// =================================
			_imagesNames[12] = "ico_cached.png";
			// Slots 12 to 14 are plain names with no folder or ending variants, so each is one
			// picture under one ImageEnum value.
			_imagesNames[13] = "ico_hourglass.png";
			_imagesNames[14] = "ico_alert.png";

			// with others in .......\pelvavio_UI_Resources\objects_finder
			_imagesNames[15] = "cp_hand_icon.png";
			_imagesNames[16] = "ico_already_changed.png";

			// --------------------------------- file windget
			_imagesNames[17] = "doc_128_icon.png";

			// --------------------------------- single print
			_imagesNames[18] = "ico_print_next.png";
			_imagesNames[19] = "ico_print_prev.png";

			// ==================================== Hue_Sat
			_imagesNames[20] = "ico_set_RL.png";
			_imagesNames[21] = "ico_set_BT.png";

			// ==================================== P&S, T&F
			_imagesNames[22] = "ico_watchpoint.png";

			// ==================================== through ToolTiTips
			_imagesNames[23] = "path_back_AT.png";
			// Slots 23 to 34 hold three stems with four endings each, in the order _AT, _BT, _RL,
			// _GY. Stem k (from 0) with ending e (from 0) sits at 23 + 4k + e, so path_forward_GY
			// is 23 + 4*2 + 3 = 34.
			_imagesNames[24] = "path_back_BT.png";
			_imagesNames[25] = "path_back_RL.png";
			_imagesNames[26] = "path_back_GY.png";
			_imagesNames[27] = "path_folder_AT.png";
			_imagesNames[28] = "path_folder_BT.png";
			_imagesNames[29] = "path_folder_RL.png";
			_imagesNames[30] = "path_folder_GY.png";
			_imagesNames[31] = "path_forward_AT.png";
			_imagesNames[32] = "path_forward_BT.png";
			_imagesNames[33] = "path_forward_RL.png";
			_imagesNames[34] = "path_forward_GY.png";

			// **************************************** Bellerio.Imaging.Controls
			// =================================
			_imagesNames[35] = "check_box_transparent\\radio_ON.png";
			// The check_box_transparent folder is used again at slots 57 to 66. Its keys include
			// the folder part, so a file of the same name outside that folder would be a different
			// key.
			_imagesNames[36] = "check_box_transparent\\radio_OFF.png";
			_imagesNames[37] = "check_box_transparent\\radio_GY_ON.png";
			_imagesNames[38] = "check_box_transparent\\radio_GY_OFF.png";
			_imagesNames[39] = "select_minus_AT.png";
			_imagesNames[40] = "select_minus_BT.png";
			_imagesNames[41] = "select_minus_RL.png";
			_imagesNames[42] = "select_plus_AT.png";
			_imagesNames[43] = "select_plus_BT.png";
			_imagesNames[44] = "select_plus_RL.png";
			// Slots 45 to 48 go h then v for each colour: 45 and 46 are the black pair and 47 and
			// 48 the gray pair.
			_imagesNames[45] = "slider_nob_h_black.png";
			_imagesNames[46] = "slider_nob_v_black.png";
			_imagesNames[47] = "slider_nob_h_gray.png";
			_imagesNames[48] = "slider_nob_v_gray.png";
			_imagesNames[49] = "tab_edge_dotted.png";
			_imagesNames[50] = "twirler_down.png";
			_imagesNames[51] = "twirler_left.png";
			_imagesNames[52] = "twirler_right.png";
			_imagesNames[53] = "twirler_up.png";

			// ------------------------------ UIControls
			_imagesNames[54] = "tone_ramp_foliage.png";
			_imagesNames[55] = "tone_ramp_skin.png";
			_imagesNames[56] = "tone_ramp_sky.png";

			// =================================
			_imagesNames[57] = "check_box_transparent\\check_box_INTERMEDIATE.png";
			// Slots 57 to 61 and 62 to 66 list the same five endings in the same order
			// (INTERMEDIATE, GRAY_OFF, GRAY_ON, OFF, ON), so a check_circle slot is its check_box
			// slot plus 5. For example, check_box_ON at 61 pairs with check_circle_ON at 66.
			_imagesNames[58] = "check_box_transparent\\check_box_GRAY_OFF.png";
			_imagesNames[59] = "check_box_transparent\\check_box_GRAY_ON.png";
			_imagesNames[60] = "check_box_transparent\\check_box_OFF.png";
			_imagesNames[61] = "check_box_transparent\\check_box_ON.png";

			// ------------------
			_imagesNames[62] = "check_box_transparent\\check_circle_INTERMEDIATE.png";
			_imagesNames[63] = "check_box_transparent\\check_circle_GRAY_OFF.png";
			_imagesNames[64] = "check_box_transparent\\check_circle_GRAY_ON.png";
			_imagesNames[65] = "check_box_transparent\\check_circle_OFF.png";
			_imagesNames[66] = "check_box_transparent\\check_circle_ON.png";

			// **************************************** DialogBase
			_imagesNames[67] = "dotted_line_16.png";
			// The dotted_line names run from 16 down to 4 across slots 67 to 69, so a larger
			// number in the name has a lower slot.
			_imagesNames[68] = "dotted_line_8.png";
			_imagesNames[69] = "dotted_line_4.png";

			// **************************************** ImageWindow
			_imagesNames[70] = "el_diag_ico.png";

			// ************************************ Bellerio.ParamInterface.Red_Eye
			_imagesNames[71] = "redeye_dot_9.png";

			// **************************************** SpotMeter
			_imagesNames[72] = "handle_circleRL.png";
			_imagesNames[73] = "handle_circleBT.png";
			// In slots 72 and 73 the RL and BT endings follow the stem with no underscore. Keys
			// are matched exactly as written.
			_imagesNames[74] = "handle_dot.png";
			_imagesNames[75] = "handle_dot_disabled.png";

			// **************************************** SpotMeter 7
			_imagesNames[76] = "ico_bezoom_minus.png";
			_imagesNames[77] = "ico_bezoom_plus.png";

			// **************************************** ImageGallery
			_imagesNames[78] = "ico_folder_BT.png";
			_imagesNames[79] = "ico_folder_RL.png";
			_imagesNames[80] = "ico_marker_RL.png";
			_imagesNames[81] = "ico_marker_BT.png";

			// **************************************** ColorPickPointer
			_imagesNames[82] = "ico_menu_checked.png";

			// *********************************** Bellerio.ParamInterface.HS_Light_Contrast_CA
			_imagesNames[83] = "lch_color_lightness.png";
			_imagesNames[84] = "lch_croma.png";
			_imagesNames[85] = "ico_lch_hue_120_down.png";
			_imagesNames[86] = "ico_lch_hue_120_up.png";
			_imagesNames[87] = "hueBackground.tiff";
			// Same file as slot 87. Each slot is looked up on its own, so both ImageEnum values
			// are served from one resource name.
			_imagesNames[88] = "hueBackground.tiff";
			_imagesNames[89] = "ico_lch_hue_60_down.png";
			_imagesNames[90] = "ico_lch_hue_60_up.png";

			// **************************************** brTUnits
			_imagesNames[91] = "watch_point_1.png";
			_imagesNames[92] = "watch_point_2.png";
			_imagesNames[93] = "watch_point_3.png";
			_imagesNames[94] = "watch_point_4.png";

			// ***************************** SCALE
			_imagesNames[95] = "resize_larger_btn_RL.png";
			_imagesNames[96] = "resize_larger_btn_BT.png";
			// Slot 97 repeats slot 95's name and slot 100 repeats slot 98's. The _RL picture of
			// each stem is therefore served under two ImageEnum values while _BT has one, and each
			// of the four lookups still runs separately.
			_imagesNames[97] = "resize_larger_btn_RL.png";
			_imagesNames[98] = "resize_smaller_btn_RL.png";
			_imagesNames[99] = "resize_smaller_btn_BT.png";
			_imagesNames[100] = "resize_smaller_btn_RL.png";

			// *********************************** FolderTemplateList
			_imagesNames[101] = "Icon_mac_alias_link_11.png";
			_imagesNames[102] = "Icon_mac_alias_link_22.png";
			// Slots 103 to 114 are three runs of four sizes, 16, 32, 64 and 128 in ascending
			// order, so a size's slot is its run's base plus 0 to 3. For example,
			// up_folder_icon_64 is 111 + 2 = 113.
			_imagesNames[103] = "folder_icon_link_16_win.png";
			_imagesNames[104] = "folder_icon_link_32_win.png";
			_imagesNames[105] = "folder_icon_link_64_win.png";
			_imagesNames[106] = "folder_icon_link_128_win.png";
			_imagesNames[107] = "folder_icon_16.png";
			_imagesNames[108] = "folder_icon_32.png";
			_imagesNames[109] = "folder_icon_64.png";
			_imagesNames[110] = "folder_icon_128.png";
			_imagesNames[111] = "up_folder_icon_16.png";
			_imagesNames[112] = "up_folder_icon_32.png";
			_imagesNames[113] = "up_folder_icon_64.png";
			_imagesNames[114] = "up_folder_icon_128.png";

			// ******************************************** PicCtrl
			_imagesNames[115] = "ico_pictrl_BT.png";
			_imagesNames[116] = "ico_pictrl_RL.png";

			// **************************** LabelDisplay
			_imagesNames[117] = "ico_label_arrow_RL.png";
			
			// ************************************ Control Rating
			_imagesNames[118] = "rating\\tag_no_rating_18x24_BT.png";
			// The rating folder covers slots 118 to 131. The tag_ names form three stems with _BT,
			// _GY, _RL endings in that order, so tag_ratingON_star18x24_RL is 118 + 3*2 + 2 = 126.
			_imagesNames[119] = "rating\\tag_no_rating_18x24_GY.png";
			_imagesNames[120] = "rating\\tag_no_rating_18x24_RL.png";
			_imagesNames[121] = "rating\\tag_ratingOFF_star18x24_BT.png";
			_imagesNames[122] = "rating\\tag_ratingOFF_star18x24_GY.png";
			_imagesNames[123] = "rating\\tag_ratingOFF_star18x24_RL.png";
			_imagesNames[124] = "rating\\tag_ratingON_star18x24_BT.png";
			_imagesNames[125] = "rating\\tag_ratingON_star18x24_GY.png";
			_imagesNames[126] = "rating\\tag_ratingON_star18x24_RL.png";
			_imagesNames[127] = "rating\\thumb_no_rating_16x16.png";
			_imagesNames[128] = "rating\\ico_small_star_105.png";
			_imagesNames[129] = "rating\\ico_small_star_120.png";
			_imagesNames[130] = "rating\\ico_small_star_175.png";
			_imagesNames[131] = "rating\\ico_rating_dot_120.png";

			// ****************************** Bellerio.Imaging.Widgets.WindowWidgets

			// =========================== Bellerio.Imaging.Widgets.WindowWidgets.SidebarWidget, 
			//	Bellerio.Imaging.Widgets.WindowWidgets.SplitWidget
			_imagesNames[132] = "window_widgets\\side_bar_right_BG.png";
			_imagesNames[133] = "window_widgets\\side_bar_left_BG.png";

			// =========================== Bellerio.Imaging.Widgets.WindowWidgets.TabWidget
			_imagesNames[134] = "window_widgets\\tab_down_BG.png";
			_imagesNames[135] = "window_widgets\\tab_up_BG.png";
			
			// =========================== Bellerio.Imaging.Widgets.WindowWidgets.TabWidget
			_imagesNames[136] = "window_widgets\\ico_corner_left_AT.png";
			// From slot 136 to 159 every stem has three variants in the order _AT, _BT, _RL, so
			// the stems start at 136, 139, 142 and so on up to 157. For example,
			// ico_redock_small_RL is 157 + 2 = 159.
			_imagesNames[137] = "window_widgets\\ico_corner_left_BT.png";
			_imagesNames[138] = "window_widgets\\ico_corner_left_RL.png";
			_imagesNames[139] = "window_widgets\\ico_corner_right_AT.png";
			_imagesNames[140] = "window_widgets\\ico_corner_right_BT.png";
			_imagesNames[141] = "window_widgets\\ico_corner_right_RL.png";

			// =========================== Bellerio.Imaging.Widgets.WindowWidgets.TabWidget
			//	Bellerio.Imaging.Widgets.WindowWidgets.WindowWidget
			//	Bellerio.Imaging.Widgets.WindowWidgets.SidebarWidget
			_imagesNames[142] = "window_widgets\\ico_minus_AT.png";
			_imagesNames[143] = "window_widgets\\ico_minus_BT.png";
			_imagesNames[144] = "window_widgets\\ico_minus_RL.png";
			_imagesNames[145] = "window_widgets\\ico_plus_AT.png";
			_imagesNames[146] = "window_widgets\\ico_plus_BT.png";
			_imagesNames[147] = "window_widgets\\ico_plus_RL.png";

			// =========================== Bellerio.Imaging.Widgets.WindowWidgets.TabWidget
			//	Bellerio.Imaging.Widgets.WindowWidgets.WindowWidget
			_imagesNames[148] = "window_widgets\\ico_undock_AT.png";
			_imagesNames[149] = "window_widgets\\ico_undock_BT.png";
			_imagesNames[150] = "window_widgets\\ico_undock_RL.png";
			_imagesNames[151] = "window_widgets\\ico_redock_AT.png";
			_imagesNames[152] = "window_widgets\\ico_redock_BT.png";
			_imagesNames[153] = "window_widgets\\ico_redock_RL.png";

			// =========================== Bellerio.Imaging.Widgets.WindowWidgets.TabWidget
			//	Bellerio.Imaging.Widgets.WindowWidgets.WindowWidget
			_imagesNames[154] = "window_widgets\\ico_undock_small_AT.png";
			_imagesNames[155] = "window_widgets\\ico_undock_small_BT.png";
			_imagesNames[156] = "window_widgets\\ico_undock_small_RL.png";
			_imagesNames[157] = "window_widgets\\ico_redock_small_AT.png";
			_imagesNames[158] = "window_widgets\\ico_redock_small_BT.png";
			_imagesNames[159] = "window_widgets\\ico_redock_small_RL.png";

			// =========================== Bellerio.Imaging.Widgets.WindowWidgets.WindowWidget
			_imagesNames[160] = "window_widgets\\grip_horiz_right_BG.png";
			_imagesNames[161] = "window_widgets\\grip_horiz_left_BG.png";
			_imagesNames[162] = "window_widgets\\app_bar_left_BG.png";
			_imagesNames[163] = "window_widgets\\app_bar_mid_BG.png";
			_imagesNames[164] = "window_widgets\\app_bar_right_BG.png";
			_imagesNames[165] = "window_widgets\\grip_vert_short_BG.png";
			_imagesNames[166] = "window_widgets\\win_bar_left_BG.png";
			_imagesNames[167] = "window_widgets\\win_bar_left_GY.png";
			_imagesNames[168] = "window_widgets\\win_bar_lmid_GY.png";
			_imagesNames[169] = "window_widgets\\win_bar_mid_BG.png";
			_imagesNames[170] = "window_widgets\\win_bar_right_BG.png";
			_imagesNames[171] = "window_widgets\\win_bar_right_GY.png";

			// =========================== Bellerio.Imaging.Widgets.WindowWidgets.WindowWidget
			//	Bellerio.Imaging.Widgets.WindowWidgets.SidebarWidget
			_imagesNames[172] = "window_widgets\\win_close_AT.png";
			// Slots 172 to 187 are four stems with four variants each in the order _AT, _BT, _GY,
			// _RL. This differs from the _AT, _BT, _RL, _GY order at slots 23 to 34, so an offset
			// worked out for one group cannot be reused for the other.
			_imagesNames[173] = "window_widgets\\win_close_BT.png";
			_imagesNames[174] = "window_widgets\\win_close_GY.png";
			_imagesNames[175] = "window_widgets\\win_close_RL.png";

			// =========================== Bellerio.Imaging.Widgets.WindowWidgets.WindowWidget
			_imagesNames[176] = "window_widgets\\win_maximize_AT.png";
			_imagesNames[177] = "window_widgets\\win_maximize_BT.png";
			_imagesNames[178] = "window_widgets\\win_maximize_GY.png";
			_imagesNames[179] = "window_widgets\\win_maximize_RL.png";

			// =========================== Bellerio.Imaging.Widgets.WindowWidgets.WindowWidget
			_imagesNames[180] = "window_widgets\\win_minimize_AT.png";
			_imagesNames[181] = "window_widgets\\win_minimize_BT.png";
			_imagesNames[182] = "window_widgets\\win_minimize_GY.png";
			_imagesNames[183] = "window_widgets\\win_minimize_RL.png";

			// =========================== Bellerio.Imaging.Widgets.WindowWidgets.WindowWidget
			_imagesNames[184] = "window_widgets\\win_restore_AT.png";
			_imagesNames[185] = "window_widgets\\win_restore_BT.png";
			_imagesNames[186] = "window_widgets\\win_restore_GY.png";
			_imagesNames[187] = "window_widgets\\win_restore_RL.png";

			// ********************************** Bellerio.Imaging.Widgets.Sliders
			_imagesNames[188] = "sliders\\slider_nob_up_black_BT.png";
			// Slots 188 to 190 hold the black up, left and right knobs. The other colours of the
			// up knob follow at 196 to 200, and the white right knob is at 195.
			_imagesNames[189] = "sliders\\slider_nob_left_black_BT.png";
			_imagesNames[190] = "sliders\\slider_nob_right_black_BT.png";

			// ********************************** Bellerio.Imaging.Widgets.SlidersSpinners
			_imagesNames[191] = "sliders\\thumb_slider_larger_RL.png";
			_imagesNames[192] = "sliders\\thumb_slider_smaller_RL.png";
			_imagesNames[193] = "sliders\\thumb_slider_larger_BT.png";
			_imagesNames[194] = "sliders\\thumb_slider_smaller_BT.png";
			_imagesNames[195] = "sliders\\slider_nob_right_white_BT.png";
			_imagesNames[196] = "sliders\\slider_nob_up_blue_BT.png";
			_imagesNames[197] = "sliders\\slider_nob_up_gray_BT.png";
			_imagesNames[198] = "sliders\\slider_nob_up_green_BT.png";
			_imagesNames[199] = "sliders\\slider_nob_up_red_BT.png";
			_imagesNames[200] = "sliders\\slider_nob_up_white_BT.png";
			_imagesNames[201] = "sliders\\thumb_slider_bar_3_BG.png";
			_imagesNames[202] = "sliders\\thumb_slider_bar_7_BG.png";
			_imagesNames[203] = "sliders\\slider_bracket_left.png";
			_imagesNames[204] = "sliders\\slider_bracket_right.png";

			// ********************************** Bellerio.Imaging.Controls.UIControls.Sliders
			_imagesNames[205] = "sliders\\slider_grad_B-W_100.png";
			// Slots 205 to 222 are nine gradient stems, each as a _100 name then a _150 name, so
			// stem k sits at 205 + 2k and its _150 form one slot later. For example,
			// slider_grad_yel_blue_150 is 205 + 2*8 + 1 = 222.
			_imagesNames[206] = "sliders\\slider_grad_B-W_150.png";
			_imagesNames[207] = "sliders\\slider_grad_cool-warm_100.png";
			_imagesNames[208] = "sliders\\slider_grad_cool-warm_150.png";
			_imagesNames[209] = "sliders\\slider_grad_cyan-red_100.png";
			_imagesNames[210] = "sliders\\slider_grad_cyan-red_150.png";
			_imagesNames[211] = "sliders\\slider_grad_gray-white_100.png";
			_imagesNames[212] = "sliders\\slider_grad_gray-white_150.png";
			_imagesNames[213] = "sliders\\slider_grad_mag_green_100.png";
			_imagesNames[214] = "sliders\\slider_grad_mag_green_150.png";
			_imagesNames[215] = "sliders\\slider_grad_spectrum1_100.png";
			_imagesNames[216] = "sliders\\slider_grad_spectrum1_150.png";
			_imagesNames[217] = "sliders\\slider_grad_W-B_100.png";
			_imagesNames[218] = "sliders\\slider_grad_W-B_150.png";
			_imagesNames[219] = "sliders\\slider_grad_white-gray_100.png";
			_imagesNames[220] = "sliders\\slider_grad_white-gray_150.png";
			_imagesNames[221] = "sliders\\slider_grad_yel_blue_100.png";
			_imagesNames[222] = "sliders\\slider_grad_yel_blue_150.png";

			// **************************************** Bellerio.Imaging.Widgets.ScrollBars
			// Bellerio.Imaging.Widgets.ScrollBars.ScrollBarWidget 
			_imagesNames[223] = "scroll_bars\\scroll_bar_H_BG.png";
			// The scroll_bars slots split into an H group (223 to 227) and a V group (228 to 232).
			// Each group is a _BG background followed by two arrow stems with _AT then _BT, and
			// six scroller pieces follow at 233 to 238.
			_imagesNames[224] = "scroll_bars\\scroll_bar_H_left_AT.png";
			_imagesNames[225] = "scroll_bars\\scroll_bar_H_left_BT.png";
			_imagesNames[226] = "scroll_bars\\scroll_bar_H_right_AT.png";
			_imagesNames[227] = "scroll_bars\\scroll_bar_H_right_BT.png";
			_imagesNames[228] = "scroll_bars\\scroll_bar_V_BG.png";
			_imagesNames[229] = "scroll_bars\\scroll_bar_V_down_AT.png";
			_imagesNames[230] = "scroll_bars\\scroll_bar_V_down_BT.png";
			_imagesNames[231] = "scroll_bars\\scroll_bar_V_up_AT.png";
			_imagesNames[232] = "scroll_bars\\scroll_bar_V_up_BT.png";
			_imagesNames[233] = "scroll_bars\\scroller_H_left_BT.png";
			_imagesNames[234] = "scroll_bars\\scroller_H_middle_BT.png";
			_imagesNames[235] = "scroll_bars\\scroller_H_right_BT.png";
			_imagesNames[236] = "scroll_bars\\scroller_V_bottom_BT.png";
			_imagesNames[237] = "scroll_bars\\scroller_V_middle_BT.png";
			_imagesNames[238] = "scroll_bars\\scroller_V_top_BT.png";

			// ***************************** Bellerio.Imaging.Widgets.TagBar
			_imagesNames[239] = "tag_bar\\more_chevron_left_BT.png";
			// Slots 239 to 242 give the left chevron's _BT and _RL and then the right chevron's,
			// so in this group _BT comes before _RL.
			_imagesNames[240] = "tag_bar\\more_chevron_left_RL.png";
			_imagesNames[241] = "tag_bar\\more_chevron_right_BT.png";
			_imagesNames[242] = "tag_bar\\more_chevron_right_RL.png";
			_imagesNames[243] = "tag_bar\\tag_bar_gradient_BG.png";
			_imagesNames[244] = "tag_bar\\tag_rating_star_OFF.png";
			_imagesNames[245] = "tag_bar\\tag_rating_star_ON.png";

			// ***************************** Bellerio.Imaging.Widgets.NavigationToolBar
			_imagesNames[246] = "toolbar\\grip_vert_top_BG.png";
			_imagesNames[247] = "toolbar\\tear_horiz_BG.png";
			_imagesNames[248] = "toolbar\\tear_vert_BG.png";
			// Slot 249 opens the run of toolbar stems whose four variants come in the order _AT,
			// _RL, _GY, _BT. That order holds for every stem through slot 352.
			_imagesNames[249] = "toolbar\\tool_minus_AT.png";
			_imagesNames[250] = "toolbar\\tool_minus_RL.png";
			_imagesNames[251] = "toolbar\\tool_minus_GY.png";
			_imagesNames[252] = "toolbar\\tool_minus_BT.png";
			_imagesNames[253] = "toolbar\\tool_plus_AT.png";
			_imagesNames[254] = "toolbar\\tool_plus_RL.png";
			_imagesNames[255] = "toolbar\\tool_plus_GY.png";
			_imagesNames[256] = "toolbar\\tool_plus_BT.png";
			_imagesNames[257] = "toolbar\\tool_print_AT.png";
			_imagesNames[258] = "toolbar\\tool_print_RL.png";
			_imagesNames[259] = "toolbar\\tool_print_GY.png";
			_imagesNames[260] = "toolbar\\tool_print_BT.png";
			_imagesNames[261] = "toolbar\\tool_transfer_AT.png";
			_imagesNames[262] = "toolbar\\tool_transfer_RL.png";
			_imagesNames[263] = "toolbar\\tool_transfer_GY.png";
			_imagesNames[264] = "toolbar\\tool_transfer_BT.png";

			// *************************	tool bar tools
			_imagesNames[265] = "toolbar\\tool_fill_AT.png";
			_imagesNames[266] = "toolbar\\tool_fill_RL.png";
			_imagesNames[267] = "toolbar\\tool_fill_GY.png";
			_imagesNames[268] = "toolbar\\tool_fill_BT.png";
			_imagesNames[269] = "toolbar\\tool_gradient_linear_AT.png";
			_imagesNames[270] = "toolbar\\tool_gradient_linear_RL.png";
			_imagesNames[271] = "toolbar\\tool_gradient_linear_GY.png";
			_imagesNames[272] = "toolbar\\tool_gradient_linear_BT.png";
			_imagesNames[273] = "toolbar\\tool_gradient_radial_AT.png";
			_imagesNames[274] = "toolbar\\tool_gradient_radial_RL.png";
			_imagesNames[275] = "toolbar\\tool_gradient_radial_GY.png";
			_imagesNames[276] = "toolbar\\tool_gradient_radial_BT.png";
			// Counting from tool_fill at 265, each stem takes four slots, so stem n (from 0)
			// starts at 265 + 4n. tool_brush is stem 3, at 265 + 12 = 277, and tool_neutral_point
			// is stem 14, at 265 + 56 = 321.
			_imagesNames[277] = "toolbar\\tool_brush_AT.png";
			_imagesNames[278] = "toolbar\\tool_brush_RL.png";
			_imagesNames[279] = "toolbar\\tool_brush_GY.png";
			_imagesNames[280] = "toolbar\\tool_brush_BT.png";
			_imagesNames[281] = "toolbar\\tool_area_circle_AT.png";
			_imagesNames[282] = "toolbar\\tool_area_circle_RL.png";
			_imagesNames[283] = "toolbar\\tool_area_circle_GY.png";
			_imagesNames[284] = "toolbar\\tool_area_circle_BT.png";
			_imagesNames[285] = "toolbar\\tool_area_square_AT.png";
			_imagesNames[286] = "toolbar\\tool_area_square_RL.png";
			_imagesNames[287] = "toolbar\\tool_area_square_GY.png";
			_imagesNames[288] = "toolbar\\tool_area_square_BT.png";
			_imagesNames[289] = "toolbar\\tool_area_polygon_AT.png";
			_imagesNames[290] = "toolbar\\tool_area_polygon_RL.png";
			_imagesNames[291] = "toolbar\\tool_area_polygon_GY.png";
			_imagesNames[292] = "toolbar\\tool_area_polygon_BT.png";
			_imagesNames[293] = "toolbar\\tool_area_freeform_AT.png";
			_imagesNames[294] = "toolbar\\tool_area_freeform_RL.png";
			_imagesNames[295] = "toolbar\\tool_area_freeform_GY.png";
			_imagesNames[296] = "toolbar\\tool_area_freeform_BT.png";
			_imagesNames[297] = "toolbar\\tool_select_point_AT.png";
			_imagesNames[298] = "toolbar\\tool_select_point_RL.png";
			_imagesNames[299] = "toolbar\\tool_select_point_GY.png";
			_imagesNames[300] = "toolbar\\tool_select_point_BT.png";
			_imagesNames[301] = "toolbar\\tool_smart_paste_AT.png";
			_imagesNames[302] = "toolbar\\tool_smart_paste_RL.png";
			_imagesNames[303] = "toolbar\\tool_smart_paste_GY.png";
			_imagesNames[304] = "toolbar\\tool_smart_paste_BT.png";
			_imagesNames[305] = "toolbar\\tool_redeye_point_AT.png";
			_imagesNames[306] = "toolbar\\tool_redeye_point_RL.png";
			_imagesNames[307] = "toolbar\\tool_redeye_point_GY.png";
			_imagesNames[308] = "toolbar\\tool_redeye_point_BT.png";
			_imagesNames[309] = "toolbar\\tool_color_point_AT.png";
			_imagesNames[310] = "toolbar\\tool_color_point_RL.png";
			_imagesNames[311] = "toolbar\\tool_color_point_GY.png";
			_imagesNames[312] = "toolbar\\tool_color_point_BT.png";
			_imagesNames[313] = "toolbar\\tool_black_point_AT.png";
			_imagesNames[314] = "toolbar\\tool_black_point_RL.png";
			_imagesNames[315] = "toolbar\\tool_black_point_GY.png";
			_imagesNames[316] = "toolbar\\tool_black_point_BT.png";
			_imagesNames[317] = "toolbar\\tool_white_point_AT.png";
			_imagesNames[318] = "toolbar\\tool_white_point_RL.png";
			_imagesNames[319] = "toolbar\\tool_white_point_GY.png";
			_imagesNames[320] = "toolbar\\tool_white_point_BT.png";
			_imagesNames[321] = "toolbar\\tool_neutral_point_AT.png";
			_imagesNames[322] = "toolbar\\tool_neutral_point_RL.png";
			_imagesNames[323] = "toolbar\\tool_neutral_point_GY.png";
			_imagesNames[324] = "toolbar\\tool_neutral_point_BT.png";

			// *************************	tool bar tools crop
			_imagesNames[325] = "toolbar\\tool_straight_AT.png";
			_imagesNames[326] = "toolbar\\tool_straight_RL.png";
			_imagesNames[327] = "toolbar\\tool_straight_GY.png";
			_imagesNames[328] = "toolbar\\tool_straight_BT.png";
			_imagesNames[329] = "toolbar\\tool_rotate_CCW_AT.png";
			_imagesNames[330] = "toolbar\\tool_rotate_CCW_RL.png";
			_imagesNames[331] = "toolbar\\tool_rotate_CCW_GY.png";
			_imagesNames[332] = "toolbar\\tool_rotate_CCW_BT.png";
			_imagesNames[333] = "toolbar\\tool_rotate_CW_AT.png";
			_imagesNames[334] = "toolbar\\tool_rotate_CW_RL.png";
			_imagesNames[335] = "toolbar\\tool_rotate_CW_GY.png";
			_imagesNames[336] = "toolbar\\tool_rotate_CW_BT.png";
			_imagesNames[337] = "toolbar\\tool_crop_AT.png";
			_imagesNames[338] = "toolbar\\tool_crop_RL.png";
			_imagesNames[339] = "toolbar\\tool_crop_GY.png";
			_imagesNames[340] = "toolbar\\tool_crop_BT.png";

			// *************** prime tools
			_imagesNames[341] = "toolbar\\tool_arrow_AT.png";
			_imagesNames[342] = "toolbar\\tool_arrow_RL.png";
			_imagesNames[343] = "toolbar\\tool_arrow_GY.png";
			_imagesNames[344] = "toolbar\\tool_arrow_BT.png";
			_imagesNames[345] = "toolbar\\tool_hand_AT.png";
			_imagesNames[346] = "toolbar\\tool_hand_RL.png";
			_imagesNames[347] = "toolbar\\tool_hand_GY.png";
			_imagesNames[348] = "toolbar\\tool_hand_BT.png";
			// The crop stems at 325 to 340 and the stems at 341 to 352 keep the same four-slot
			// layout, so tool_zoom_BT is 341 + 4*2 + 3 = 352.
			_imagesNames[349] = "toolbar\\tool_zoom_AT.png";
			_imagesNames[350] = "toolbar\\tool_zoom_RL.png";
			_imagesNames[351] = "toolbar\\tool_zoom_GY.png";
			_imagesNames[352] = "toolbar\\tool_zoom_BT.png";

			// ************************** Bellerio.Imaging.Widgets.NavigationToolBar.ToolbarTools.ToolZoom
			_imagesNames[353] = "toolbar\\slider_zoom_minus_BT.png";
			// Slots 353 to 356 do not keep one order: the minus stem lists _BT before _RL and the
			// plus stem lists _RL before _BT, so one fixed offset does not give the same ending
			// for both.
			_imagesNames[354] = "toolbar\\slider_zoom_minus_RL.png";
			_imagesNames[355] = "toolbar\\slider_zoom_plus_RL.png";
			_imagesNames[356] = "toolbar\\slider_zoom_plus_BT.png";

			// ************************************* Bellerio.NCPWorkspace.Widgets
			// ==================	Bellerio.NCPWorkspace.Widgets.ToolBarBottom // "Grid/list" view changer
			_imagesNames[357] = "general_widgets\\browser_grid_view_BT.png";
			// Slots 357 to 360 are two stems with _BT then _RL, followed by three single dividers
			// numbered 5, 7 and 9 at 361 to 363.
			_imagesNames[358] = "general_widgets\\browser_grid_view_RL.png";
			_imagesNames[359] = "general_widgets\\browser_list_view_BT.png";
			_imagesNames[360] = "general_widgets\\browser_list_view_RL.png";
			_imagesNames[361] = "general_widgets\\divider_5_BG.png";
			_imagesNames[362] = "general_widgets\\divider_7_BG.png";
			_imagesNames[363] = "general_widgets\\divider_9_BG.png";

			// ================== preferences, Preference Window
			_imagesNames[364] = "general_widgets\\list_ascending.png";
			_imagesNames[365] = "general_widgets\\list_descending.png";

			// ================== meta data panel, THUMBNAIL DATA, File info/meta data
			_imagesNames[366] = "general_widgets\\meta_indicator_NO.png";
			_imagesNames[367] = "general_widgets\\meta_indicator_YES.png";

			// ================== one split nob, wnd_panel_sys, One pane separators: control2
			_imagesNames[368] = "general_widgets\\window_split_nob_BT.png";

			// ======================================================================
			_imagesNames[369] = "general_widgets\\twirler_down.png";
			// These use the same file names as slots 50 to 53, in the same down, left, right, up
			// order. The general_widgets folder part makes them different keys, so slot 369 + n
			// and slot 50 + n are looked up and loaded separately.
			_imagesNames[370] = "general_widgets\\twirler_left.png";
			_imagesNames[371] = "general_widgets\\twirler_right.png";
			_imagesNames[372] = "general_widgets\\twirler_up.png";

			// ======================================================================
			_imagesNames[373] = "general_widgets\\option_bar_BG.png";
			_imagesNames[374] = "general_widgets\\option_bar_gradient_BG.png";

			// ======================================================================
			_imagesNames[375] = "general_widgets\\label_filter_base_OFF.png";
			_imagesNames[376] = "general_widgets\\label_filter_base_ON.png";
			_imagesNames[377] = "general_widgets\\label_tag_base.png";

			// ======================================================================
			_imagesNames[378] = "photo_info\\ico_thumb_crop.png";
			// Slots 378 to 383 are single photo_info pictures with no variant endings.
			_imagesNames[379] = "photo_info\\ico_thumb_edited.png";
			_imagesNames[380] = "photo_info\\ico_thumb_info.png";
			_imagesNames[381] = "photo_info\\ico_thumb_lock.png";
			_imagesNames[382] = "photo_info\\ico_thumb_memo.png";
			_imagesNames[383] = "photo_info\\ico_thumb_nef-jpg.png";

			// ======================================================================
			// ******************************* Bellerio.Imaging.Widgets.Button
			_imagesNames[384] = "buttons\\adjust_off_AT.png";
			// Slots 384 to 407 are six stems with four variants each in the order _AT, _BT, _RL,
			// _GY. The lrg_btn left, right and mid pieces sit at 396, 400 and 404, so here the
			// right piece comes before the mid one.
			_imagesNames[385] = "buttons\\adjust_off_BT.png";
			_imagesNames[386] = "buttons\\adjust_off_RL.png";
			_imagesNames[387] = "buttons\\adjust_off_GY.png";
			_imagesNames[388] = "buttons\\adjust_reset_AT.png";
			_imagesNames[389] = "buttons\\adjust_reset_BT.png";
			_imagesNames[390] = "buttons\\adjust_reset_RL.png";
			_imagesNames[391] = "buttons\\adjust_reset_GY.png";
			_imagesNames[392] = "buttons\\adjust_unreset_AT.png";
			_imagesNames[393] = "buttons\\adjust_unreset_BT.png";
			_imagesNames[394] = "buttons\\adjust_unreset_RL.png";
			_imagesNames[395] = "buttons\\adjust_unreset_GY.png";
			_imagesNames[396] = "buttons\\lrg_btn_left_AT.png";
			_imagesNames[397] = "buttons\\lrg_btn_left_BT.png";
			_imagesNames[398] = "buttons\\lrg_btn_left_RL.png";
			_imagesNames[399] = "buttons\\lrg_btn_left_GY.png";
			_imagesNames[400] = "buttons\\lrg_btn_right_AT.png";
			_imagesNames[401] = "buttons\\lrg_btn_right_BT.png";
			_imagesNames[402] = "buttons\\lrg_btn_right_RL.png";
			_imagesNames[403] = "buttons\\lrg_btn_right_GY.png";
			_imagesNames[404] = "buttons\\lrg_btn_mid_AT.png";
			_imagesNames[405] = "buttons\\lrg_btn_mid_BT.png";
			_imagesNames[406] = "buttons\\lrg_btn_mid_RL.png";
			_imagesNames[407] = "buttons\\lrg_btn_mid_GY.png";

			// ******************************  Small menu button BG
			_imagesNames[408] = "buttons\\sml_btn_left_BG.png";
			_imagesNames[409] = "buttons\\sml_btn_right_BG.png";

			// ******************************  Pup-up menu arrow BG
			_imagesNames[410] = "buttons\\sml_btn_BG.png";
			_imagesNames[411] = "buttons\\combo_menu_down_arrow_BG.png";
			_imagesNames[412] = "buttons\\pop_menu_down_arrow_BG.png";
			
			// ******************************  New buttons panels (Dec 06)
			_imagesNames[413] = "buttons\\lrg_btn_base_AT.png";
			// The lrg_btn_base stem at 413 to 416 orders its endings _AT, _BT, _GY, _RL, unlike
			// the lrg_btn pieces at 396 to 407, which end with _RL then _GY.
			_imagesNames[414] = "buttons\\lrg_btn_base_BT.png";
			_imagesNames[415] = "buttons\\lrg_btn_base_GY.png";
			_imagesNames[416] = "buttons\\lrg_btn_base_RL.png";

			// ******************************  Adjust Reset panel change - on off - for 16shadesWin_gray
			_imagesNames[417] = "buttons\\adjust_off_AT_16.png";
			// Slots 417 to 424 repeat the adjust_off and adjust_reset stems of slots 384 to 391
			// with _16 added after the ending, in the same _AT, _BT, _RL, _GY order. Each _16 slot
			// is therefore its plain slot plus 33, so adjust_reset_GY at 391 pairs with 424.
			_imagesNames[418] = "buttons\\adjust_off_BT_16.png";
			_imagesNames[419] = "buttons\\adjust_off_RL_16.png";
			_imagesNames[420] = "buttons\\adjust_off_GY_16.png";
			_imagesNames[421] = "buttons\\adjust_reset_AT_16.png";
			_imagesNames[422] = "buttons\\adjust_reset_BT_16.png";
			_imagesNames[423] = "buttons\\adjust_reset_RL_16.png";
			_imagesNames[424] = "buttons\\adjust_reset_GY_16.png";

			// ======================================================================
			// ******************************* Bellerio.Imaging.Widgets.AdjustmentsWidget
			// Bellerio.Imaging.Widgets.AdjustmentsWidget.SplitWidget
			_imagesNames[425] = "adjustments\\his_bpnt_AT.png";
			_imagesNames[426] = "adjustments\\his_bpnt_BT.png";
			_imagesNames[427] = "adjustments\\his_bpnt_RL.png";
			_imagesNames[428] = "adjustments\\his_con_AT.png";
			_imagesNames[429] = "adjustments\\his_con_BT.png";
			_imagesNames[430] = "adjustments\\his_con_RL.png";
			// Slots 425 to 451 are nine stems of three (_AT, _BT, _RL), with stem k starting at
			// 425 + 3k. For example, his_wpnt is stem 8, at 425 + 24 = 449.
			_imagesNames[431] = "adjustments\\his_crv_AT.png";
			_imagesNames[432] = "adjustments\\his_crv_BT.png";
			_imagesNames[433] = "adjustments\\his_crv_RL.png";
			_imagesNames[434] = "adjustments\\his_hist_AT.png";
			_imagesNames[435] = "adjustments\\his_hist_BT.png";
			_imagesNames[436] = "adjustments\\his_hist_RL.png";
			_imagesNames[437] = "adjustments\\his_npnt_AT.png";
			_imagesNames[438] = "adjustments\\his_npnt_BT.png";
			_imagesNames[439] = "adjustments\\his_npnt_RL.png";
			_imagesNames[440] = "adjustments\\his_off_AT.png";
			_imagesNames[441] = "adjustments\\his_off_BT.png";
			_imagesNames[442] = "adjustments\\his_off_RL.png";
			_imagesNames[443] = "adjustments\\his_reset_all_AT.png";
			_imagesNames[444] = "adjustments\\his_reset_all_BT.png";
			_imagesNames[445] = "adjustments\\his_reset_all_RL.png";
			_imagesNames[446] = "adjustments\\his_reset_one_AT.png";
			_imagesNames[447] = "adjustments\\his_reset_one_BT.png";
			_imagesNames[448] = "adjustments\\his_reset_one_RL.png";
			_imagesNames[449] = "adjustments\\his_wpnt_AT.png";
			_imagesNames[450] = "adjustments\\his_wpnt_BT.png";
			_imagesNames[451] = "adjustments\\his_wpnt_RL.png";

			// ***************************** Bellerio.Imaging.Widgets.AdjustmentsWidget.Widget3Panel
			_imagesNames[452] = "adjustments\\histo_reset_BT.png";
			// In slots 452 to 460 each stem lists _BT, _RL, _GY, and none has an _AT variant.
			_imagesNames[453] = "adjustments\\histo_reset_RL.png";
			_imagesNames[454] = "adjustments\\histo_reset_GY.png";
			_imagesNames[455] = "adjustments\\histo_unreset_BT.png";
			_imagesNames[456] = "adjustments\\histo_unreset_RL.png";
			_imagesNames[457] = "adjustments\\histo_unreset_GY.png";
			_imagesNames[458] = "adjustments\\tool_presets_BT.png";
			_imagesNames[459] = "adjustments\\tool_presets_RL.png";
			_imagesNames[460] = "adjustments\\tool_presets_GY.png";

			// ======================================================================
			// ******************************* Bellerio.Imaging.Widgets.EditListWidget
			// Bellerio.Imaging.Widgets.EditListWidget.SplitWidget
			_imagesNames[461] = "edit_list\\elist_bar_gradient_BG.png";

			// elist_off at 462 to 465 has four variants ordered _AT, _BT, _GY, _RL. The three
			// stems after it have only _BT, _GY, _RL, so from slot 466 stem k starts at 466 + 3k.
			_imagesNames[462] = "edit_list\\elist_off_AT.png";
			_imagesNames[463] = "edit_list\\elist_off_BT.png";
			_imagesNames[464] = "edit_list\\elist_off_GY.png";
			_imagesNames[465] = "edit_list\\elist_off_RL.png";
			_imagesNames[466] = "edit_list\\elist_reset_BT.png";
			_imagesNames[467] = "edit_list\\elist_reset_GY.png";
			_imagesNames[468] = "edit_list\\elist_reset_RL.png";
			_imagesNames[469] = "edit_list\\elist_settings_BT.png";
			_imagesNames[470] = "edit_list\\elist_settings_GY.png";
			_imagesNames[471] = "edit_list\\elist_settings_RL.png";
			_imagesNames[472] = "edit_list\\elist_unreset_BT.png";
			_imagesNames[473] = "edit_list\\elist_unreset_GY.png";
			_imagesNames[474] = "edit_list\\elist_unreset_RL.png";
			
			// ***************************** Bellerio.Imaging.Widgets.EditListWidget.Widget3Panel
			_imagesNames[475] = "edit_list\\ico_adjust_hide-show_BT.png";
			_imagesNames[476] = "edit_list\\ico_adjust_hide-show_RL.png";
			_imagesNames[477] = "edit_list\\step_link_icon.png";

			// ***************************** Bellerio.Imaging.Widgets.EditListWidget.MenuController
			_imagesNames[478] = "edit_list\\menu_selection_hidden_ICO.png";
			// Slots 478 to 483 pair an _ICO and an _IGY picture for each of hidden, overlay and
			// mask. Slots 484 to 492 give the same three stems in the same order with _BT, _GY,
			// _RL.
			_imagesNames[479] = "edit_list\\menu_selection_hidden_IGY.png";
			_imagesNames[480] = "edit_list\\menu_selection_overlay_ICO.png";
			_imagesNames[481] = "edit_list\\menu_selection_overlay_IGY.png";
			_imagesNames[482] = "edit_list\\menu_selection_mask_ICO.png";
			_imagesNames[483] = "edit_list\\menu_selection_mask_IGY.png";

			// ***************************** selection arrow
			_imagesNames[484] = "edit_list\\selection_hidden_BT.png";
			_imagesNames[485] = "edit_list\\selection_hidden_GY.png";
			_imagesNames[486] = "edit_list\\selection_hidden_RL.png";
			_imagesNames[487] = "edit_list\\selection_overlay_BT.png";
			_imagesNames[488] = "edit_list\\selection_overlay_GY.png";
			_imagesNames[489] = "edit_list\\selection_overlay_RL.png";
			_imagesNames[490] = "edit_list\\selection_mask_BT.png";
			_imagesNames[491] = "edit_list\\selection_mask_GY.png";
			_imagesNames[492] = "edit_list\\selection_mask_RL.png";

			// ***************************** Bellerio.Imaging.Widgets.EditListWidget.Widget3Panel
			_imagesNames[493] = "edit_list\\pictrl_set_BT.png";
			_imagesNames[494] = "edit_list\\pictrl_set_GY.png";
			_imagesNames[495] = "edit_list\\pictrl_set_RL.png";

			// ======================================================================
			// ******************************* Bellerio.Imaging.Widgets.FileDirectoryWidget
			// Bellerio.Imaging.Widgets.FileDirectoryWidget.SplitWidget
			_imagesNames[496] = "file_directory\\dir_cd.png";
			// Slots 496 to 508 and 509 to 521 both hold 13 names and start with the same cd,
			// computer, desktop order. They differ from the fourth slot on (499 folder_docs
			// against 512 folder_closed), so 496 + n and 509 + n do not name matching pictures for
			// every n.
			_imagesNames[497] = "file_directory\\dir_computer.png";
			_imagesNames[498] = "file_directory\\dir_desktop.png";
			_imagesNames[499] = "file_directory\\dir_folder_docs.png";
			_imagesNames[500] = "file_directory\\dir_folder_icon.png";
			_imagesNames[501] = "file_directory\\dir_folder_movie.png";
			_imagesNames[502] = "file_directory\\dir_folder_music.png";
			_imagesNames[503] = "file_directory\\dir_folder_pics.png";
			_imagesNames[504] = "file_directory\\dir_folder_simple.png";
			_imagesNames[505] = "file_directory\\dir_home.png";
			_imagesNames[506] = "file_directory\\dir_internal_disk.png";
			_imagesNames[507] = "file_directory\\dir_removable_disk.png";
			_imagesNames[508] = "file_directory\\dir_network.png";

			// ***************************** Bellerio.Imaging.Widgets.FileDirectoryWidget.Widget3Panel
			_imagesNames[509] = "browser_folder_128\\browser_cd_128.png";
			_imagesNames[510] = "browser_folder_128\\browser_computer_128.png";
			_imagesNames[511] = "browser_folder_128\\browser_desktop_128.png";
			_imagesNames[512] = "browser_folder_128\\browser_folder_closed_128.png";
			_imagesNames[513] = "browser_folder_128\\browser_folder_docs_128.png";
			_imagesNames[514] = "browser_folder_128\\browser_folder_movie_128.png";
			_imagesNames[515] = "browser_folder_128\\browser_folder_music_128.png";
			_imagesNames[516] = "browser_folder_128\\browser_folder_open_128.png";
			_imagesNames[517] = "browser_folder_128\\browser_folder_pics_128.png";
			_imagesNames[518] = "browser_folder_128\\browser_home_128.png";
			_imagesNames[519] = "browser_folder_128\\browser_internal_disk_128.png";
			_imagesNames[520] = "browser_folder_128\\browser_network_128.png";
			_imagesNames[521] = "browser_folder_128\\browser_removable_disk_128.png";

			// ======================================================================
			// ******************************* Bellerio.Imaging.Widgets.FilterSortButtonsWidget
			//	Bellerio.Imaging.Widgets.FilterSortButtonsWidget, toolbar buttons
			_imagesNames[522] = "filter_butons\\filter_0_OFF.png";
			// The filter_butons folder part is matched exactly as spelled, like every key.
			// filter_0 has both _OFF and _ON at 522 and 523, while filters 1 to 9 have only _OFF,
			// so filter_n_OFF for n from 1 to 9 is slot 523 + n. For example, filter_5_OFF is 528.
			_imagesNames[523] = "filter_butons\\filter_0_ON.png";
			_imagesNames[524] = "filter_butons\\filter_1_OFF.png";
			_imagesNames[525] = "filter_butons\\filter_2_OFF.png";
			_imagesNames[526] = "filter_butons\\filter_3_OFF.png";
			_imagesNames[527] = "filter_butons\\filter_4_OFF.png";
			_imagesNames[528] = "filter_butons\\filter_5_OFF.png";
			_imagesNames[529] = "filter_butons\\filter_6_OFF.png";
			_imagesNames[530] = "filter_butons\\filter_7_OFF.png";
			_imagesNames[531] = "filter_butons\\filter_8_OFF.png";
			_imagesNames[532] = "filter_butons\\filter_9_OFF.png";
			_imagesNames[533] = "filter_butons\\filter_check_BT.png";
			_imagesNames[534] = "filter_butons\\filter_check_RL.png";
			_imagesNames[535] = "filter_butons\\filter_NOstar_OFF.png";
			_imagesNames[536] = "filter_butons\\filter_NOstar_ON.png";
			_imagesNames[537] = "filter_butons\\filter_star_OFF.png";
			_imagesNames[538] = "filter_butons\\filter_star_ON.png";
			_imagesNames[539] = "filter_butons\\popup_down_arrow_BT.png";
			// Slots 540 to 563 are eight sort stems of three (_BT, _GY, _RL), with stem k at 540 +
			// 3k. The menu icons at 564 to 579 keep the same stem order with two slots each, so
			// stem k's _ICO is 564 + 2k. For sort_rating, k = 5, giving 555 and 574.
			_imagesNames[540] = "filter_butons\\sort_abc_BT.png";
			_imagesNames[541] = "filter_butons\\sort_abc_GY.png";
			_imagesNames[542] = "filter_butons\\sort_abc_RL.png";
			_imagesNames[543] = "filter_butons\\sort_ext_BT.png";
			_imagesNames[544] = "filter_butons\\sort_ext_GY.png";
			_imagesNames[545] = "filter_butons\\sort_ext_RL.png";
			_imagesNames[546] = "filter_butons\\sort_label_BT.png";
			_imagesNames[547] = "filter_butons\\sort_label_GY.png";
			_imagesNames[548] = "filter_butons\\sort_label_RL.png";
			_imagesNames[549] = "filter_butons\\sort_manual_BT.png";
			_imagesNames[550] = "filter_butons\\sort_manual_GY.png";
			_imagesNames[551] = "filter_butons\\sort_manual_RL.png";
			_imagesNames[552] = "filter_butons\\sort_modified_BT.png";
			_imagesNames[553] = "filter_butons\\sort_modified_GY.png";
			_imagesNames[554] = "filter_butons\\sort_modified_RL.png";
			_imagesNames[555] = "filter_butons\\sort_rating_BT.png";
			_imagesNames[556] = "filter_butons\\sort_rating_GY.png";
			_imagesNames[557] = "filter_butons\\sort_rating_RL.png";
			_imagesNames[558] = "filter_butons\\sort_shoot_BT.png";
			_imagesNames[559] = "filter_butons\\sort_shoot_GY.png";
			_imagesNames[560] = "filter_butons\\sort_shoot_RL.png";
			_imagesNames[561] = "filter_butons\\sort_size_BT.png";
			_imagesNames[562] = "filter_butons\\sort_size_GY.png";
			_imagesNames[563] = "filter_butons\\sort_size_RL.png";

			// ======================================================================
			// ******************************* Bellerio.Imaging.Widgets.FilterSortButtonsWidget.Bellerio.Imaging.Widgets.FilterSortButtonsWidget.Widget3Panel
			//	Bellerio.Imaging.Widgets.FilterSortButtonsWidget.Bellerio.Imaging.Widgets.FilterSortButtonsWidget.Widget3Panel, menu icons
			_imagesNames[564] = "filter_butons\\menu_sort_abc_ICO.png";
			_imagesNames[565] = "filter_butons\\menu_sort_abc_IGY.png";
			_imagesNames[566] = "filter_butons\\menu_sort_ext_ICO.png";
			_imagesNames[567] = "filter_butons\\menu_sort_ext_IGY.png";
			_imagesNames[568] = "filter_butons\\menu_sort_label_ICO.png";
			_imagesNames[569] = "filter_butons\\menu_sort_label_IGY.png";
			_imagesNames[570] = "filter_butons\\menu_sort_manual_ICO.png";
			_imagesNames[571] = "filter_butons\\menu_sort_manual_IGY.png";
			_imagesNames[572] = "filter_butons\\menu_sort_modified_ICO.png";
			_imagesNames[573] = "filter_butons\\menu_sort_modified_IGY.png";
			_imagesNames[574] = "filter_butons\\menu_sort_rating_ICO.png";
			_imagesNames[575] = "filter_butons\\menu_sort_rating_IGY.png";
			_imagesNames[576] = "filter_butons\\menu_sort_shoot_ICO.png";
			_imagesNames[577] = "filter_butons\\menu_sort_shoot_IGY.png";
			_imagesNames[578] = "filter_butons\\menu_sort_size_ICO.png";
			_imagesNames[579] = "filter_butons\\menu_sort_size_IGY.png";

			// ======================================================================
			// ******************************* Bellerio.Imaging.Widgets.ViewButtonsWidget
			//	Bellerio.Imaging.Widgets.ViewButtonsWidget, menu icons
			_imagesNames[580] = "view_buttons\\menu_workspace_batch_ICO.png";
			// Slots 580 to 593 are seven workspace stems as _ICO then _IGY, with stem k at 580 +
			// 2k. Three nav stems follow at 594 to 602 with _BT, _GY, _RL.
			_imagesNames[581] = "view_buttons\\menu_workspace_batch_IGY.png";
			_imagesNames[582] = "view_buttons\\menu_workspace_browser_ICO.png";
			_imagesNames[583] = "view_buttons\\menu_workspace_browser_IGY.png";
			_imagesNames[584] = "view_buttons\\menu_workspace_desk_ICO.png";
			_imagesNames[585] = "view_buttons\\menu_workspace_desk_IGY.png";
			_imagesNames[586] = "view_buttons\\menu_workspace_edit_ICO.png";
			_imagesNames[587] = "view_buttons\\menu_workspace_edit_IGY.png";
			_imagesNames[588] = "view_buttons\\menu_workspace_full_ICO.png";
			_imagesNames[589] = "view_buttons\\menu_workspace_full_IGY.png";
			_imagesNames[590] = "view_buttons\\menu_workspace_meta_ICO.png";
			_imagesNames[591] = "view_buttons\\menu_workspace_meta_IGY.png";
			_imagesNames[592] = "view_buttons\\menu_workspace_multi_ICO.png";
			_imagesNames[593] = "view_buttons\\menu_workspace_multi_IGY.png";
			_imagesNames[594] = "view_buttons\\nav_back_BT.png";
			_imagesNames[595] = "view_buttons\\nav_back_GY.png";
			_imagesNames[596] = "view_buttons\\nav_back_RL.png";
			_imagesNames[597] = "view_buttons\\nav_frwd_BT.png";
			_imagesNames[598] = "view_buttons\\nav_frwd_GY.png";
			_imagesNames[599] = "view_buttons\\nav_frwd_RL.png";
			_imagesNames[600] = "view_buttons\\nav_up_BT.png";
			_imagesNames[601] = "view_buttons\\nav_up_GY.png";
			_imagesNames[602] = "view_buttons\\nav_up_RL.png";

			// ======================================================================
			// ******************************* Bellerio.Imaging.Widgets.ViewButtonsWidget.Bellerio.Imaging.Widgets.ViewButtonsWidget.Widget3Panel
			// Bellerio.Imaging.Widgets.ViewButtonsWidget.Bellerio.Imaging.Widgets.ViewButtonsWidget.Widget3Panel, button icons
			_imagesNames[603] = "view_buttons\\workspace_batch_BT.png";
			// The button icons at 603 to 623 list the same seven workspace stems in the same order
			// as the menu icons at 580 to 593, three slots each (_BT, _GY, _RL). Stem k's _BT is
			// at 603 + 3k, so workspace_multi, k = 6, is 621 and its menu _ICO is 580 + 12 = 592.
			_imagesNames[604] = "view_buttons\\workspace_batch_GY.png";
			_imagesNames[605] = "view_buttons\\workspace_batch_RL.png";

			_imagesNames[606] = "view_buttons\\workspace_browser_BT.png";
			_imagesNames[607] = "view_buttons\\workspace_browser_GY.png";
			_imagesNames[608] = "view_buttons\\workspace_browser_RL.png";

			_imagesNames[609] = "view_buttons\\workspace_desk_BT.png";
			_imagesNames[610] = "view_buttons\\workspace_desk_GY.png";
			_imagesNames[611] = "view_buttons\\workspace_desk_RL.png";

			_imagesNames[612] = "view_buttons\\workspace_edit_BT.png";
			_imagesNames[613] = "view_buttons\\workspace_edit_GY.png";
			_imagesNames[614] = "view_buttons\\workspace_edit_RL.png";

			_imagesNames[615] = "view_buttons\\workspace_full_BT.png";
			_imagesNames[616] = "view_buttons\\workspace_full_GY.png";
			_imagesNames[617] = "view_buttons\\workspace_full_RL.png";

			_imagesNames[618] = "view_buttons\\workspace_meta_BT.png";
			_imagesNames[619] = "view_buttons\\workspace_meta_GY.png";
			_imagesNames[620] = "view_buttons\\workspace_meta_RL.png";

			_imagesNames[621] = "view_buttons\\workspace_multi_BT.png";
			_imagesNames[622] = "view_buttons\\workspace_multi_GY.png";
			_imagesNames[623] = "view_buttons\\workspace_multi_RL.png";

			// ======================================================================
			// ******************************* Bellerio.Imaging.Widgets.ResizeImagePaneWidget
			_imagesNames[624] = "resize_link_right\\resize_link_AT.png";
			_imagesNames[625] = "resize_link_right\\resize_link_GY.png";
			_imagesNames[626] = "resize_link_right\\resize_link_OFF_BT.png";
            // Leading spaces instead of tabs change nothing here, since the key is only the string
            // literal.
            _imagesNames[627] = "resize_link_right\\resize_link_OFF_RL.png";
			_imagesNames[628] = "resize_link_right\\resize_link_ON_BT.png";
			_imagesNames[629] = "resize_link_right\\resize_link_ON_RL.png";

			// ======================================================================
			// ******************************* Bellerio.Imaging.Widgets.FileWorkspaceWidget
			// Bellerio.Imaging.Widgets.FileWorkspaceWidget.Widget3Panel
			_imagesNames[630] = "batch\\activity_progress_BG.png";
			// The spinner frames 0 to 8 fill slots 631 to 639 in order, so frame n is slot 631 + n
			// and frame 8 is 639. Adding n to 631 gives the right frame only while the frames stay
			// in this order with no other slot between them.
			_imagesNames[631] = "batch\\activity_spinner_0.png";
			_imagesNames[632] = "batch\\activity_spinner_1.png";
			_imagesNames[633] = "batch\\activity_spinner_2.png";
			_imagesNames[634] = "batch\\activity_spinner_3.png";
			_imagesNames[635] = "batch\\activity_spinner_4.png";
			_imagesNames[636] = "batch\\activity_spinner_5.png";
			_imagesNames[637] = "batch\\activity_spinner_6.png";
			_imagesNames[638] = "batch\\activity_spinner_7.png";
			_imagesNames[639] = "batch\\activity_spinner_8.png";
			// Slots 640 to 655 are four stems with four variants each in the order _AT, _BT, _GY,
			// _RL, with stem k at 640 + 4k. For example, play_RL is 640 + 12 + 3 = 655.
			_imagesNames[640] = "batch\\batch_apply_AT.png";
			_imagesNames[641] = "batch\\batch_apply_BT.png";
			_imagesNames[642] = "batch\\batch_apply_GY.png";
			_imagesNames[643] = "batch\\batch_apply_RL.png";
			_imagesNames[644] = "batch\\batch_master_AT.png";
			_imagesNames[645] = "batch\\batch_master_BT.png";
			_imagesNames[646] = "batch\\batch_master_GY.png";
			_imagesNames[647] = "batch\\batch_master_RL.png";
			_imagesNames[648] = "batch\\pause_AT.png";
			_imagesNames[649] = "batch\\pause_BT.png";
			_imagesNames[650] = "batch\\pause_GY.png";
			_imagesNames[651] = "batch\\pause_RL.png";
			_imagesNames[652] = "batch\\play_AT.png";
			_imagesNames[653] = "batch\\play_BT.png";
			_imagesNames[654] = "batch\\play_GY.png";
			_imagesNames[655] = "batch\\play_RL.png";

			// ======================================================================
			// **************************************** misc
			_imagesNames[656] = "CCP_twirler.png";
			// Slots 656 to 659 are single names with no folder part.
			_imagesNames[657] = "welcome_logo.png";
			_imagesNames[658] = "handle_big.png";
			_imagesNames[659] = "handle_small.png";

			// ***************************** Bellerio.Imaging.Widgets.NavigationToolBar.FileBrowserPair
			_imagesNames[660] = "toolbar\\filebrowser_pair_BT.png";
			_imagesNames[661] = "toolbar\\filebrowser_pair_AT.png";
			_imagesNames[662] = "toolbar\\filebrowser_pair_RL.png";
			// The filebrowser_pair stem lists _BT first, then _AT, _RL and _GY. Slot 663 is the
			// highest index, which is why the array is created with length 664. A new name needs
			// the length raised to match, and the indexer can only reach it through an ImageEnum
			// value equal to its slot.
			_imagesNames[663] = "toolbar\\filebrowser_pair_GY.png";
		}
	}
}
