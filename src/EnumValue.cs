/*
 * Keeps an enum constant as its raw text and returns it unchanged from both ToString and
 * ToADSString, so a leading # stays in place.
 */
namespace BelneVel.KRLDom
{
	/// <summary>
	/// Summary description for EnumValue.
	/// </summary>
	public class EnumValue : ADSValue
	{
		
		public EnumValue(string value, ADSVariable parent) : base(parent)
		{
			_value = value;
		}
		
		public override string KRLType
		{
			get
			{
				return "ENUM";
			}
		}

    public override string ToString()
    {
      return _value.ToString();
    }

    public override string ToADSString()
    {
      return _value.ToString();
    }
	}
}
