/*
 * Wraps a bool and renders it as TRUE or FALSE.
 */
using System;
using System.Globalization;

namespace BelneVel.KRLDom
{
	/// <summary>
	/// Summary description for BoolValue.
	/// </summary>
	public class BoolValue : ADSValue
	{
		
    public BoolValue(bool value, ADSVariable parent) : base(parent)
		{
			_value = value;
		}
		/// <summary>
		/// Boolean.Parse accepts "true" or "false" in any case and throws FormatException on other
		/// text.
		/// </summary>
		internal BoolValue(string input, ADSVariable parent) : base(parent)
		{
			_value = Boolean.Parse(input);
		}
		public override string KRLType {
			get {
				return "BOOL";
			}
		} 
    public override string ToString()
    {
      return _value.ToString().ToUpper(CultureInfo.InvariantCulture);
    }
    
    /// <summary>
    /// bool.ToString gives "True" or "False"; upper-casing with the invariant culture yields TRUE
    /// or FALSE.
    /// </summary>
    public override string ToADSString()
    {
      return _value.ToString().ToUpper(CultureInfo.InvariantCulture);
    }
	}
}
