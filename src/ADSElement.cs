/*
 * Base of the value tree: each element keeps the parent given at construction and renders itself
 * through ToADSString.
 */
namespace BelneVel.KRLDom
{
  /// <summary>
  /// Summary description for ADSElement.
  /// </summary>
  public abstract class ADSElement
  {
    private ADSElement _parent;
    public ADSElement Parent {
      get {
        return _parent;
      }
    }
    
    public abstract string ToADSString(); 
    
    public ADSElement(ADSElement parent)
		{
      _parent = parent;
    }
  }
}
