/*
 * Wraps a 32-bit integer, parsed and printed with the invariant culture so the text does not
 * depend on the machine's locale.
 */
using System;
using System.Globalization;

namespace BelneVel.KRLDom
{
	/// <summary>
	/// Summary description for IntegerValue.
	/// </summary>
	public class IntegerValue : ADSValue
	{
		
		 public IntegerValue(int value, ADSVariable parent) : base(parent)
		{
			_value = value;
		}
		/// <summary>
		/// Int32.Parse accepts a leading sign such as "-12" and throws OverflowException outside
		/// the Int32 range.
		/// </summary>
		public IntegerValue(string input, ADSVariable parent) : base(parent)
		{
			_value = Int32.Parse(input, CultureInfo.InvariantCulture);
		}
		public override string KRLType { get {
				return "INT";
			}
		}
		
    public override string ToString()
    {
      return ((int)_value).ToString(NumberFormatInfo.InvariantInfo);
    }

    public override string ToADSString()
    {
      return ((int)_value).ToString(NumberFormatInfo.InvariantInfo);
    }
	}
}
