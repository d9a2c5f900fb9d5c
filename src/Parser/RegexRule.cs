/*
 * Pairs a token name with a regular expression; the scanner reads Pattern to build its combined
 * expression, and IsMatch backs the text check in RegexNode.
 */
using System;
using System.Text.RegularExpressions;

namespace BelneVel.KRLDom.Parser
{
	/// <summary>
	/// Summary description for RegexRule.
	/// </summary>
	
	internal class RegexRule
	{
    internal RegexRule(string name, string pattern)
    {
      _name = name;
      _pattern = pattern;
      _regex = new Regex(_pattern);
    }
    internal RegexRule(string name, Regex regex)
    {
      _name = name;
      // Regex.ToString returns the pattern the Regex was built from, so Pattern holds the same
      // kind of text in both constructors.
      _pattern = regex.ToString();
      _regex = regex;
    }

    public RegexNode CreateNode()
    {
      return new RegexNode(this);
    }

    private string _pattern;

    private Regex _regex;
    private string _name;

    /// <summary>
    /// Set by RegexScanner.AddTokenRule; TokenInput leaves tokens of an ignored rule out of its
    /// list.
    /// </summary>
    internal bool Ignore;

    public string Name
    {
      get
      {
        return _name;
      }
    }
    public string Pattern
    {
      get
      {
        return _pattern;
      }
    }
    public Regex Regex
    {
      get
      {
        return _regex;
      }
    }

    public bool IsMatch(string text)
    {
      return _regex.IsMatch(text);
    }

    internal void AssertMatch(string text)
    {
      if (!(IsMatch(text)))
      {
        throw new Exception("bad match!");
      }
    }

    public override string ToString()
    {
      return base.ToString() + " : \"" + _pattern + "\"";
    }
	}
}
