namespace Agilent.B1500.Transport
{
	/// <summary>
	/// Pieces of the package namespace and of the XPath expressions built on it.
	/// </summary>
	public class PrefixAndNamespaceUri
	{
		public const string NsUriF = MainForm.Namespace;
		public const string StaPref = "sta";
		public const string Colon = ":";
		public const string At = "@";
		public const string Slash = "/";
	}
}
