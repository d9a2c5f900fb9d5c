using System;
using System.Collections;

namespace BelneVel.KRLDom.Parser
{
	/// <summary>
	/// Summary description for ADSParser.
	/// </summary>
	public class ADSParser 
	{
    static RegexScanner _scanner;

    /// <summary>
    /// The token rules are built once per process; the scanner compiles its combined pattern on
    /// first use.
    /// </summary>
    static ADSParser()
    {
      _scanner = new RegexScanner();
      BuildTokens();
    }
    
    internal static ADSValue Parse(TokenInput input)
    {
      return ADSValueFactory.Parse(input);
    }

		/// <summary>
		/// Returns null for empty or whitespace-only input, a single value for one item, and an
		/// ArrayValue for several.
		/// </summary>
		public static ADSValue Parse(string input)
    {
      TokenInput t = new TokenInput(_scanner, input);
      return Parse(t);
    }

    /// <summary>
    /// Order matters: the combined pattern tries rules in this order and the first match wins.
    /// RealNum must come before IntNum, or "1.5" would scan as "1" followed by ".5", which has no
    /// rule. BITSTRING must come before SQSTRING, and the keywords must come before ID, or TRUE
    /// would scan as an identifier.
    /// </summary>
    private static void BuildTokens()
    {
      // Whitespace is matched but not kept as a token.
      _scanner.AddTokenRule(new RegexRule("WS", @"\s+"), true);
      _scanner.AddTokenRule(new RegexRule("RealNum", @"[\+-]?[0-9]+\.[0-9]+([eE][\+-]?[0-9]+)?"));
      _scanner.AddTokenRule(new RegexRule("IntNum", @"[\+-]?[0-9]+"));
      // SQSTRING is scanned but ValueFactory has no case for it, so such a token is skipped.
      _scanner.AddTokenRule(new RegexRule("BITSTRING", @"'B[01]+'"));
      _scanner.AddTokenRule(new RegexRule("QSTRING", @"""[^""]*"""));
      _scanner.AddTokenRule(new RegexRule("SQSTRING", @"'[^']*'"));
      _scanner.AddTokenRule(new RegexRule("ENUMCONST", @"#[a-zA-Z][a-zA-Z_0-9]{0,23}"));
      _scanner.AddTokenRule(new RegexRule("SEP_Colon", @":"));
      _scanner.AddTokenRule(new RegexRule("SEP_Comma", @","));
      _scanner.AddTokenRule(new RegexRule("SEP_LCurly", @"\{"));
      _scanner.AddTokenRule(new RegexRule("SEP_RCurly", @"\}"));
      _scanner.AddTokenRule(new RegexRule("SEP_LBracket", @"\["));
      _scanner.AddTokenRule(new RegexRule("SEP_RBracket", @"\]"));
      _scanner.AddTokenRule(new RegexRule("KW_true", @"TRUE"));
      _scanner.AddTokenRule(new RegexRule("KW_false", @"FALSE"));
      _scanner.AddTokenRule(new RegexRule("KW_NaN", @"NaN"));
      // Limits identifiers to 24 characters; a longer name is split into several tokens.
      _scanner.AddTokenRule(new RegexRule("ID", @"[$a-zA-Z_][a-zA-Z_0-9]{0,23}"));
    }


    private class VariableFactory
    {
      /// <summary>
      /// Returns null, without consuming anything, if the next token is not an identifier.
      /// </summary>
      public static ADSVariable Parse(TokenInput input, StructValue parent)
      {
        // Liest eine Variable.

        // Wenn die Eingabe an dieser Stelle zu Ende ist, ist nichts mehr zu tun.
        ADSVariable result = null;
        if (!(input.CanGet(1)))
        {
          return null;
        }
        // Als Nächstes müssen wir einen Variablennamen haben.
        if (input.CurrentToken.Rule.Name != "ID")
        {
          return null;
        }
        // Variablennamen auslesen.
        string varName = input.CurrentToken.Text;
        input.Consume(1);
        // Array?
        if (input.CanGet(2) && (input.CurrentToken.Rule.Name == "SEP_LBracket"))
        {
          // Prüfen, ob wirklich ein Arraybezeichner folgt.
          if (input.GetToken(input.CurrentPosition + 1).Rule.Name == "SEP_RBracket")
          {
            varName += "[]";
            input.Consume(2);
          }else{
            // Returns after the name has been consumed, so the struct loop carries on from the
            // bracket.
            return null;            
          }
        }
        
        // Jetzt kommt der eigentliche Wert.
        result = new ADSVariable(varName, parent);
        // A missing or unknown value leaves the variable's Value null.
        result.Value = ValueFactory.Parse(input, result);
        return result;
      }
    }
    private class StructFactory
    {
      /// <summary>
      /// Expects the opening brace to have been consumed already; consumes the closing brace if it
      /// is present.
      /// </summary>
      public static StructValue Parse(TokenInput input, ADSVariable parent)
      {
        // Liest eine Struktur, die mit der öffnenden geschweiften Klammer anfängt.
        // Die öffnende geschweifte Klammer muss schon gelesen sein.
        // Also: Die aktuell anstehende Eingabe beginnt mit einer Variable in der Struktur.
    
        StructValue result = null;

        // Wenn die Eingabe an dieser Stelle mindestens zwei Tokens hat und die mit ID: anfängt, 
        // ist die Struktur typisiert. Den Typ animmt die Struktur dann aus der ID.
        if (input.CanGet(2))
        {
          // A struct whose first token is neither an identifier nor the closing brace yields null.
          if (input.CurrentToken.Rule.Name != "ID")
          {
            if (input.CurrentToken.Rule.Name != "SEP_RCurly")
            {
              return null;
            }
          }
          else
          {
            // An "ID:" prefix gives the struct its type name, for example {POS: X 1} has the type
            // POS.
            if (input.GetToken(input.CurrentPosition + 1).Rule.Name == "SEP_Colon")
            {
              result = new StructValue(input.CurrentToken.Text, parent);
              input.Consume(2);
            }
          }
        }
         if (result == null)
        {
          result = new StructValue(String.Empty, parent);
        }
        // Jetzt kommen die Variablen in der Struktur.
        int pos = input.CurrentPosition - 1;
        // Stops when the position no longer moves, so tokens the loop cannot parse end it instead
        // of looping forever.
        while (!input.IsAtEndOfInput && input.CurrentToken.Rule.Name != "SEP_RCurly" 
          && pos != input.CurrentPosition)
        {
          pos = input.CurrentPosition;
          ADSVariable field = VariableFactory.Parse(input, result);
          if (field != null) 
          {
            // A duplicate field name throws ArgumentException from the Hashtable.
            result.Add(field);
          }
          // Reads CurrentToken without a bounds check, so input that ends inside a struct throws
          // when the list runs out.
          if (input.CurrentToken.Rule.Name == "SEP_Comma")
          {
            input.Consume(1);
          }
        }
        if (input.CurrentToken.Rule.Name == "SEP_RCurly")
        {
          input.Consume(1);
        }
        return result;
      }
    }
    private class ValueFactory
    {
      /// <summary>
      /// Returns null and consumes nothing for tokens with no case here, such as IDs, commas and
      /// single-quoted strings.
      /// </summary>
      public static ADSValue Parse(TokenInput input, ADSVariable parent)
      {
        ADSValue result = null;
        if (input.CanGet(1))
        {
          RegexNode curToken = input.CurrentToken;
          switch(curToken.Rule.Name)
          {
            case "IntNum":
              result = new IntegerValue(curToken.Text, parent);
              input.Consume(1);
              break;              
            case "RealNum":
              result = new RealValue(curToken.Text, parent);
              input.Consume(1);
              break;
            case "QSTRING":
              // Trim removes every leading and trailing double quote, not just the enclosing pair.
              result = new StringValue(curToken.Text.Trim('"'), parent);
              input.Consume(1);
              break;  
            case "BITSTRING":
              result = new BitArrayValue(curToken.Text, parent);
              input.Consume(1);
              break;
            case "ENUMCONST":
              result = new EnumValue(curToken.Text, parent);
              input.Consume(1);
              break;
            case "KW_true":
              result = new BoolValue(true, parent);
              input.Consume(1);
              break;
            case "KW_false":
              result = new BoolValue(false, parent);
              input.Consume(1);
              break;
            case "KW_NaN":
              result = new RealValue(Double.NaN, parent);
              input.Consume(1);
              break;
            case "SEP_LCurly":
              input.Consume(1);
              result = StructFactory.Parse(input, parent);
              break;
          }
        }
        return result;
      }
    }
    private class ADSValueFactory
    {
      public static ADSValue Parse(TokenInput input)
      {
        ADSValue result = null;
        ArrayList values = new ArrayList();
        
        // Type, der alles speichern kann
        Type destType = null; 
        
        while (!input.IsAtEndOfInput)
        {
          // Top-level values get no parent variable.
          ADSValue value = ValueFactory.Parse(input, null);
          
          if (value == null)
          {
            // A token that does not start a value, such as a comma, is skipped.
            input.Consume(1);
          }else if (destType == null)
          {
            destType = value.GetType();            
          }else{
            if (destType != value.GetType())
              throw new ArrayTypeMismatchException(); 
          }
          
          if (value != null)
          {
            values.Add(value);
          }
        }
        
        if (values.Count > 1)
        { 
          // ToArray with the runtime type makes a typed array, for example IntegerValue[], which
          // still casts to ADSValue[].
          result = new ArrayValue((ADSValue[])values.ToArray(destType), null);
        } else if (values.Count == 1) {
          result = (ADSValue)values[0];}
        
        return result;
      }
    }
  }
}
