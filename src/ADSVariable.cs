/*
 * A named slot that holds one ADSValue inside a struct and raises Changed when a different value
 * is assigned; ToADSString writes the name, a space, then the value's text, as in "X 5".
 */
using System;

namespace BelneVel.KRLDom
{
  /// <summary>
  /// Summary description for ADSVariable.
  /// </summary>
  public class ADSVariable : ADSElement
  {
    public event EventHandler Changed;
    private ADSValue _value;
    public readonly string _name;
    
    public ADSVariable(string name, StructValue parent) : base(parent)
		{
      _name = name;
    }
    
    public string Name {
      get {
        return _name;
      }
    }
    
    public ADSValue Value {
      get {
        return _value;
      }
      set {
        // Compares references, so assigning the same instance again raises no event.
        if (_value != value) {
          _value = value;
          if (Changed != null) {
            Changed(this, EventArgs.Empty);
          }
        }
      }
    }

    public override string ToString()
    {
      return String.Concat(_name, " ", _value);
    }

    public override string ToADSString()
    {
      // A variable with no value gives "name ".
      return String.Concat(_name, " ", _value == null ? null : _value.ToADSString());
    }
  }
}
