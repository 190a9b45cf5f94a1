using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Utils {
	/// <summary>
	/// The order value 1 positions this entry within the Add Component menu.
	/// </summary>
	[AddComponentMenu( "Utility Library/Text Displayer", 1 )]
	public class TextDisplayer : MonoBehaviour {
		
		#region Public Variables

		[Tooltip( "The text object" )]
		public Text text;

		#endregion // End of Public Variables

		#region Private Variables

		/// <summary>
		/// True if currently printing a message.
		/// </summary>
		private bool mbDisplaying = false;

		/// <summary>
		/// The number of characters currently displayed.
		/// </summary>
		private int mnCharactersDisplayed = 0;

		#endregion // End of Private Variables

		#region Properties

		/// <summary>
		/// Returns true if the text displayer is currently displaying a message.
		/// </summary>
		public bool Displaying { get { return this.mbDisplaying; } }

		/// <summary>
		/// Returns the number of characters displayed.
		/// </summary>
		public int CharactersDisplayed { get { return mnCharactersDisplayed; } }

		#endregion // End of Properties

		#region Unity Messages

		/// <summary>
		/// A zero duration applies the fully transparent alpha at once, so the text starts hidden;
		/// text must be assigned before Awake runs.
		/// </summary>
		void Awake() {
			// Hide text
			this.text.CrossFadeAlpha( 0, 0, true );
		} // End of method Awake

		#endregion // End of Unity Messages

		#region Public Functions

		public void DisplayText( string _text, float _delay, float _fade = 1.0f ) {
			// Stops any message still typing or its chain of coroutines, so a new call replaces
			// the current one.
			StopAllCoroutines();

			this.mbDisplaying = true;
			this.text.CrossFadeAlpha( 1, 0, true );

			// Typing starts from zero characters, so the first frame shows an empty string.
			StartCoroutine( DoDisplayText( _text, _delay, _fade, 0 ) );
		} // End of method DisplayText

		#endregion // End of Public Functions

		// Recursive coroutine.
		IEnumerator DoDisplayText( string _text, float _delay, float _fade, int _nLength ) {
			
			// Update text
			this.text.text = ( _nLength <= 0 )? "" : _text.Substring( 0, _nLength );
			// Each step shows one more character and waits _delay seconds, so a 5-letter message
			// takes 6 delays before it finishes.
			this.mnCharactersDisplayed = ( _nLength <= 0 ) ? 0 : _nLength;

			// Delay
			yield return new WaitForSeconds( _delay );

			// Recursive call
			if( _nLength < _text.Length )
				StartCoroutine( this.DoDisplayText( _text, _delay, _fade, _nLength + 1 ) );
			else {
				this.mbDisplaying = false;

				// A fade of zero or less leaves the finished message visible.
				if( _fade > 0 )
					this.text.CrossFadeAlpha( 0, _fade, false );

			}

		} // End of method DoDisplayText

	} // End of class TextDisplayer

} // End of namespace
