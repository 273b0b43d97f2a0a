/*
 * Holds a scheme id and a colour id, settable only through the constructor.
 */
namespace SylaNex.DentalObjects
{
	public class ShadeColor
	{
		public string SchemeId { get; private set; }
		public string Color { get; private set; }

		public ShadeColor(string scheme, string colorId)
		{
			this.SchemeId = scheme;
			this.Color = colorId;
		}
	}
}
