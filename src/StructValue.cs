/*
 * A struct value whose KRLType is the struct name, empty when untyped. Fields are kept twice, in a
 * list for their order and in a hashtable for lookup by name, and Add keeps both in step. ToString
 * prints one field per line, while ToADSString writes a single line such as "{POS: X 1, Y 2}".
 */
using System;
using System.Collections;
using System.Text;


namespace BelneVel.KRLDom
{
	/// <summary>
	/// Summary description for StructValue.
	/// </summary>
	public class StructValue : ADSValue
	{
		
		public StructValue(string name, ADSVariable parent) : base(parent)
		{
			structName = name;
		}

		private string structName;
		private ArrayList _fieldList = new ArrayList();
		private Hashtable _fieldTable = new Hashtable();
		
		
		

		public override string KRLType
		{
			get
			{
				return structName;
			}
		}

    // Index of field is the name of the variable in this case:
		public ADSValue this[string name]
		{
			get
			{
				// An unknown name yields null from the table, so the Value access throws
				// NullReferenceException.
				ADSVariable field = (ADSVariable)_fieldTable[name];
				return field.Value;
			}
		}
		
		
    /// <summary>
    /// returns field of this struct
    /// </summary>
		public override object Value
		{
      get {
        return Fields;
      }
		}

    /// <summary>
    /// Fields of this struct
    /// </summary>
    public ADSVariable[] Fields {
      get {
        // Returns a copy, so changing the array does not change the struct.
        ADSVariable[] result = new ADSVariable[_fieldList.Count];
        _fieldList.CopyTo(result);
        return result;
      }
    }

    public void Add(ADSVariable field)
    {
      // Hashtable.Add throws ArgumentException on a duplicate name before the list is touched, so
      // both collections stay in step.
      _fieldTable.Add(field.Name, field);
      _fieldList.Add(field);
    }

    public override string ToString()
    {
      StringBuilder b = new StringBuilder();

      b.Append('{');
      // An untyped struct with no fields prints "{" and "}" on separate lines.
      if (KRLType != String.Empty)
      {
        b.Append(KRLType);
        b.Append(": ");
      }
      bool isFirst = true;
      foreach (ADSVariable var in _fieldList)
      {
        if (isFirst)
        {
          isFirst = false;
          b.Append("\r\n");
        }
        else
        {
          b.Append(",\r\n");
        }
        b.Append(var.ToString());
      }
      b.Append("\r\n}");
      return b.ToString();
    }

    public override string ToADSString()
    {
      StringBuilder b = new StringBuilder();

      b.Append('{');
      // An untyped struct with no fields gives "{}".
      if (KRLType != String.Empty)
      {
        b.Append(KRLType);
        b.Append(": ");
      }
      bool isFirst = true;
      foreach (ADSVariable var in _fieldList)
      {
        if (isFirst)
        {
          isFirst = false;
        }
        else
        {
          b.Append(", ");
        }
        b.Append(var.ToADSString());
      }
      b.Append("}");
      return b.ToString();
    }
	}
}
