namespace SylaNex
{
	/// <summary>
	/// Some programs are one import mode. Some can switch between them. And for
	/// some, there is no API how silenty import them both.
	/// </summary>
	public enum ScanImport02ImportMode { None, Default, Direct, All }
}
