/*
 * Holds text without its quotes and writes it back between double quotes, with no escaping of
 * quotes inside the value.
 */
namespace BelneVel.KRLDom
{
	/// <summary>
	/// Summary description for StringValue.
	/// </summary>
	public class StringValue : ADSValue
	{
		
		public StringValue(string value, ADSVariable parent) : base(parent)
		{
			_value = value;
		}
		
		public override string KRLType {
			get {
				return "CHAR";
			}
		}

    public override string ToString()
    {
      return "\"" + _value + "\"";
    }
    
    public override string ToADSString()
    {
      return "\"" + _value + "\"";
    }
	}
}
