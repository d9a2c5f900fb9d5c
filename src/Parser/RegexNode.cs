/*
 * One scanned token: the rule that matched it plus the matched text.
 */
namespace BelneVel.KRLDom.Parser
{
	/// <summary>
	/// Summary description for RegexNode.
	/// </summary>
	
	internal class RegexNode
	{
    private RegexRule _regexRule;
    private string _text;

    internal RegexNode(RegexRule regexRule)
    {
      _regexRule = regexRule;
    }

    public RegexRule Rule
    {
      get
      {
        return _regexRule;
      }
    }

    public string Text
    {
      get
      {
        return _text;
      }
      set
      {
        // Rejects text in which the rule's regex finds no match; the check is unanchored, so a
        // match anywhere in the text passes.
        _regexRule.AssertMatch(value);
        _text = value;
      }
    }
  }
}
