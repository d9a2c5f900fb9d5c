/*
 * Matches one token at a time by joining every rule's pattern, in the order added, into a single
 * alternation with a named group per rule. All rules must be added before the first Scan, which
 * compiles the pattern and locks the list. Scan anchors the match at the start index and maps the
 * winning group back to its rule to build the node.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

namespace BelneVel.KRLDom.Parser
{
	/// <summary>
	/// Summary description for RegexScanner.
	/// </summary>
	
	internal class RegexScanner
	{
    public RegexScanner()
    {
      _tokenRules = new ArrayList();
      _scannerPattern = null;
    }

    public void AddTokenRule(RegexRule tokenRule, bool ignore)
    {
      if (_scannerPattern != null)
      {
        throw new Exception("RegexScanner already compiled!");
      }
      _tokenRules.Add(tokenRule);
      tokenRule.Ignore = ignore;
    }

    public void AddTokenRule(RegexRule tokenRule)
    {

      this.AddTokenRule(tokenRule, false);
    }

    public RegexNode Scan(string input, int startIndex)
    {
      if (_scannerPattern == null)
      {
        Compile();
      }

      Match match = _scannerPattern.Match(input, startIndex);
      
      // No match at startIndex leaves every group unsuccessful, so the result is -1 and Scan
      // returns null.
      int tokenNum = GetTokenNum(match);
      if (tokenNum == -1)
      {
        return null;
      }
      RegexNode result = GetTokenRule(tokenNum).CreateNode();
      result.Text = match.Value;
      return result;
    }

    private int TokenRuleCount
    {
      get
      {
        return _tokenRules.Count;
      }
    }

    private RegexRule GetTokenRule(int index)
    {
      return (RegexRule)(_tokenRules[index]);
    }

    private int GetTokenNum(Match match)
    {
      int result;
      for (result = 0; result < this.TokenRuleCount; result++)
      {
        // Group token_i is named after the rule's index in _tokenRules, which is how a match maps
        // back to its rule.
        if (match.Groups["token_" + result].Success)
        {
          return result;
        }
      }

      return -1;
    }

    private ArrayList _tokenRules;

    private Regex _scannerPattern;

    private void Compile()
    {
      bool isFirst = true;
      StringBuilder patternBuilder = new StringBuilder();
      // Match continuously from the last match.

      patternBuilder.Append(@"\G");
      patternBuilder.Append(@"(");
      // The alternation takes the first alternative that matches, not the longest, so an earlier
      // rule wins a tie: RealNum comes before IntNum so "1.5" becomes one token instead of
      // stopping after "1".
      for (int i = 0; i < _tokenRules.Count; i++)
      {
        RegexRule tokenRule = GetTokenRule(i);
        if (isFirst)
        {
          isFirst = false;
        }
        else
        {
          patternBuilder.Append(@"|");
        }
        patternBuilder.Append(@"(");
        patternBuilder.Append("?<token_" + i + ">");
        patternBuilder.Append(tokenRule.Pattern);
        patternBuilder.Append(@")");
      }
      patternBuilder.Append(@")");
      _scannerPattern = new Regex(
        patternBuilder.ToString(),
        (RegexOptions.Multiline | RegexOptions.Compiled)
        );
    }
	}
}
