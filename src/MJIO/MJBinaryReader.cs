/*
 * Reads values one after another from a byte array held in memory, using a single cursor that
 * every read method moves forward by the size it consumes. Callers must read fields in the same
 * order and with the same types as they were written. Nothing checks the bounds before a read.
 */
using System;
using System.Drawing;
using System.IO;

namespace CyleDor.MJIO
{
	public class MJBinaryReader
	{
		private byte[] data;
		/// <summary>
		/// Read cursor into data. It starts at 0, and isEndOfStream reports true once it reaches
		/// the array length.
		/// </summary>
		private int point;

		public static MJBinaryReader create(byte[] data)
		{
			return new MJBinaryReader(data);
		}

		public bool isEndOfStream()
		{
			return this.data.Length <= this.point;
		}

		/// <summary>
		/// Loads the whole file into memory. On any exception it shows the stack trace and returns
		/// null.
		/// </summary>
		public static MJBinaryReader create(string path)
		{
			FileStream fs = null;
			
			byte[] data = null;
			int length;
			MJBinaryReader result = null;
			try
			{
				fs = new FileStream(path, FileMode.Open, FileAccess.Read);

				length = (int)fs.Length;
				data = new byte[ length ];
				fs.Read( data, 0, length );
				result = new MJBinaryReader( data );
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show( ex.StackTrace );
			}
			finally
			{
				if( fs != null )
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}

			return result;
		}


		private MJBinaryReader(byte[] b)
		{
			this.point = 0;
			this.data = b;
		}

		public bool rBool()
		{
			// Only the byte value 1 counts as true. Any other byte reads as false.
			return rByte() == 1;
		}
		public byte rByte()
		{
			return this.data[this.point++];
		}
		public short rShort()
		{
			// BitConverter uses the machine's byte order, so the data must match it.
			short result = BitConverter.ToInt16(this.data, this.point);
			this.point = this.point + 2;
			return result;
		}
		public int rInt()
		{
			int result = BitConverter.ToInt32(this.data, this.point);
			this.point = this.point + 4;
			return result;
		}
		public long rLong()
		{
			long result = BitConverter.ToInt64(this.data, this.point);
			this.point = this.point + 8;
			return result;
		}
		public string rStr()
		{
			// Strings are stored as a 4-byte length followed by that many UTF-8 bytes. For
			// example, a length of 3 moves point forward by 7 in total.
			int strlen = this.rInt();
			string result = System.Text.Encoding.UTF8.GetString(this.data, this.point, strlen);
			this.point = this.point + strlen;
			return result;
		}
		public Color rColor()
		{
			// The colour is one packed ARGB int.
			return Color.FromArgb(this.rInt());
		}
		public float rFloat()
		{
			float result = BitConverter.ToSingle(this.data, this.point);
			this.point = this.point + 4;
			return result;
		}
	}
}
