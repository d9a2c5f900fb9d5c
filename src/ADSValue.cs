/*
 * Common base for typed values: the boxed payload sits in _value, subclasses supply the KRL type
 * name, and IsArray, IsStruct and IsEnum let callers branch on the kind of value.
 */
namespace BelneVel.KRLDom
{
	/// <summary>
	/// Summary description for ADSValue.
	/// </summary>
	public abstract class ADSValue : ADSElement
	{
		protected object _value;
		
		public abstract string KRLType { get;                       }
    
		public ADSValue(ADSVariable parent) : base(parent)
		{
		}
		
    public virtual bool IsArray	{ get {
        return false;
      }
		}
    
		public bool IsStruct
		{
			get
			{
				return (this is StructValue);
			}
		}
    
		public bool IsEnum
		{
			get
			{
				return (this is EnumValue);
			}
		}
		
		public virtual object Value	{ get {
        return _value; } 
    }
	}
}
