/*
 * Holds a bit string as a BitArray, read from and written as the quoted 'B form with one character
 * per bit.
 */
using System.Collections;
using System.Text;

namespace BelneVel.KRLDom
{
	/// <summary>
	/// Summary description for BitArrayValue.
	/// </summary>
	public class BitArrayValue : ADSValue 
	{
		
    public BitArrayValue(BitArray bitarray, ADSVariable parent) : base(parent)
		{
			_value = bitarray;
		}
    internal BitArrayValue(string bitArrayString, ADSVariable parent) : base(parent)
    {
    	// The text must be 'B, then the digits, then a closing quote; the three marker characters
    	// are dropped, so "'B101'" (6 characters) gives 3 bits.
    	BitArray bits = new BitArray(bitArrayString.Length - 3);
    	
    	for (int i = 0;i < bits.Count;i++)
    	{
    		// Bit i comes from character i + 2, past the leading quote and B; any character other
    		// than '1' becomes false.
    		bits[i] = (bitArrayString[i + 2] == '1');
    	}
    	
      _value = bits;
    }
		public override bool IsArray
		{
			get
			{
				return true;
			}
		} 
		
		public override string KRLType { get {
				return "BOOL";
			}
		}

    public override string ToString()
    {
      BitArray ba = (BitArray)_value;
      StringBuilder b = new StringBuilder();
      b.Append("'B");
      for (int i = 0;i < ba.Count;i++)
      {
        b.Append(ba[i] ? '1' : '0');
      }
      b.Append("'");
      return b.ToString();
    }

    /// <summary>
    /// Writes bit 0 first, so the output reads back into the same bits through the string
    /// constructor.
    /// </summary>
    public override string ToADSString()
    {
      BitArray ba = (BitArray)_value;
      StringBuilder b = new StringBuilder();
      b.Append("'B");
      for (int i = 0;i < ba.Count;i++)
      {
        b.Append(ba[i] ? '1' : '0');
      }
      b.Append("'");
      return b.ToString();
    }
	}
}
