/*
 * Checks ADSParser.Parse on each kind of ADS value: simple values, typed, untyped and nested
 * structs, rows that become typed arrays, rejected input, and round trips through ToADSString and
 * ToString. It also fixes the tree links: a field's Parent is its struct and a field value's
 * Parent is its field.
 */
using System;
using System.Collections;
using BelneVel.KRLDom;
using BelneVel.KRLDom.Parser;
using Xunit;

namespace BelneVel.KRLDom.Tests
{
  public class ParserTests
  {
    [Fact]
    public void ParsesEachSimpleKind()
    {
      ADSValue i = ADSParser.Parse("42");
      Assert.IsType<IntegerValue>(i);
      Assert.Equal("INT", i.KRLType);
      Assert.Equal(42, i.Value);

      ADSValue r = ADSParser.Parse("-1.5e3");
      Assert.IsType<RealValue>(r);
      Assert.Equal("REAL", r.KRLType);
      Assert.Equal(-1500.0, r.Value);
      Assert.True(Double.IsNaN((double)ADSParser.Parse("NaN").Value));

      ADSValue s = ADSParser.Parse("\"text\"");
      Assert.IsType<StringValue>(s);
      Assert.Equal("CHAR", s.KRLType);
      Assert.Equal("text", s.Value);

      // 'B110' reads as three bits with the first digit at index 0, so bit 0 is set and bit 2 is
      // clear.
      ADSValue bits = ADSParser.Parse("'B110'");
      Assert.IsType<BitArrayValue>(bits);
      Assert.Equal("BOOL", bits.KRLType);
      Assert.True(bits.IsArray);
      BitArray ba = (BitArray)bits.Value;
      Assert.Equal(3, ba.Count);
      Assert.True(ba[0]);
      Assert.False(ba[2]);

      ADSValue e = ADSParser.Parse("#ON");
      Assert.IsType<EnumValue>(e);
      Assert.Equal("ENUM", e.KRLType);
      Assert.Equal("#ON", e.Value);

      Assert.Equal(true, ADSParser.Parse("TRUE").Value);
      Assert.Equal(false, ADSParser.Parse("FALSE").Value);
      Assert.Equal("BOOL", ADSParser.Parse("FALSE").KRLType);

      // Empty or whitespace-only input gives null, not an exception.
      Assert.Null(ADSParser.Parse(""));
      Assert.Null(ADSParser.Parse("  \r\n "));
    }

    [Fact]
    public void ParsesTypedUntypedAndNestedStructs()
    {
      // Fields keep their written order, and a name such as N[] is kept whole, brackets included.
      StructValue pos = (StructValue)ADSParser.Parse("{POS: X 1.5, Y 2, INNER {A 1}, N[] \"x\"}");
      Assert.Equal("POS", pos.KRLType);
      Assert.True(pos.IsStruct);
      ADSVariable[] fields = pos.Fields;
      Assert.Equal(new string[] { "X", "Y", "INNER", "N[]" },
        Array.ConvertAll(fields, f => f.Name));
      Assert.Same(pos, fields[0].Parent);
      Assert.Same(fields[0], fields[0].Value.Parent);
      Assert.Equal(1.5, pos["X"].Value);
      Assert.Equal("x", pos["N[]"].Value);

      StructValue inner = (StructValue)pos["INNER"];
      Assert.Equal(String.Empty, inner.KRLType);
      Assert.Same(fields[2], inner.Parent);
      Assert.Equal(1, inner["A"].Value);

      // Empty braces still yield a struct with zero fields, and parsing goes on to the next field.
      StructValue withEmpty = (StructValue)ADSParser.Parse("{POS: E {}, X 1}");
      Assert.Empty(((StructValue)withEmpty["E"]).Fields);
      Assert.Equal(1, withEmpty["X"].Value);
    }

    [Fact]
    public void ParsesARowIntoATypedArray()
    {
      // Several values on one line form an ArrayValue whose KRLType is the element type.
      ArrayValue a = (ArrayValue)ADSParser.Parse("#A #B #C");
      Assert.Equal("ENUM", a.KRLType);
      Assert.Equal(3, a.Count);
      Assert.Equal("#C", a[2].Value);
      // Commas between row items are accepted on input but not written back; each item is followed
      // by a space.
      Assert.Equal("1 2 3 ", ADSParser.Parse("1, 2, 3").ToADSString());
    }

    [Fact]
    public void RejectsMixedRowsAndBadTokens()
    {
      // Mixing INT and REAL in a row throws ArrayTypeMismatchException, while an unknown token
      // throws a plain Exception starting "Bad Token:".
      Assert.Throws<ArrayTypeMismatchException>(() => ADSParser.Parse("1 2.5"));
      Exception e = Assert.Throws<Exception>(() => ADSParser.Parse("X ?"));
      Assert.StartsWith("Bad Token:", e.Message);
    }

    [Fact]
    public void WritesEveryKindBackSoThatItReadsIn()
    {
      string[] texts = {
        "42", "-1.5", "NaN", "\"ab\"", "'B101'", "#ON", "TRUE",
        "{POS: X 1.5, Y -2, S \"ab\", B TRUE}", "1 2 3 ",
        "{POS: X 1.5, INNER {A 1}}", "{X 1} {X 2} "
      };
      foreach (string text in texts)
      {
        Assert.Equal(text, ADSParser.Parse(text).ToADSString());
      }

      // ToString differs from ToADSString: each struct field goes on its own CRLF line and each
      // array item ends with CRLF.
      Assert.Equal("{POS: \r\nX 1,\r\nY 2\r\n}", ADSParser.Parse("{POS: X 1, Y 2}").ToString());
      Assert.Equal("1\r\n2\r\n", ADSParser.Parse("1 2").ToString());
    }

    [Fact]
    public void WritesAnUntypedStructWithBothBraces()
    {
      ADSValue untyped = ADSParser.Parse("{X 1, Y 2}");
      // Without a type name the ADS text opens with a bare brace, and reading it back gives an
      // untyped struct again.
      Assert.Equal("{\r\nX 1,\r\nY 2\r\n}", untyped.ToString());
      string written = untyped.ToADSString();
      Assert.Equal("{X 1, Y 2}", written);
      StructValue back = (StructValue)ADSParser.Parse(written);
      Assert.Equal(String.Empty, back.KRLType);
      Assert.Equal(1, back["X"].Value);
      Assert.Equal(2, back["Y"].Value);
    }
  }
}
