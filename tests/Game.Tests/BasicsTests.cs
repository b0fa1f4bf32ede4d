/*
 * Unit tests of BigNumber (arithmetic with signs, parsing of a short form with a unit letter, and
 * the full and short prints), of Timer firing once as the host steps time, and of PriorityQueue
 * popping largest first.
 */
using System.Collections.Generic;
using Xunit;

public class BigNumberTests
{
    [Fact]
    public void ArithmeticAndShortPrint()
    {
        BigNumber n = BigNumber.New("1234");
        n.Add(BigNumber.New("5678"));
        // PrintString(2) gives every digit and PrintString(1) a short form with a unit letter:
        // 1234 + 5678 = 6912 prints 6.9K, and times 1000 it prints 6.9M.
        Assert.Equal("6912", n.PrintString(2));
        Assert.Equal("6.9K", n.PrintString(1));
        n.Mut(BigNumber.New("1000"));
        Assert.Equal("6.9M", n.PrintString(1));
        n.Sub(BigNumber.New("912000"));
        Assert.Equal("6000000", n.PrintString(2));
        // 6000000 prints as 6M, with no .0 left on the short form.
        Assert.Equal("6M", n.PrintString(1));
    }

    [Fact]
    public void ParsesShortStringWithUnit()
    {
        Assert.Equal("1200", BigNumber.New("1.2K").PrintString(2));
        Assert.Equal("35000000", new BigNumber("35", "M").PrintString(2));
        // 123456789012 prints 123.4B, not 123.5B, so the short form drops digits past the first
        // decimal rather than rounding.
        Assert.Equal("123.4B", BigNumber.New("123456789012").PrintString(1));
    }

    [Fact]
    public void SignsDecideAddSubAndCompare()
    {
        BigNumber n = BigNumber.New("5");
        n.Sub(BigNumber.New("8"));
        Assert.Equal("-3", n.PrintString(2));
        Assert.True(n.IsLessThanZero());
        n.Add(BigNumber.New("-4"));
        Assert.Equal("-7", n.PrintString(2));
        n.Add(BigNumber.New("10"));
        Assert.Equal("3", n.PrintString(2));
        Assert.Equal(-1, BigNumber.New("-9").Compare(BigNumber.New("2")));
        Assert.Equal(1, BigNumber.New("100").Compare(BigNumber.New("99")));
    }

    [Fact]
    public void DesKeepsTheDecimalOnlyWhenAsked()
    {
        BigNumber n = BigNumber.New("10");
        // Des with no second argument returns the quotient, 10 / 4 = 2.5, and leaves n at 10. With
        // true n keeps 2.5; with false it drops the fraction to 2.
        Assert.Equal(2.5f, n.Des(BigNumber.New("4")));
        Assert.Equal("10", n.PrintString(2));

        n.Des(BigNumber.New("4"), true);
        Assert.Equal("2.5", n.PrintString(2));

        BigNumber m = BigNumber.New("10");
        m.Des(BigNumber.New("4"), false);
        Assert.Equal("2", m.PrintString(2));
    }

    static BigNumber Op(string a, System.Action<BigNumber> op) { BigNumber n = BigNumber.New(a); op(n); return n; }

    [Fact]
    public void SignsZerosShortFormsAndKeptDecimalsGiveExactResults()
    {
        Assert.Equal(-1, BigNumber.New("-9").Compare(BigNumber.New("-2")));
        Assert.Equal(1, BigNumber.New("-2").Compare(BigNumber.New("-19")));

        BigNumber zero = Op("-5", n => n.Add(BigNumber.New("5")));
        Assert.Equal("0", zero.PrintString(2));
        Assert.Equal(0, zero.Compare(BigNumber.New("0")));
        // -3 / 8 without its decimal is 0, printed with no sign, while keeping the decimal gives
        // -0.375.
        Assert.Equal("0", Op("-3", n => n.Des(BigNumber.New("8"), false)).PrintString(2));
        Assert.Equal("-0.375", Op("-3", n => n.Des(BigNumber.New("8"), true)).PrintString(2));
        // Multiplying by zero through either Mut overload gives a zero that prints 0 and compares
        // below 5.
        foreach (BigNumber product in new[] { Op("-456", n => n.Mut(BigNumber.New("0"))), Op("-456", n => n.Mut("0")) })
        {
            Assert.Equal("0", product.PrintString(2));
            Assert.Equal(-1, product.Compare(BigNumber.New("5")));
        }

        Assert.Equal(-1f, BigNumber.New("-6").Des(BigNumber.New("6")));

        // Kept decimals carry through later steps: 10 / 4 / 2 = 1.25, and 7 / 2 * 2 is 7 again. A
        // Des with false then drops 3.5 to 3, and a Des by 1 with true leaves it at 3.
        Assert.Equal("1.25", Op("10", n => { n.Des(BigNumber.New("4"), true); n.Des(BigNumber.New("2"), true); }).PrintString(2));
        Assert.Equal("7", Op("7", n => { n.Des(BigNumber.New("2"), true); n.Mut(BigNumber.New("2")); }).PrintString(2));
        Assert.Equal("3", Op("7", n => { n.Des(BigNumber.New("2"), true); n.Des(BigNumber.New("1"), false); n.Des(BigNumber.New("1"), true); }).PrintString(2));

        // 0.5K parses to 500, so it compares below 600.
        Assert.Equal(-1, BigNumber.New("0.5K").Compare(BigNumber.New("600")));
        Assert.Equal("500", BigNumber.New("0.5K").PrintString(2));
        Assert.Equal("-1.5K", BigNumber.New("-1.5K").PrintString(1));
    }
}

public class TimerTests : EngineTest
{
    [Fact]
    public void FiresAfterItsDelayAndNotBefore()
    {
        int fired = 0;
        // The timer fires once, between 0.4 s and 0.6 s of steps, and not again in the next
        // second.
        new Timer(0.5f, () => fired++);
        UnityEngine.Host.Run(0.4f, 0.1f);
        Assert.Equal(0, fired);
        UnityEngine.Host.Run(0.2f, 0.1f);
        Assert.Equal(1, fired);
        UnityEngine.Host.Run(1f, 0.1f);
        Assert.Equal(1, fired);
    }

    [Fact]
    public void InactiveTimerDoesNotFire()
    {
        int fired = 0;
        Timer t = new Timer(0.1f, () => fired++);
        // With _active cleared the callback never runs, though 0.5 s is well past its 0.1 s delay.
        t._active = false;
        UnityEngine.Host.Run(0.5f, 0.1f);
        Assert.Equal(0, fired);
    }
}

public class PriorityQueueTests
{
    [Fact]
    public void PopsLargestFirst()
    {
        PriorityQueue<int> q = new PriorityQueue<int>(0);
        foreach (int v in new[] { 5, 1, 9, 3, 7, 2, 8, 6, 4, 0 }) q.Push(v);
        List<int> popped = new List<int>();
        while (q.Count > 0) popped.Add(q.Pop());
        Assert.Equal(new[] { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 }, popped);
        // Popping an empty queue throws InvalidOperationException.
        Assert.Throws<System.InvalidOperationException>(() => q.Pop());
    }
}
