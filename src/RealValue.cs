/*
 * Wraps a double, parsed and printed with invariant formatting.
 */
using System;
using System.Globalization;

namespace BelneVel.KRLDom
{
	/// <summary>
	/// Summary description for RealValue.
	/// </summary>
	public class RealValue : ADSValue
	{
		public RealValue(double value, ADSVariable parent) : base(parent)
		{
			_value = value;
		}
		
		public RealValue(string input, ADSVariable parent) : base (parent)
		{
			_value = Double.Parse(input, NumberFormatInfo.InvariantInfo);
		}
		
		public override string KRLType { get {
				return "REAL";
			}
		}
		
    public override string ToString()
    {
      return ((double)_value).ToString("G",NumberFormatInfo.InvariantInfo);
    }

    public override string ToADSString()
    {
      // "R" round-trips, so parsing this text gives back the same double, while ToString's "G" may
      // drop digits; NaN prints as "NaN".
      return ((double)_value).ToString("R",NumberFormatInfo.InvariantInfo);
    }
	}
}
