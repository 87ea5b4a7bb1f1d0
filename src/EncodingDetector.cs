using System.Linq;
using System.Text;

namespace midibind
{
	/// <summary>
	/// Tells the encoding of a script file from its bytes.
	/// </summary>
	static class EncodingDetector
	{
		static Encoding[] marked = { Encoding.UTF8 , Encoding.Unicode , Encoding.BigEndianUnicode };

		static Encoding markedEncoding( byte[] b )
		{
			return marked.FirstOrDefault( e => b.Take( e.GetPreamble().Length ).SequenceEqual( e.GetPreamble() ) );
		}

		/// <summary>
		/// The encoding that a byte-order mark names; without one, null for valid UTF-8, else
		/// Shift_JIS, as Japanese Windows editors save.
		/// </summary>
		public static Encoding GetCode( byte[] b )
		{
			var encoding = markedEncoding( b );
			if ( encoding != null )
			{
				return encoding;
			}

			try
			{
				new UTF8Encoding( false , true ).GetString( b );
				return null;
			}
			catch ( DecoderFallbackException )
			{
				return Encoding.GetEncoding( 932 );
			}
		}

		/// <summary>
		/// The byte-order mark's length in bytes, 0 without one.
		/// </summary>
		public static int GetBOMSize( byte[] b )
		{
			var encoding = markedEncoding( b );
			return encoding == null ? 0 : encoding.GetPreamble().Length;
		}
	}
}
