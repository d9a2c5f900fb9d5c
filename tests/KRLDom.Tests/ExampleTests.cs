/*
 * Runs the example program's Main in process, with console input, output and error swapped for
 * in-memory text, and checks its exit code and writes for a typed struct, an enum row, blank input
 * and a bad token.
 */
using System;
using System.IO;
using BelneVel.KRLDom.Example;
using Xunit;

namespace BelneVel.KRLDom.Tests
{
  public class ExampleTests
  {
    private static int Run(string stdin, string[] args, out string output, out string error)
    {
      TextReader oldIn = Console.In;
      TextWriter oldOut = Console.Out;
      TextWriter oldError = Console.Error;
      StringWriter outWriter = new StringWriter();
      StringWriter errorWriter = new StringWriter();
      try
      {
        Console.SetIn(new StringReader(stdin));
        Console.SetOut(outWriter);
        Console.SetError(errorWriter);
        return Program.Main(args);
      }
      finally
      {
        // Restoring the console in finally keeps a throwing Main from leaving later tests writing
        // into these buffers.
        Console.SetIn(oldIn);
        Console.SetOut(oldOut);
        Console.SetError(oldError);
        // CRLF is turned into LF so the expected output matches on any platform.
        output = outWriter.ToString().Replace("\r\n", "\n");
        error = errorWriter.ToString();
      }
    }

    [Fact]
    public void PrintsClassTypeAndAdsTextOrTheError()
    {
      string output, error;
      // With arguments present stdin is ignored, and the two arguments are joined with a space
      // into "{POS: X 1.5, Y -2}".
      Assert.Equal(0, Run("", new string[] { "{POS: X 1.5,", "Y -2}" }, out output, out error));
      Assert.Equal("StructValue POS\n{POS: X 1.5, Y -2}\n", output);

      Assert.Equal(0, Run("#A #B", new string[0], out output, out error));
      Assert.Equal("ArrayValue ENUM\n#A #B \n", output);

      Assert.Equal(0, Run(" \n", new string[0], out output, out error));
      Assert.Equal("No value.\n", output);

      Assert.Equal(1, Run("", new string[] { "X ?" }, out output, out error));
      Assert.Equal("", output);
      Assert.StartsWith("Bad Token:", error);
    }
  }
}
