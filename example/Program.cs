using System;
using BelneVel.KRLDom;
using BelneVel.KRLDom.Parser;

namespace BelneVel.KRLDom.Example
{
  /// <summary>
  /// Parses the ADS text given as arguments, or on standard input when there are none, and writes
  /// the value's class, its KRL type and its ADS text.
  /// </summary>
  public static class Program
  {
    public static int Main(string[] args)
    {
      string input = args.Length > 0 ? String.Join(" ", args) : Console.In.ReadToEnd();
      try
      {
        ADSValue value = ADSParser.Parse(input);
        if (value == null)
        {
          Console.WriteLine("No value.");
          return 0;
        }
        Console.WriteLine(value.GetType().Name + " " + value.KRLType);
        Console.WriteLine(value.ToADSString());
        return 0;
      }
      catch (Exception e)
      {
        Console.Error.WriteLine(e.Message);
        return 1;
      }
    }
  }
}
