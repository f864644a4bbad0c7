// Stand-in for AutoFileStream of the outside InterOpModels assembly, which this library uses but
// does not ship: a FileStream over a temporary file that deletes the file when it is closed.
using System.IO;

namespace Agilent.B1500.InterOpModels
{
	public class AutoFileStream : FileStream
	{
		private string path;
		private bool deleteOnClose = true;

		public AutoFileStream(string path, FileMode mode, FileAccess access)
			: base(path, mode, access)
		{
			this.path = path;
		}

		/// <summary>
		/// Flushes and closes this stream, leaving the file in place, and opens the file anew; the
		/// new stream deletes it when closed.
		/// </summary>
		public Stream Renew(FileMode mode, FileAccess access)
		{
			Flush();
			deleteOnClose = false;
			Close();
			return new AutoFileStream(path, mode, access);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (deleteOnClose)
			{
				deleteOnClose = false;
				File.Delete(path);
			}
		}
	}
}
