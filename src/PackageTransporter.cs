using System;
using System.IO;

namespace Agilent.B1500.Transport.ServiceInterface
{
	/// <summary>
	/// Carries one package image in memory from the package that wrote it to the package that
	/// reads it.
	/// </summary>
	public class PackageTransporter
	{
		private byte[] image;

		/// <summary>
		/// Reads the whole image from the stream's current position and closes the stream.
		/// </summary>
		public PackageTransporter(Stream stream)
		{
			if ( stream == null ){ throw new ArgumentNullException(); }

			using( stream )
			using( MemoryStream memory = new MemoryStream() )
			{
				stream.CopyTo(memory);
				image = memory.ToArray();
			}
		}

		/// <summary>
		/// Every call gives a new read-only stream over the image; the reader disposes it.
		/// </summary>
		public Stream CreateImageStream()
		{
			return new MemoryStream(image, false);
		}
	}
}
