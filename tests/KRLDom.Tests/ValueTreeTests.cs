/*
 * Builds value trees by hand and checks ADSVariable, StructValue and ArrayValue without the
 * parser: field order in ADS text, the Is flags, the Changed event, and ArrayValue's typed and
 * IList members along with the changes it refuses.
 */
using System;
using System.Collections;
using BelneVel.KRLDom;
using Xunit;

namespace BelneVel.KRLDom.Tests
{
  public class ValueTreeTests
  {
    [Fact]
    public void BuildsAndChangesATreeInCode()
    {
      // Each value takes its parent in the constructor, yet a field appears in the struct only
      // after Add.
      StructValue pos = new StructValue("POS", null);
      ADSVariable x = new ADSVariable("X", pos);
      x.Value = new RealValue(1.5, x);
      pos.Add(x);
      ADSVariable mode = new ADSVariable("M", pos);
      mode.Value = new EnumValue("#ON", mode);
      pos.Add(mode);
      Assert.Equal("{POS: X 1.5, M #ON}", pos.ToADSString());
      Assert.True(pos.IsStruct);
      Assert.True(pos["M"].IsEnum);
      Assert.False(pos["X"].IsArray);
      Assert.True(new ArrayValue(new ADSValue[0], null).IsArray);

      // A second field named X is refused and the count stays at two.
      Assert.Throws<ArgumentException>(() => pos.Add(new ADSVariable("X", pos)));
      Assert.Equal(2, pos.Fields.Length);
    }

    [Fact]
    public void ChangedIsRaisedOnlyForAnotherObject()
    {
      ADSVariable v = new ADSVariable("V", null);
      int changes = 0;
      v.Changed += delegate { changes++; };
      IntegerValue one = new IntegerValue(1, v);
      // Assigning the same instance again raises nothing, but a new IntegerValue with equal
      // content counts as a change.
      v.Value = one;
      v.Value = one;
      Assert.Equal(1, changes);
      v.Value = new IntegerValue(1, v);
      Assert.Equal(2, changes);
    }

    [Fact]
    public void ArrayValueWorksAsATypedCollection()
    {
      IntegerValue one = new IntegerValue(1, null);
      IntegerValue two = new IntegerValue(2, null);
      IntegerValue three = new IntegerValue(3, null);
      ArrayValue a = new ArrayValue(new ADSValue[] { one }, null);
      a.AddRange(new ADSValue[] { three });
      a.Insert(1, two);
      Assert.Equal("1 2 3 ", a.ToADSString());
      Assert.Equal("INT", a.KRLType);
      Assert.Equal(1, a.IndexOf(two));
      Assert.True(a.Contains(three));
      Assert.Same(three, a[2]);

      // The copy holds 1 2 3, AddRange(a) makes it 1 2 3 1 2 3, Remove(two) drops the first 2 and
      // RemoveAt(0) the leading 1, leaving 3 1 2 3.
      ArrayValue copy = new ArrayValue(a, null);
      copy.AddRange(a);
      Assert.Equal(6, copy.Count);
      copy.Remove(two);
      copy.RemoveAt(0);
      Assert.Equal("3 1 2 3 ", copy.ToADSString());
      copy.Clear();
      Assert.Empty(copy);

      ADSValue[] target = new ADSValue[3];
      a.CopyTo(target, 0);
      Assert.Same(two, target[1]);
      int sum = 0;
      foreach (ADSValue item in a)
      {
        sum += (int)item.Value;
      }
      Assert.Equal(6, sum);

      IList list = a;
      // Through IList, Add returns the new index, 3 for a fourth item.
      Assert.Equal(3, list.Add(new IntegerValue(4, null)));
      Assert.Equal(4, ((ICollection)a).Count);
      Assert.Same(one, list[0]);
      list.Remove(one);
      Assert.Equal(0, list.IndexOf(two));
      Assert.False(list.Contains(one));
      Assert.Throws<ArgumentNullException>(() => list.Add(null));
    }

    [Fact]
    public void ArrayValueRejectsBadChanges()
    {
      IntegerValue one = new IntegerValue(1, null);
      ArrayValue a = new ArrayValue(new ADSValue[] { one }, null);
      // An item the array does not hold, even one equal to its only element, makes Remove throw
      // rather than return false.
      Assert.Throws<ArgumentException>(() => a.Add(new RealValue(1.0, null)));
      Assert.Throws<ArgumentException>(() => a.Remove(new IntegerValue(1, null)));
      Assert.Throws<ArgumentOutOfRangeException>(() => a.RemoveAt(1));
      Assert.Single(a);
    }
  }
}
