using System;
using System.Xml.XPath;

namespace SylaNex.Import.iTero;

/// <summary>
/// Base exception type for this namespace; both constructors just forward to Exception, so a catch
/// of iTeroException also takes IteroProjectFileCorruptedException.
/// </summary>
public class iTeroException : Exception
{
    public iTeroException(string text) : base(text) { }

    public iTeroException(string text, Exception innerEx) : base(text, innerEx) { }
}

public class IteroProjectFileCorruptedException : iTeroException
{
	public IteroProjectFileCorruptedException(string message) :
		base(message)
	{ }
	public IteroProjectFileCorruptedException(string message, Exception innerException) :
		base(message, innerException)
	{ }

	/// <summary>
	/// Uses a fixed message about corrupted downloaded case data and keeps the cause as
	/// InnerException.
	/// </summary>
	public IteroProjectFileCorruptedException(Exception innerException) :
		base("The downloaded case data is corrupted.", innerException)
	{
	}
}
