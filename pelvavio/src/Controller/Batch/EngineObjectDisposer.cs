/*
 * Keeps a list of engine objects so they can be erased together. AddObject records an object,
 * RemoveObject drops it and erases it straight away, and TidyUp erases everything still listed and
 * then empties the list.
 */
using System;
using System.Diagnostics;
using System.Collections;

using pelvavio.Interface;

namespace pelvavio.Controller.Batch
{
	/// <summary>
	/// Summary description for EngineObjectDisposer.
	/// </summary>
	class EngineObjectDisposer
	{
		readonly ArrayList _tidyUp = new ArrayList();	// of EngineObjects

		internal void AddObject(Object a) {
			_tidyUp.Add(a);
		}
		internal void RemoveObject(Object a) {
			if ( _tidyUp.Contains( a ) )
				_tidyUp.Remove( a );
			// The object is erased even when it was never added.
			EraseObject(a);
		}

		/// <summary>
		/// make sure list is empty
		/// </summary>
		[Conditional("DEBUG")]
		private void ShowDebug() {
			if ( _tidyUp.Count > 0 ) {
				string s = "";
				for ( int i=0 ; i<_tidyUp.Count ; ++i )
					s = s + _tidyUp[i] + ", ";
				System.Windows.Forms.MessageBox.Show( "Some Items are left\n" + s );
			}
		}

		internal void	TidyUp()		{
			for ( int i=0 ; i<_tidyUp.Count ; ++i )
				EraseObject( _tidyUp[i] );
			// Clearing afterwards means a second TidyUp call erases nothing again.
			_tidyUp.Clear();
		}

		/// <summary>
		/// An object that fails its type's IsValid check is skipped, and one matching none of these
		/// types is left untouched.
		/// </summary>
		private static void EraseObject( Object obj ) {
			if ( obj is IPTC )		{	if ( ! IPTC.IsValid( (IPTC)obj) )			return;		((IPTC)obj).eraseIPTC();			}
			if ( obj is FilterChain )		{	if ( ! FilterChain.IsValid( (FilterChain)obj) )			return;		((FilterChain)obj).eraseFilterChain();			}
			if ( obj is Picture )		{	if ( ! Picture.IsValid( (Picture)obj) )			return;		((Picture)obj).erase();			}
			if ( obj is SavePicture )		{	if ( ! SavePicture.IsValid( (SavePicture)obj) )			return;		((SavePicture)obj).eraseSave();			}
		}
	}
}
