/*
 * Holds a signed decimal integer of any length as digit characters, most significant first. The
 * sign is kept in a separate flag, and some divisions also keep a few fractional digits. Values
 * come from plain strings, or from a short number plus a unit string that UtilTools.unit2Num
 * expands into trailing zeros. Add, Sub, Mut and the void Des change the instance in place, and
 * Add and Sub pass mixed-sign cases to each other. Each of them ends in UpdateShortUnit, which
 * strips leading zeros and refreshes the digit and unit fields that PrintString's short form
 * reads.
 */
using UnityEngine;
using SLua;
///大数器
[CustomLuaClass]
public class BigNumber
{
    //数字的最大位数
    public int MaxDigit;
    //存储数字，每个数组元素一位数
    public char[] bignum;

    /// <summary>
    /// Fractional digits, most significant first, or null for none; only Mut(BigNumber) and
    /// Des(BigNumber, true) write them. Mut(BigNumber) and the void Des fold them back into the
    /// digits before working. Add, Sub, Mut(char[]), CompareOther and the float Des leave them out
    /// of the arithmetic.
    /// </summary>
    public char[] decimalnum; 

    /// <summary>
    /// Sign flag, kept apart from the digits, which hold no '-'. It defaults to false, so an
    /// instance whose constructor returned early on empty input reads as negative.
    /// </summary>
    public bool bPositive;

    //计算缓存数组
    // The scratch buffers are static and shared by every instance. Each holds 128 chars, and the
    // arithmetic indexes them from 127 downward, so operands and results must fit in 128 digits.
    private static char[] calculate = new char[128];
    /// <summary>
    /// Quotient digits of the float Des, one per integer digit of the number divided, written from
    /// index 0.
    /// </summary>
    private static char[] integer = new char[128];
    /// <summary>
    /// Up to five fractional quotient digits of the float Des, written from index 0.
    /// </summary>
    private static char[] decimalnumber = new char[128];

    /// <summary>
    /// UpdateShortUnit fills these four fields from the leading group of one to three digits, plus
    /// the digit after that group, padding with '0'. PrintString type 1 reads them. For 1234567
    /// they are '0', '0', '1' and decimal '2'.
    /// </summary>
    public char hundreds_place;//百位
    public char tens_place;//十位
    public char ones_place;//个位
    public char decimal_place;//小数点

    /// <summary>
    /// Count of digits below the leading group, a multiple of 3, set by UpdateShortUnit;
    /// PrintString looks it up in UtilTools.num2Unit. For 1234567 it is 6, for 999 it is 0.
    /// </summary>
    public int unit;//单位值

    #region 构造函数
    /// <summary>
    /// Leaves every field at its default (no digit array, MaxDigit 0, bPositive false); Copy starts
    /// from such an instance and fills it.
    /// </summary>
    public BigNumber()
    {
    }
    /// <summary>
    /// Empty number or unit strings only log an error, and the fields keep their defaults.
    /// Otherwise SetValue expands the short number by the unit, then normalises it.
    /// </summary>
    public BigNumber(string shorts,string unit)
    {
        if (string.IsNullOrEmpty(shorts))
        {
            Debug.LogError("短数字符串为空");
            return;
        }
        if (string.IsNullOrEmpty(unit))
        {
            Debug.LogError("单位字符串为空");
            return;
        }
        bPositive = true;
        MaxDigit = 0;
        SetValue(shorts, unit);
    }
    /// <summary>
    /// Takes a plain integer such as "-123", or one whose last character is a unit;
    /// SetValue(string) tells them apart.
    /// </summary>
    public BigNumber(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            Debug.LogError("字符串为空");
            return;
        }

        bPositive = true;
        MaxDigit = 0;
        SetValue(value);
    }
    /// <summary>
    /// Goes through SetValue(BigNumber), so the source's decimalnum is not carried over; Copy is
    /// the way to take it too. A null source, or one with MaxDigit 0, is refused with a logged
    /// error.
    /// </summary>
    public BigNumber(BigNumber value)
    {
        if (value == null)
        {
            Debug.LogError("赋值的BigNumber为空");
            return;
        }
        if (value.MaxDigit == 0)
        {
            Debug.LogError("赋值的BigNumber未初始化");
            return;
        }
        bPositive = true;
        MaxDigit = 0;
        SetValue(value);
    }
    /// <summary>
    /// 简单创建一个大数实例
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static BigNumber New(string num)
    {
        // Same checks and parsing as the string constructor, offered as a static call.
        return new BigNumber(num);
    }
    /// <summary>
    /// 复制大数
    /// </summary>
    /// <param name="bignumber"></param>
    /// <returns></returns>
    public static BigNumber Copy(BigNumber bignumber)
    {
        // Builds a deep copy with fresh digit and decimal arrays, so later in-place arithmetic on
        // either number does not reach the other. The digit count comes from the source's Length,
        // so a source with MaxDigit 0 copies as a number with no digits.
        BigNumber bignum = new BigNumber();
        bignum.bignum = new char[bignumber.Length];
        for (int i = 0; i < bignumber.Length; ++i)
        {
            bignum.bignum[i] = bignumber.bignum[i];
        }
        bignum.MaxDigit = bignumber.Length;
        bignum.bPositive = bignumber.bPositive;

        if (bignumber.decimalnum != null)
        {
            bignum.decimalnum = new char[bignumber.decimalnum.Length];
            for (int i = 0; i < bignumber.decimalnum.Length; ++i)
            {
                bignum.decimalnum[i] = bignumber.decimalnum[i];
            }
        }

        bignum.hundreds_place = bignumber.hundreds_place;
        bignum.tens_place = bignumber.tens_place;
        bignum.ones_place = bignumber.ones_place;
        bignum.decimal_place = bignumber.decimal_place;
        bignum.unit = bignumber.unit;
        return bignum;
    }
    #endregion
    /// <summary>
    /// 赋值大数
    /// </summary>
    /// <param name="value"></param>
    public void SetValue(BigNumber value)
    {
        // When the length and every digit already match, only the sign is taken, and the display
        // fields are kept. That is enough because UpdateShortUnit derives them from the digits
        // alone. decimalnum is neither copied nor cleared in any case.
        bool isSame = false;
        if (MaxDigit == value.MaxDigit)
        {
            isSame = true;
            for (int i = 0; i < value.Length; ++i)
            {
                if(bignum[i] != value.bignum[i])
                {
                    isSame = false;
                    break;
                }
            }
        }
        bPositive = value.bPositive;
        if (!isSame)
        {
            // The existing array is reused when the length matches and overwritten digit by digit.
            // The display fields are copied from the source rather than recomputed.
            if (MaxDigit != value.MaxDigit)
            {
                MaxDigit = value.MaxDigit;
                bignum = new char[MaxDigit];
            }
            for (int i = 0; i < value.Length; ++i)
            {
                bignum[i] = value.bignum[i];
            }
            hundreds_place = value.hundreds_place;
            tens_place = value.tens_place;
            ones_place = value.ones_place;
            decimal_place = value.decimal_place;
            unit = value.unit;
        }
    }
    /// <summary>
    /// 赋值大数
    /// </summary>
    /// <param name="shorts"></param>
    /// <param name="unit"></param>
    public void SetValue(string shorts, string unit)
    {
        // ShortUnitInit sets the sign and digits, and UpdateShortUnit must follow to strip leading
        // zeros and refresh the display fields. On an unknown unit ShortUnitInit only logs, and
        // UpdateShortUnit then works on whatever digits were there before.
        ShortUnitInit(shorts,unit);
        UpdateShortUnit();
    }
    /// <summary>
    /// 赋值大数
    /// </summary>
    /// <param name="value"></param>
    public void SetValue(string value)
    {
        string unit = string.Empty;
        // Only the last character is tested. If it is not numeric, it is split off as a
        // one-character unit and the rest goes to SetValue(shorts, unit): for "-12" followed by a
        // unit character u, shorts is "-12" and unit is "u".
        if (!System.Char.IsNumber(value[value.Length - 1]))
        {
            unit = value[value.Length - 1].ToString();
            value = value.Substring(0, value.Length - 1);
        }
        if (!string.IsNullOrEmpty(unit))
        {
            SetValue(value, unit);
            return;
        }
        // Plain integer path. The sign comes from a leading '-', and MaxDigit counts the
        // characters without it. For "-123": MaxDigit 3, bPositive false, digits '1', '2', '3'.
        bPositive = true;
        MaxDigit = value.Length;
        if (value[0] == '-')
        {
            MaxDigit--;
            bPositive = false;
        }
        bignum = new char[MaxDigit];
        // A positive string becomes the digit array through ToCharArray, a fresh array; otherwise
        // every character except '-' is copied in order.
        if (bPositive)
            bignum = value.ToCharArray();
        else
        {
            int j = 0;
            for(int i =0;i< value.Length;++i)
            {
                if(value[i] != '-')
                {
                    bignum[j] = value[i];
                    j++;
                }
            }
        }
        // Strips leading zeros ("007" becomes "7") and recomputes the place fields and unit.
        UpdateShortUnit();
    }
    /// <summary>
    /// 带单位到这进行初始化
    /// </summary>
    /// <param name="shorts"></param>
    /// <param name="unit"></param>
    public void ShortUnitInit(string shorts, string unit)
    {
        // complement starts as the count that UtilTools.unit2Num gives for the unit, and that many
        // '0' digits are appended after the number's own digits.
        int complement = 0;//补齐位数
        if (UtilTools.unit2Num.ContainsKey(unit))
        {
            complement = (int)UtilTools.unit2Num[unit];
        }else
        {
            // On an unknown unit the method returns before the sign or digits are touched.
            Debug.LogError("单位错误，请核对后再运算");
            return;
        }
        // A leading '-' is the sign, not a digit.
        bPositive = shorts[0] != '-';
        shorts = shorts.TrimStart('-');
        // dot_before_num is set to the count of digits after the '.'. Those digits use up part of
        // the unit's zeros, and dif takes the '.' itself out of the length.
        int dotidx = shorts.IndexOf(".");
        int dot_before_num = 0;
        int dif = 0;
        if (dotidx > -1)
        {
            dot_before_num = shorts.Length - (dotidx + 1);
            dif = -1;
        }
        // Worked example: "1.5" with a unit that unit2Num maps to 3 gives dot_before_num 1, dif
        // -1, complement 2 and MaxDigit 3 + 2 - 1 = 4. The loop then writes '1', '5', '0', '0',
        // which is 1500.
        complement -= dot_before_num; 
        MaxDigit = shorts.Length + complement + dif;
        bignum = new char[MaxDigit];
        int j = 0;
        // The loop covers shorts.Length + complement positions: real characters first, skipping
        // the '.', then '0' padding. With more decimals than the unit has zeros, complement is
        // negative and the extra decimals are dropped: "1.2345" with 3 gives complement -1,
        // MaxDigit 4 and digits 1234.
        for (int i = 0; i < shorts.Length + complement; ++i)
        {
            if (shorts.Length > i)
            {
                if (shorts[i] != '.')
                {
                    bignum[j] = shorts[i];
                    j++;
                }
            }
            else
            {
                bignum[j] = '0';
                j++;
            }
        }
    }
    /// <summary>
    /// 更新百十个位及单位
    /// </summary>
    public void UpdateShortUnit()
    {
        // Leading zeros are dropped (one digit stays), and a zero with no decimals is positive.
        int lead = 0;
        while (lead < MaxDigit - 1 && bignum[lead] == '0')
            lead++;
        if (lead > 0)
        {
            // A fresh array of the remaining digits replaces bignum, and MaxDigit shrinks by the
            // zeros removed, so the two stay equal.
            bignum = new string(bignum, lead, MaxDigit - lead).ToCharArray();
            MaxDigit -= lead;
        }
        if (MaxDigit == 1 && bignum[0] == '0' && decimalnum == null)
            bPositive = true;
        int firstidx = 0;
        // unit_num is the count of digits after the leading group, rounded down to a multiple of
        // 3, and num is that group's size, 1 to 3. MaxDigit 7 gives 6 and 1; 5 gives 3 and 2; 3
        // gives 0 and 3. With MaxDigit 0, (-1)/3 truncates to 0, num is 0 and no place field is
        // touched.
        int unit_num = ((MaxDigit - 1) / 3) * 3;
        int num = MaxDigit - unit_num;
        // Each branch copies the group into the place fields, with '0' in the missing high places.
        // decimal_place is the next digit, or '0' when the number ends with the group. For 12345
        // (num 2): tens '1', ones '2', decimal '3'.
        if (num == 3)
        {
            hundreds_place = bignum[firstidx + 0];
            tens_place = bignum[firstidx + 1];
            ones_place = bignum[firstidx + 2];
            decimal_place = MaxDigit < 4+ firstidx ? '0' : bignum[firstidx + 3];
        }
        else if (num == 2)
        {
            hundreds_place = '0';
            tens_place = bignum[firstidx + 0];
            ones_place = bignum[firstidx + 1];
            decimal_place = MaxDigit < 3 + firstidx ? '0' : bignum[firstidx + 2];
        }
        else if (num == 1) 
        {
            hundreds_place = '0';
            tens_place = '0';
            ones_place = bignum[firstidx + 0];
            decimal_place = MaxDigit < 2 + firstidx ? '0' : bignum[firstidx + 1];
        }
        unit = unit_num;
    }
    /// <summary>
    /// Equals MaxDigit, the count of integer digits in bignum; the arithmetic uses the two
    /// interchangeably.
    /// </summary>
    public int Length
    {
        get
        {
            return MaxDigit;
        }
    }
    //add加法
    //param1 bignum第一个加数
    //param2 addend第二个加数
    public void Add(BigNumber addend)
    {
        // Mixed signs become a subtraction, since a + b equals a - (-b): for 5 + (-3), Sub sees 3
        // and gives 2. The addend's sign is flipped only for the call and restored afterwards.
        if(addend.bPositive != bPositive)
        {
            addend.bPositive = !addend.bPositive;
            Sub(addend);
            addend.bPositive = !addend.bPositive;
            return;
        }
        // From here both signs match, so the result keeps this number's sign and only magnitudes
        // are added.
        int maxlength = System.Math.Max(MaxDigit, addend.MaxDigit);
        char[] tempnum;
        // When this number is at least as long, its own array receives the sum. Each position is
        // read before the same index is written, since m equals i throughout the loop.
        if (maxlength > MaxDigit)
        {
            tempnum = new char[maxlength];
        }
        else
        {
            tempnum = bignum;
        }
        // difflen right-aligns the shorter operand: its digit at i - difflen lines up with
        // position i of the longer one, and positions where i - difflen is below 0 count as 0.
        int difflen = System.Math.Abs(MaxDigit - addend.Length);
        int carry = 0;
        int m = maxlength - 1;
        // Digits are added from the right with a carry of 0 or 1. For 95 + 7: 5 + 7 = 12 writes 2
        // and carries 1, then 9 + 0 + 1 = 10 writes 0 and carries 1.
        for (int i = maxlength - 1; i >= 0; --i)
        {
            int ivalue = 0;
            int iivalue = 0;
            if (MaxDigit < maxlength)
            {
                if (i - difflen >= 0)
                    ivalue = UtilTools.charNumber[bignum[i - difflen]];
            }
            else
            {
                ivalue = UtilTools.charNumber[bignum[i]];
            }
            if (addend.Length < maxlength)
            {
                if (i - difflen >= 0)
                    iivalue = UtilTools.charNumber[addend.bignum[i - difflen]];
            }
            else
            {
                iivalue = UtilTools.charNumber[addend.bignum[i]];
            }
            int result = ivalue + iivalue + carry;
            carry = 0;
            if (result >= 10)
            {
                carry = 1;
                result -= 10;
            }
            
            tempnum[m] = UtilTools.numberChar[result];
            m -= 1;
        }
        // A carry left after the top digit makes the result one digit longer. The digits shift
        // right into a new array with the carry in front, so 95 + 7 ends as "102".
        if (carry > 0)
        {
            char[] tempnum2 = new char[maxlength + 1];
            int mm = maxlength;
            for (int i = tempnum.Length - 1; i >= 0; --i)
            {
                tempnum2[mm] = tempnum[i];
                mm--;
            }
            tempnum2[0] =UtilTools.numberChar[carry];
            bignum = tempnum2;
        }
        else if (maxlength > MaxDigit)
        {
            bignum = tempnum;
        }
        // MaxDigit must follow bignum's new length before UpdateShortUnit runs, because
        // UpdateShortUnit reads it.
        MaxDigit = bignum.Length;
        UpdateShortUnit();
    }
    //add加法
    //param1 bignum第一个加数
    //param2 addend第二个加数
    public void Add(char[] addend)
    {
        //addend的符号
        bool bbPositive = true;
        // Only the first character decides the addend's sign. A '-' there is removed below before
        // any digit is read, except where one is added for Sub.
        if (addend[0] == '-')
        {
            bbPositive = false;
        }
        //符号不同就转到减法
        if (bbPositive != bPositive)
        {
            //被加数为负,无论加数是否有负号 都统一减绝对值
            if (bbPositive)
            {
                // This number is negative and the addend positive. A '-' is put in front so that
                // Sub(char[]) sees two negatives and subtracts magnitudes: -5 + 3 becomes
                // Sub("-3"), which gives -(5 - 3) = -2.
                char[] saddend = addend;
                addend = new char[saddend.Length + 1];
                addend[0] = '-';
                int len = 1;
                for (int i = 0; i <= saddend.Length - 1; ++i)
                {
                    addend[len] = saddend[i];
                    len++;
                }
            }
            //被加数为正,加数为负,统一转到被加数-加数绝对值的情况
            else if (!bbPositive)
            {
                // This number is positive and the addend negative. The '-' is dropped, and
                // Sub(char[]) subtracts the magnitude: 5 + (-3) becomes 5 - 3 = 2.
                char[] saddend = addend;
                addend = new char[saddend.Length - 1];
                int len = addend.Length - 1;
                for (int i = saddend.Length - 1; i >= 1; --i)
                {
                    addend[len] = saddend[i];
                    len--;
                }
            }
            Sub(addend);
            return;
        }
        else
        {
            //同正或者两个都带负号 统一绝对值
            if (!bbPositive)
            {
                // Both negative: the '-' is dropped into a new array, magnitudes are added, and
                // the result keeps this number's negative sign.
                char[] saddend = addend;
                addend = new char[saddend.Length - 1];
                int len = addend.Length - 1;
                for (int i = saddend.Length - 1; i >= 1; --i)
                {
                    addend[len] = saddend[i];
                    len--;
                }
            }
        }

        int maxlength = System.Math.Max(MaxDigit, addend.Length);
        char[] tempnum;
        // When the addend is longer, an error is logged, but the sum is still built in a new array
        // as long as the addend. The same holds for the carry log further down.
        if (maxlength > MaxDigit)
        {
            tempnum = new char[maxlength];
            Debug.LogError("大数加法：被加数大于加数");
        }
        else
        {
            tempnum = bignum;
        }
        // Same right-aligned digit loop as Add(BigNumber), reading the addend straight from the
        // array.
        int difflen = System.Math.Abs(MaxDigit - addend.Length);
        int carry = 0;
        int m = maxlength - 1;
        for (int i = maxlength - 1; i >= 0; --i)
        {
            int ivalue = 0;
            int iivalue = 0;
            if (MaxDigit < maxlength)
            {
                if (i - difflen >= 0)
                    ivalue = UtilTools.charNumber[bignum[i - difflen]];
            }
            else
            {
                ivalue = UtilTools.charNumber[bignum[i]];
            }
            if (addend.Length < maxlength)
            {
                if (i - difflen >= 0)
                    iivalue = UtilTools.charNumber[addend[i - difflen]];
            }
            else
            {
                iivalue = UtilTools.charNumber[addend[i]];
            }
            int result = ivalue + iivalue + carry;
            carry = 0;
            if (result >= 10)
            {
                carry = 1;
                result -= 10;
            }
            tempnum[m] = UtilTools.numberChar[result];
            m -= 1;
        }
        // As in Add(BigNumber), a final carry prepends one digit, so 999 + 1 becomes "1000".
        if (carry > 0)
        {
            Debug.LogError("大数加法：进位了");
            char[] tempnum2 = new char[maxlength + 1];
            int mm = maxlength;
            for (int i = tempnum.Length - 1; i >= 0; --i)
            {
                tempnum2[mm] = tempnum[i];
                mm--;
            }
            tempnum2[0] = UtilTools.numberChar[carry];
            bignum = tempnum2;
        }
        else if (maxlength > MaxDigit)
        {
            bignum = tempnum;
        }
        MaxDigit = bignum.Length;
        UpdateShortUnit();
    }
    //add加法
    //param1 bignum第一个加数
    //param2 addend第二个加数
    public void Add(string num)
    {
        Add(num.ToCharArray());
    }
    //sub减法
    //param1 bignum第一个减数
    //param2 minuend第二个减数
    public void Sub(BigNumber minuend)
    {
        // Mixed signs become an addition, since a - b equals a + (-b): 5 - (-3) runs as Add(3) and
        // gives 8. The minuend's sign is flipped only for the call and restored afterwards.
        if (minuend.bPositive != bPositive)
        {
            minuend.bPositive = !minuend.bPositive;
            Add(minuend);
            minuend.bPositive = !minuend.bPositive;
            return;
        }

        // From here the signs match. calculate receives the minuend's digits right-aligned, ending
        // at index 127, where the digit loop reads them as calculate[127 - l].
        bool isPositive = true;
        int mlength = minuend.Length;
        int calvar = calculate.Length - 1;
        for (int i = minuend.Length - 1; i >= 0; --i)
        {
            calculate[calvar] = minuend.bignum[i];
            calvar -= 1;
        }
        // Magnitudes only: 1 means |this| > |minuend|, and -1 the reverse. In the end the larger
        // magnitude sits in bignum and the smaller in calculate, so the subtraction finishes with
        // no borrow left.
        int compareresult = CompareOther(minuend.bignum);
        if (compareresult == 0)
        {
            // Equal magnitudes give a single "0", which UpdateShortUnit makes positive.
            bignum = new char[1];
            bignum[0] = '0';
            isPositive = bPositive;
            MaxDigit = 1;
            UpdateShortUnit();
            return;
        }
        else if (compareresult == 1)
        {
            isPositive = bPositive;
        }
        else if (compareresult == -1)
        {
            // |this| is smaller. Its digits replace the minuend's in calculate, the minuend's
            // digits go into bignum, and the sign flips, since b - a has the opposite sign of a -
            // b. For 3 - 8 with both positive: 8 - 3 = 5, stored as -5.
            mlength = bignum.Length;
            calvar = calculate.Length - 1;
            for (int i = bignum.Length - 1; i >= 0; --i)
            {
                calculate[calvar] = bignum[i];
                calvar -= 1;
            }
            // The minuend's digits are copied, not its array, so the minuend itself is left
            // unchanged.
            if (MaxDigit != minuend.Length)
            {
                bignum = new char[minuend.Length];
                MaxDigit = minuend.Length;
            }
            for (int i = 0; i <= MaxDigit - 1; ++i)
            {
                bignum[i] = minuend.bignum[i];
            }
            isPositive = !minuend.bPositive;
        }

        // bignum now holds the operand with at least as many digits, so maxlength equals MaxDigit,
        // tempnum is bignum, and the result is written in place.
        int maxlength = System.Math.Max(MaxDigit, mlength);

        char[] tempnum;
        if (maxlength > MaxDigit)
        {
            tempnum = new char[maxlength];
        }
        else
        {
            tempnum = bignum;
        }
        int difflen = System.Math.Abs(MaxDigit - mlength);
        int borrow = 0;
        int m = maxlength - 1;
        // l counts the subtrahend digits used from calculate. Once all mlength are used, iivalue
        // stays 0 and only borrows move on.
        int l = 0;
        for (int i = maxlength - 1; i >= 0; --i)
        {
            int ivalue = 0;
            int iivalue = 0;
            if (MaxDigit < maxlength)
            {
                if (i - difflen >= 0)
                    ivalue = UtilTools.charNumber[bignum[i - difflen]];
            }
            else
            {
                ivalue = UtilTools.charNumber[bignum[i]];
            }
            if (mlength > l)
            {
                iivalue = UtilTools.charNumber[calculate[127 - l]];
                l += 1;
            }
            // Borrow subtraction from the right. For 100 - 99: 0 - 9 gives 1 with borrow 1, 0 - 9
            // - 1 gives 0 with borrow 1, and 1 - 0 - 1 gives 0, leaving "001".
            int result = ivalue - iivalue - borrow;
            borrow = 0;
            if (result < 0)
            {
                result += 10;
                borrow = 1;
            }
            tempnum[m] = UtilTools.numberChar[result];
            m -= 1;
        }

        // Leading '0' digits are removed, but at least one digit is kept: "001" becomes "1".
        int leadingzeros = 0;
        for (int i = 0; i < tempnum.Length; ++i)
        {
            if (tempnum[i] == '0')
            {
                leadingzeros++;
            }
            else
            {
                break;
            }
        }
        if (leadingzeros > 0)
        {
            if (tempnum.Length - leadingzeros == 0)
            {
                leadingzeros -= 1;
                if (leadingzeros < 0)
                    leadingzeros = 0;
            }
            char[] tempnum2 = new char[tempnum.Length - leadingzeros];
            for (int i = tempnum.Length - 1; i >= leadingzeros; --i)
            {
                tempnum2[i - leadingzeros] = tempnum[i];
            }
            tempnum = tempnum2;
        }

        bignum = tempnum;
        bPositive = isPositive;
        MaxDigit = bignum.Length;
        UpdateShortUnit();
    }
    //sub减法
    //param1 bignum第一个减数
    //param2 minuend第二个减数
    public void Sub(char[] minuend)
    {
        bool isPositive = true;
        bool bminuendPositive = true;
        // Only the first character decides the minuend's sign; a '-' there is removed below or
        // passed on to Add(char[]).
        if (minuend[0] == '-')
        {
            bminuendPositive = false;
        }
        //符号不同就转到加法
        if (bminuendPositive != bPositive)
        {
            //被加减数均为正,统一减绝对值
            if (bminuendPositive)
            {
                // This number is negative and the minuend positive. A '-' is put in front so that
                // Add(char[]) sees two negatives and adds magnitudes: -5 - 3 becomes -(5 + 3) =
                // -8.
                char[] saddend = minuend;
                minuend = new char[saddend.Length + 1];
                minuend[0] = '-';
                int len = 1;
                for (int i = 0; i <= saddend.Length - 1; ++i)
                {
                    minuend[len] = saddend[i];
                    len++;
                }
            }
            //被加减数符号不同,统一转到被加减数-加减数绝对值的情况
            else if (!bminuendPositive)
            {
                // This number is positive and the minuend negative. The '-' is dropped and the
                // magnitude added: 5 - (-3) becomes 5 + 3 = 8.
                char[] saddend = minuend;
                minuend = new char[saddend.Length - 1];
                int len = minuend.Length - 1;
                for (int i = saddend.Length - 1; i >= 1; --i)
                {
                    minuend[len] = saddend[i];
                    len--;
                }
            }
            Add(minuend);
            return;
        }
        else
        {
            //两个都带负号 统一加绝对值
            if (!bminuendPositive)
            {
                char[] saddend = minuend;
                minuend = new char[saddend.Length - 1];
                int len = minuend.Length - 1;
                for (int i = saddend.Length - 1; i >= 1; --i)
                {
                    minuend[len] = saddend[i];
                    len--;
                }
            }
        }
        // Same magnitude comparison as in Sub(BigNumber). Equal magnitudes give "0", which
        // UpdateShortUnit makes positive when no decimals are held.
        int compareresult = CompareOther(minuend);
        if (compareresult == 0)
        {
            bignum = new char[1];
            bignum[0] = '0';
            isPositive = bPositive;
            MaxDigit = 1;
            UpdateShortUnit();
            return;
        }
        else if (compareresult == 1)
        {
            isPositive = bPositive;
        }
        else if (compareresult == -1)
        {
            // |this| is smaller. The arrays are swapped rather than copied, so bignum takes the
            // minuend array itself and the result is written into it. The sign becomes the
            // opposite of the shared sign: 3 - 8 gives 8 - 3 = 5, stored as -5.
            char[] temp;
            temp = bignum;
            bignum = minuend;
            minuend = temp;
            MaxDigit = bignum.Length;
            isPositive = !bminuendPositive;
        }

        int maxlength = System.Math.Max(MaxDigit, minuend.Length);

        char[] tempnum;
        if (maxlength > MaxDigit)
        {
            tempnum = new char[maxlength];
        }
        else
        {
            tempnum = bignum;
        }
        // Unlike Sub(BigNumber), the subtrahend is read straight from the array, right-aligned
        // through difflen, and no scratch buffer is used.
        int difflen = System.Math.Abs(MaxDigit - minuend.Length);
        int borrow = 0;
        int m = maxlength - 1;
        for (int i = maxlength - 1; i >= 0; --i)
        {
            int ivalue = 0;
            int iivalue = 0;
            if (MaxDigit < maxlength)
            {
                if (i - difflen >= 0)
                    ivalue = UtilTools.charNumber[bignum[i - difflen]];
            }
            else
            {
                ivalue = UtilTools.charNumber[bignum[i]];
            }
            if (minuend.Length < maxlength)
            {
                if (i - difflen >= 0)
                    iivalue = UtilTools.charNumber[minuend[i - difflen]];
            }
            else
            {
                iivalue = UtilTools.charNumber[minuend[i]];
            }
            int result = ivalue - iivalue - borrow;
            borrow = 0;
            if (result < 0)
            {
                result += 10;
                borrow = 1;
            }
            tempnum[m] = UtilTools.numberChar[result];
            m -= 1;
        }

        // Same leading-zero trim as Sub(BigNumber); the trimmed array replaces bignum.
        int leadingzeros = 0;
        for (int i = 0; i < tempnum.Length; ++i)
        {
            if (tempnum[i] == '0')
            {
                leadingzeros++;
            }
            else
            {
                break;
            }
        }
        if (leadingzeros > 0)
        {
            if (tempnum.Length - leadingzeros == 0)
            {
                leadingzeros -= 1;
                if (leadingzeros < 0)
                    leadingzeros = 0;
            }
            char[] tempnum2 = new char[tempnum.Length - leadingzeros];
            for (int i = tempnum.Length - 1; i >= leadingzeros; --i)
            {
                tempnum2[i - leadingzeros] = tempnum[i];
            }
            tempnum = tempnum2;
        }
        bignum = tempnum;
        bPositive = isPositive;
        MaxDigit = bignum.Length;
        UpdateShortUnit();
    }
    //sub减法
    //param1 bignum第一个减数
    //param2 minuend第二个减数

    public void Sub(string num)
    {
        Sub(num.ToCharArray());
    }
    //mut乘法
    //param1 bignum第一个乘数
    //param2 multiplicand第二个乘数
    public void Mut(BigNumber multiplicand)
    {
        // Decimals kept by a division are part of the value: the digits with the decimals
        // appended are multiplied, and the last d digits of the product are its decimals.
        int d = FoldDecimals();
        // The product is positive when both signs match, and the digits multiply as magnitudes. A
        // zero product with mixed signs still ends positive when no decimals remain, because
        // UpdateShortUnit forces that.
        bool isPositive = bPositive == multiplicand.bPositive;
        // maxlength, the sum of both lengths, is the most digits a product can have. tempnum
        // starts as '\0' cells, and only cells that the rows reach are written.
        int maxlength = MaxDigit + multiplicand.Length;
        char[] tempnum = new char[maxlength];
        int m = maxlength - 1;
        int outcount = 0;
        // Schoolbook multiplication. Row i multiplies this number by the multiplicand's i-th digit
        // from the right and is built in calculate, ending at index 127 - i. The i cells after it
        // are then set to '0', shifting the row by i places. count is the row's length including
        // those zeros.
        for (int i = 0; i <= multiplicand.Length - 1; ++i)
        {
            int l = calculate.Length - i - 1;
            int carry = 0;
            int count = 0;
            for (int j = bignum.Length - 1; j >= 0; --j)
            {
                int result = UtilTools.charNumber[bignum[j]] * UtilTools.charNumber[multiplicand.bignum[multiplicand.Length - i - 1]] + carry;
                carry = 0;
                if (result >= 10)
                {
                    int temp = result;
                    result = result % 10;
                    carry = temp / 10;
                }
                calculate[l] = UtilTools.numberChar[result];
                l -= 1;
                count += 1;
            }
            if (carry > 0)
            {
                calculate[l] = UtilTools.numberChar[carry];
                count += 1;
            }
            for (int j = calculate.Length - 1; j > calculate.Length - i - 1; --j)
            {
                calculate[j] = '0';
                count += 1;
            }

            // The first row is copied right-aligned into tempnum, and outcount keeps its length.
            if (outcount == 0)
            {
                int mm = maxlength - 1;
                for (int j = calculate.Length - 1; j >= 128 - count; --j)
                {
                    tempnum[mm] = calculate[j];
                    mm -= 1;
                }
                outcount = count;
            }
            else
            {
                // Later rows are added into tempnum over the last max(outcount, count) positions,
                // with a carry of 0 or 1. Cells still holding '\0' are read as 0 through the != 0
                // tests.
                int l1 = System.Math.Max(outcount, count);
                int carry1 = 0;
                int mm1 = maxlength - 1;
                for (int j = 0; j <= l1 - 1; ++j)
                {
                    int ii = 0;
                    int ii2 = 0; 
                    if (tempnum[tempnum.Length - 1 - j] != 0)
                    {
                        ii = UtilTools.charNumber[tempnum[tempnum.Length - 1 - j]] ;
                    }
                    if (calculate[127 - j] != 0)
                    {
                        ii2 = UtilTools.charNumber[calculate[127 - j]];
                    }
                    int result = ii + ii2 + carry1;

                    carry1 = 0;
                    if (result >= 10)
                    {
                        carry1 = 1;
                        result -= 10;
                    }
                    tempnum[mm1] = UtilTools.numberChar[result];
                    mm1 -= 1;
                }
                // A carry left after the row goes into the next cell to the left.
                if (carry1 > 0)
                {
                    tempnum[mm1] = UtilTools.numberChar[carry1];
                }
            }

        }
        
        // A tempnum[0] still at '\0' means the product needed one digit fewer than maxlength, so
        // that cell is dropped. For 12 × 34: row 48, then row 360, sum 408 in cells 1 to 3, giving
        // "408".
        if (tempnum[0] == 0)
        {
            ///丢掉最大位
            bignum = new char[tempnum.Length - 1];
            int len = bignum.Length - 1;
            for (int i = tempnum.Length - 1; i > 0; --i)
            {
                bignum[len] = tempnum[i];
                len--;
            }
        }
        else
        {
            bignum = tempnum;
        }
        // Splits the folded decimals off again. The last d digits become decimalnum with trailing
        // zeros trimmed, and PadLeft keeps at least one integer digit. For 1.5 × 3: folding gives
        // 15, 15 × 3 = 45, and d = 1 gives 4.5.
        if (d > 0)
        {
            string digits = new string(bignum).PadLeft(d + 1, '0');
            string decimals = digits.Substring(digits.Length - d).TrimEnd('0');
            bignum = digits.Substring(0, digits.Length - d).ToCharArray();
            decimalnum = decimals.Length > 0 ? decimals.ToCharArray() : null;
        }
        bPositive = isPositive;
        MaxDigit = bignum.Length;
        UpdateShortUnit();
    }

    /// <summary>
    /// Appends the decimals kept by a division to the digits (the value times 10^d) and drops
    /// them; returns d.
    /// </summary>
    private int FoldDecimals()
    {
        // For 1.25 (digits "1", decimals "25"), bignum becomes "125" and 2 is returned. decimalnum
        // is cleared whether or not any were held, so the caller must split decimals off again
        // itself.
        int d = decimalnum == null ? 0 : decimalnum.Length;
        if (d > 0)
        {
            bignum = (new string(bignum, 0, MaxDigit) + new string(decimalnum)).ToCharArray();
            MaxDigit = bignum.Length;
        }
        decimalnum = null;
        return d;
    }
    //mut乘法
    //param1 bignum第一个乘数
    //param2 multiplicand第二个乘数
    public void Mut(char[] multiplicand)
    {
        bool isPositive = true;
        bool bm2Positive = true;
        // A leading '-' sets the multiplicand's sign and is removed into a new array, so the
        // caller's array is not modified.
        if (multiplicand[0] == '-')
        {
            bm2Positive = false;
            char[] sm2 = multiplicand;
            multiplicand = new char[multiplicand.Length - 1];
            int len = multiplicand.Length - 1;
            for (int i = sm2.Length - 1; i >= 1; --i)
            {
                multiplicand[len] = sm2[i];
                len--;
            }
        }
        // This overload does not fold decimalnum: any decimals held stay as they were, and only
        // the integer digits are multiplied.
        if (bm2Positive != bPositive)
        {
            isPositive = false;
        }
        // Same row-by-row method and '\0' handling as Mut(BigNumber), building each row in the
        // static calculate buffer.
        int maxlength = MaxDigit + multiplicand.Length;
        char[] tempnum = new char[maxlength];
        int m = maxlength - 1;
        int outcount = 0;
        for (int i = 0; i <= multiplicand.Length - 1; ++i)
        {
            int l = calculate.Length - i - 1;
            int carry = 0;
            int count = 0;
            for (int j = bignum.Length - 1; j >= 0; --j)
            {
                int result = UtilTools.charNumber[bignum[j]] * UtilTools.charNumber[multiplicand[multiplicand.Length - i - 1]] + carry;
                carry = 0;
                if (result >= 10)
                {
                    int temp = result;
                    result = result % 10;
                    carry = temp / 10;
                }
                calculate[l] = UtilTools.numberChar[result];
                l -= 1;
                count += 1;
            }
            if (carry > 0)
            {
                calculate[l] = UtilTools.numberChar[carry];
                count += 1;
            }
            for (int j = calculate.Length - 1; j > calculate.Length - i - 1; --j)
            {
                calculate[j] = '0';
                count += 1;
            }

            if (outcount == 0)
            {
                int mm = maxlength - 1;
                for (int j = calculate.Length - 1; j >= 128 - count; --j)
                {
                    tempnum[mm] = calculate[j];
                    mm -= 1;
                }
                outcount = count;
            }
            else
            {

                int l1 = System.Math.Max(outcount, count);
                int carry1 = 0;
                int mm1 = maxlength - 1;
                for (int j = 0; j <= l1 - 1; ++j)
                {
                    int ii = 0;
                    int ii2 = 0;
                    if (tempnum[tempnum.Length - 1 - j] != 0)
                    {
                        ii = UtilTools.charNumber[tempnum[tempnum.Length - 1 - j]];
                    }
                    if (calculate[127 - j] != 0)
                    {
                        ii2 = UtilTools.charNumber[calculate[127 - j]];
                    }
                    int result = ii + ii2 + carry1;

                    carry1 = 0;
                    if (result >= 10)
                    {
                        carry1 = 1;
                        result -= 10;
                    }
                    tempnum[mm1] = UtilTools.numberChar[result];
                    mm1 -= 1;
                }
                if (carry1 > 0)
                {
                    tempnum[mm1] = UtilTools.numberChar[carry1];
                }
            }
        }
        
        // As in Mut(BigNumber), an unused top cell means one digit fewer: 5 × 5 fills only the low
        // two cells of the two, so nothing is dropped, while 2 × 3 leaves cell 0 empty and becomes
        // "6".
        if (tempnum[0] == 0)
        {
            ///丢掉最大位
            bignum = new char[tempnum.Length - 1];
            int len = bignum.Length - 1;
            for (int i = tempnum.Length - 1; i > 0; --i)
            {
                bignum[len] = tempnum[i];
                len--;
            }
        }
        else
        {
            bignum = tempnum;
        }
        bPositive = isPositive;
        MaxDigit = bignum.Length;
        UpdateShortUnit();
    }
    //mut乘法
    //param1 bignum第一个乘数
    //param2 multiplicand第二个乘数
    public void Mut(string multiplicand)
    {
        Mut(multiplicand.ToCharArray());
    } 
    //des除法
    //param1 bignum被除数
    //param2 dividend除数
    public void Des(BigNumber dividend, bool saveDecimalnum = false)
    {
        // Decimals kept by an earlier division are part of the value: with d of them, the digits
        // with the decimals appended are divided by the dividend times 10^d.
        int d = FoldDecimals();
        // The dividend is copied before zeros are appended, so the caller's instance is left
        // unchanged. For 4.5 / 3: the digits "45" are divided by "30", giving 1 with remainder 15,
        // and saveDecimalnum adds the 5 for 1.5.
        if (d > 0)
        {
            dividend = Copy(dividend);
            dividend.bignum = (new string(dividend.bignum) + new string('0', d)).ToCharArray();
            dividend.MaxDigit = dividend.bignum.Length;
        }
        bool isPositive = bPositive == dividend.bPositive;
        int maxlength = MaxDigit;
        char[] tempnum = new char[maxlength];

        // Equal magnitudes short-cut to a quotient of 1. A smaller magnitude is not special-cased:
        // the long division yields 0 digits and keeps the whole value as remainder.
        int compareresult = CompareOther(dividend.bignum);
        // Equal magnitudes give a quotient of exactly 1. The sign comes from comparing the two
        // signs.
        if (compareresult == 0)
        {
            bignum = new char[1];
            bignum[0] = '1';
            bPositive = isPositive;
            MaxDigit = bignum.Length;
            UpdateShortUnit();
            return;
        }

        #region 除法计算
        // Long division, one quotient digit per digit of this number. lm is the remainder's digit
        // count, and the remainder sits right-aligned in calculate. Cells left of it may hold
        // digits from earlier calls, but only the lm cells ending at 127 are read.
        int lm = 0;
        for (int i = 0; i < MaxDigit; ++i)
        {
            lm += 1;
            // calculate[127] is free here because the shift step at the end of the previous step
            // moved the remainder one cell left.
            calculate[127] = bignum[i];
            // A remainder with fewer digits than the dividend is smaller than it, so the quotient
            // digit is 0 without comparing.
            if (lm < dividend.Length)
            {
                tempnum[i] = '0';
            }
            else
            {
                bool isbigger = false;
                bool isequa = false;
                // With equal lengths the digits compare as characters, which orders '0' to '9'
                // correctly; a longer remainder is bigger without comparing.
                if (lm == dividend.Length)
                {
                    bool isless = false;
                    for (int j = 0; j < lm; ++j)
                    {
                        if (calculate[128 - lm + j] > dividend.bignum[j])
                        {
                            isbigger = true;
                            break;
                        }
                        else if(calculate[128 - lm + j] < dividend.bignum[j])
                        {
                            isless = true;
                            break;
                        }
                    }
                    if (!isbigger && !isless)
                    {
                        isequa = true;
                    }
                }
                else
                {
                    isbigger = true;
                }
                if (isbigger)
                {
                    // The quotient digit is found by trial. j runs down from 9, mult holds
                    // dividend × j right-aligned, and mult_length drops by one when there is no
                    // final carry. The first product not above the remainder gives the digit, and
                    // j = 1 always qualifies here because the remainder is not below the dividend.
                    char[] mult = new char[dividend.Length + 1];
                    int mult_length = dividend.Length + 1;
                    for (int j = 9; j >= 0; --j)
                    {
                        int carry = 0;
                         mult_length = dividend.Length + 1;
                        for (int k = 0; k <= dividend.Length - 1; ++k)
                        {
                            int ivalue = UtilTools.charNumber[dividend.bignum[dividend.Length - 1 - k]];
                            int ilresult = ivalue * j + carry;
                            carry = 0;
                            if (ilresult >= 10)
                            {
                                int temp = ilresult;
                                ilresult = ilresult % 10;
                                carry = temp / 10;
                            }
                            mult[mult_length - 1 - k] = UtilTools.numberChar[ilresult];
                        }
                        if (carry > 0)
                        {
                            mult[0] = UtilTools.numberChar[carry];
                        }
                        else
                        {
                            mult_length--;
                        }

                        bool isequal = false;
                        bool greatequal = false;
                        if (lm > mult_length)
                        {
                            greatequal = true;
                        }
                        else if (lm == mult_length)
                        {
                            bool isless = false;
                            for (int k = 0; k < lm; ++k)
                            {
                                if (calculate[128 - lm + k] > mult[mult.Length - mult_length + k])
                                {
                                    greatequal = true;
                                    break;
                                }
                                else if(calculate[128 - lm + k] < mult[mult.Length - mult_length + k])
                                {
                                    isless = true;
                                    break;
                                }
                            }
                            if (!isless && !greatequal)
                            {
                                isequal = true;
                            }
                        }
                        if (greatequal || isequal)
                        {
                            tempnum[i] = UtilTools.numberChar[j];
                            // An exact match clears the remainder cells to '0' and sets lm to 0.
                            if (isequal)
                            {
                                for (int k = 0; k < lm; ++k)
                                {
                                    calculate[127 - k] = '0';
                                }
                                lm = 0;
                            }
                            else
                            {
                                // Otherwise mult is subtracted in place from the lowest
                                // mult_length remainder digits.
                                int borrow = 0;
                                for (int k = 0; k < mult_length; ++k)
                                {
                                    int ilvalue = UtilTools.charNumber[calculate[127 - k]];
                                    int iivalue = UtilTools.charNumber[mult[mult.Length -1 - k]];
                                    int result = ilvalue - iivalue - borrow;
                                    borrow = 0;
                                    if (result < 0)
                                    {
                                        result += 10;
                                        borrow = 1;
                                    }
                                    calculate[127 - k] = UtilTools.numberChar[result];
                                }
                                // A borrow left after mult_length digits means the remainder was
                                // one digit longer than the product. If that top digit drops to 0,
                                // the remainder loses a digit.
                                if (borrow > 0)
                                {
                                    //处理关于借位后变0的情况 还是a<b的问题
                                    int ilvalue = UtilTools.charNumber[calculate[128 - lm]];
                                    // For remainder 105 and mult 99, the two low digits give 06
                                    // with borrow 1, and the top digit 1 drops to 0. lm goes from
                                    // 3 to 2, so the remainder is 06, which is 6; the stale '1' in
                                    // the top cell lies outside lm.
                                    ilvalue -= borrow;
                                    if (ilvalue <= 0)
                                    {
                                        lm -= 1;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
                else if (isequa)
                {
                    // Remainder equal to the dividend: the digit is 1 and nothing is left over.
                    tempnum[i] = '1';
                    lm = 0;
                }
                else
                {
                    tempnum[i] = '0';
                }
            }

            // Shift step. Every remainder digit moves one cell left to free calculate[127], and qc
            // counts the run of leading '0' digits, which shrinking lm then drops. A remainder
            // "06" (lm 2) ends as the single digit '6' in cell 126, with lm 1.
            int llm = lm;
            int qc = 0;
            for (int j = 0; j < lm; ++j)
            {
                if (llm == lm - j && calculate[128 - lm + j] == '0')
                {
                    llm--;
                    qc++;
                }
                calculate[128 - lm + j - 1] = calculate[128 - lm + j];
            }
            lm -= qc;
        }
        #endregion
        #region 除法保留小数
        // Decimals are computed only on request and when a remainder is left. There are up to
        // five, each made by bringing down a '0' and repeating the step above, and the result is
        // cut, not rounded: 1 / 3 gives "33333".
        if(saveDecimalnum && lm > 0)
        { 
            decimalnum = new char[5];

            #region 计算小数
            for (int i = 0; i < 5; ++i)
            {
                // A remainder of 0 ends the loop early, and the later cells stay '\0'.
                if (lm == 0)
                {
                    break;
                }
                lm += 1;
                calculate[127] = '0';
                if (lm < dividend.Length)
                {
                    decimalnum[i] = '0';
                }
                else
                {
                    bool isbigger = false;
                    bool isequa = false;
                    if (lm == dividend.Length)
                    {
                        bool isless = false;
                        for (int j = 0; j < lm; ++j)
                        {
                            if (calculate[128 - lm + j] > dividend.bignum[j])
                            {
                                isbigger = true;
                                break;
                            }
                            else if (calculate[128 - lm + j] < dividend.bignum[j])
                            {
                                isless = true;
                                break;
                            }
                        }
                        if (!isbigger && !isless)
                        {
                            isequa = true;
                        }
                    }
                    else
                    {
                        isbigger = true;
                    }
                    if (isbigger)
                    {
                        char[] mult = new char[dividend.Length + 1];
                        int mult_length = dividend.Length + 1;
                        for (int j = 9; j >= 0; --j)
                        {
                            int carry = 0;
                            mult_length = dividend.Length + 1;
                            for (int k = 0; k <= dividend.Length - 1; ++k)
                            {
                                int ivalue = UtilTools.charNumber[dividend.bignum[dividend.Length - 1 - k]];
                                int ilresult = ivalue * j + carry;
                                carry = 0;
                                if (ilresult >= 10)
                                {
                                    int temp = ilresult;
                                    ilresult = ilresult % 10;
                                    carry = temp / 10;
                                }
                                mult[mult_length - 1 - k] = UtilTools.numberChar[ilresult];
                            }
                            if (carry > 0)
                            {
                                mult[0] = UtilTools.numberChar[carry];
                            }
                            else
                            {
                                mult_length--;
                            }

                            bool isequal = false;
                            bool greatequal = false;
                            if (lm > mult_length)
                            {
                                greatequal = true;
                            }
                            else if (lm == mult_length)
                            {
                                bool isless = false;
                                for (int k = 0; k < lm; ++k)
                                {
                                    if (calculate[128 - lm + k] > mult[mult.Length - mult_length + k])
                                    {
                                        greatequal = true;
                                        break;
                                    }
                                    else if (calculate[128 - lm + k] < mult[mult.Length - mult_length + k])
                                    {
                                        isless = true;
                                        break;
                                    }
                                }
                                if (!isless && !greatequal)
                                {
                                    isequal = true;
                                }
                            }
                            if (greatequal || isequal)
                            {
                                decimalnum[i] = UtilTools.numberChar[j];
                                if (isequal)
                                {
                                    for (int k = 0; k < lm; ++k)
                                    {
                                        calculate[127 - k] = '0';
                                    }
                                    lm = 0;
                                }
                                else
                                {
                                    int borrow = 0;
                                    for (int k = 0; k < mult_length; ++k)
                                    {
                                        int ilvalue = UtilTools.charNumber[calculate[127 - k]];
                                        int iivalue = UtilTools.charNumber[mult[mult.Length - 1 - k]];
                                        int result = ilvalue - iivalue - borrow;
                                        borrow = 0;
                                        if (result < 0)
                                        {
                                            result += 10;
                                            borrow = 1;
                                        }
                                        calculate[127 - k] = UtilTools.numberChar[result];
                                    }
                                    if (borrow > 0)
                                    {
                                        //处理关于借位后变0的情况 还是a<b的问题
                                        int ilvalue = UtilTools.charNumber[calculate[128 - lm]];
                                        // Same top-digit check as in the integer part, applied to
                                        // the remainder extended by the '0' just brought down.
                                        ilvalue -= borrow;
                                        if (ilvalue <= 0)
                                        {
                                            lm -= 1;
                                        }
                                    }
                                }
                                break;
                            }
                        }
                    }
                    else if (isequa)
                    {
                        decimalnum[i] = '1';
                        lm = 0;
                    }
                    else
                    {
                        decimalnum[i] = '0';
                    }
                }

                int llm = lm;
                int qc = 0;
                for (int j = 0; j < lm; ++j)
                {
                    if (llm == lm - j && calculate[128 - lm + j] == '0')
                    {
                        llm--;
                        qc++;
                    }
                    calculate[128 - lm + j - 1] = calculate[128 - lm + j];
                }
                lm -= qc;
            }
            #endregion
            // leadingzeros counts trailing '\0' cells, those never reached, and cuts them off.
            // Written '0' digits stay, so 1 / 8 gives "125".
            int leadingzeros = 0;
            for(int i = decimalnum.Length - 1;i >= 0; --i)
            {
                if (decimalnum[i] == 0)
                {
                    leadingzeros++;
                }
                else
                {
                    break;
                }
            }
            if(leadingzeros > 0)
            {
                char[] tn = new char[decimalnum.Length - leadingzeros];
                for(int i = 0; i < decimalnum.Length - leadingzeros; ++i)
                {
                    tn[i] = decimalnum[i];
                }
                decimalnum = tn;
            }
        }
        #endregion

        // Leading '0' quotient digits are dropped, and so are trailing cells still holding '\0'.
        // An all-zero quotient becomes "0". For 144 / 12 the digits "012" become "12".
        int leadingzeros2 = 0;
        for (int i = 0; i < tempnum.Length; ++i)
        {
            if (tempnum[i] == '0')
            {
                leadingzeros2++;
            }
            else
            {
                break;
            }
        }
        int trailingempty = 0;
        for (int i = tempnum.Length - 1; i >= 0; --i)
        {
            if (tempnum[i] == 0)
            {
                trailingempty++;
            }
            else
            {
                break;
            }
        }
        if (leadingzeros2 > 0 || trailingempty > 0)
        {
            if (tempnum.Length - leadingzeros2 - trailingempty == 0)
            {
                bignum = new char[1];
                bignum[0] = '0';
            }
            else
            {
                bignum = new char[tempnum.Length - leadingzeros2 - trailingempty];
                int len = 0;
                for (int i = leadingzeros2; i < leadingzeros2 + bignum.Length; ++i)
                {
                    bignum[len] = tempnum[i];
                    len++;
                }
            }
        }
        else
        {
            bignum = tempnum;
        }

        // The sign comes from comparing signs, and decimalnum is null unless decimals were saved
        // above, because FoldDecimals cleared it. Without saveDecimalnum the remainder is dropped.
        bPositive = isPositive;
        MaxDigit = bignum.Length;
        UpdateShortUnit();
    }

    /// <summary>
    /// C# overload resolution sends a one-argument call here, not to Des(BigNumber, bool), because
    /// a candidate needing no default argument wins. This overload leaves both numbers unchanged
    /// and ignores decimalnum on both sides. It returns the quotient as a float with up to five
    /// decimals, cut rather than rounded.
    /// </summary>
    public float Des(BigNumber dividend)
    {
        bool isPositive = bPositive == dividend.bPositive;
        int maxlength = MaxDigit;
        // jcount counts the decimal steps actually run, so only decimals written in this call are
        // summed later.
        int jcount = 0;
        int compareresult = CompareOther(dividend.bignum);
        if (compareresult == 0)
        {
            // Equal magnitudes return 1 with the quotient's sign.
            return isPositive ? 1f : -1f;
        }

        #region 除法计算
        // Same long division as Des(BigNumber, bool), but the quotient digits go into the static
        // integer buffer instead of a new array.
        int lm = 0;
        for (int i = 0; i < MaxDigit; ++i)
        {
            lm += 1;
            calculate[127] = bignum[i];
            if (lm < dividend.Length)
            {
                integer[i] = '0';
            }
            else
            {
                bool isbigger = false;
                bool isequa = false;
                if (lm == dividend.Length)
                {
                    bool isless = false;
                    for (int j = 0; j < lm; ++j)
                    {
                        if (calculate[128 - lm + j] > dividend.bignum[j])
                        {
                            isbigger = true;
                            break;
                        }
                        else if (calculate[128 - lm + j] < dividend.bignum[j])
                        {
                            isless = true;
                            break;
                        }
                    }
                    if (!isbigger && !isless)
                    {
                        isequa = true;
                    }
                }
                else
                {
                    isbigger = true;
                }
                if (isbigger)
                {
                    char[] mult = new char[dividend.Length + 1];
                    int mult_length = dividend.Length + 1;
                    for (int j = 9; j >= 0; --j)
                    {
                        int carry = 0;
                        mult_length = dividend.Length + 1;
                        for (int k = 0; k <= dividend.Length - 1; ++k)
                        {
                            int ivalue = UtilTools.charNumber[dividend.bignum[dividend.Length - 1 - k]];
                            int ilresult = ivalue * j + carry;
                            carry = 0;
                            if (ilresult >= 10)
                            {
                                int temp = ilresult;
                                ilresult = ilresult % 10;
                                carry = temp / 10;
                            }
                            mult[mult_length - 1 - k] = UtilTools.numberChar[ilresult];
                        }
                        if (carry > 0)
                        {
                            mult[0] = UtilTools.numberChar[carry];
                        }
                        else
                        {
                            mult_length--;
                        }

                        bool isequal = false;
                        bool greatequal = false;
                        if (lm > mult_length)
                        {
                            greatequal = true;
                        }
                        else if (lm == mult_length)
                        {
                            bool isless = false;
                            for (int k = 0; k < lm; ++k)
                            {
                                if (calculate[128 - lm + k] > mult[mult.Length - mult_length + k])
                                {
                                    greatequal = true;
                                    break;
                                }
                                else if (calculate[128 - lm + k] < mult[mult.Length - mult_length + k])
                                {
                                    isless = true;
                                    break;
                                }
                            }
                            if (!isless && !greatequal)
                            {
                                isequal = true;
                            }
                        }
                        if (greatequal || isequal)
                        {
                            integer[i] = UtilTools.numberChar[j];
                            if (isequal)
                            {
                                for (int k = 0; k < lm; ++k)
                                {
                                    calculate[127 - k] = '0';
                                }
                                lm = 0;
                            }
                            else
                            {
                                int borrow = 0;
                                for (int k = 0; k < mult_length; ++k)
                                {
                                    int ilvalue = UtilTools.charNumber[calculate[127 - k]];
                                    int iivalue = UtilTools.charNumber[mult[mult.Length - 1 - k]];
                                    int result = ilvalue - iivalue - borrow;
                                    borrow = 0;
                                    if (result < 0)
                                    {
                                        result += 10;
                                        borrow = 1;
                                    }
                                    calculate[127 - k] = UtilTools.numberChar[result];
                                }
                                if (borrow > 0)
                                {
                                    //处理关于借位后变0的情况 还是a<b的问题
                                    int ilvalue = UtilTools.charNumber[calculate[128 - lm]];
                                    ilvalue -= borrow;
                                    if (ilvalue <= 0)
                                    {
                                        lm -= 1;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
                else if (isequa)
                {
                    integer[i] = '1';
                    lm = 0;
                }
                else
                {
                    integer[i] = '0';
                }
            }

            int llm = lm;
            int qc = 0;
            for (int j = 0; j < lm; ++j)
            {
                if (llm == lm - j && calculate[128 - lm + j] == '0')
                {
                    llm--;
                    qc++;
                }
                calculate[128 - lm + j - 1] = calculate[128 - lm + j];
            }
            lm -= qc;
        }
        #endregion
        #region 除法保留小数
        // Up to five decimals go into decimalnumber, each made by bringing down a '0'. For 7 / 2
        // the integer digit is 3 with remainder 1, then 10 / 2 gives 5 exactly and the loop stops.
        if ( lm > 0)
        {
            //保留小数个位数  精确度  
            for (int i = 0; i < 5; ++i)
            {
                if (lm == 0)
                {
                    break;
                }
                jcount += 1;
                lm += 1;
                calculate[127] = '0';
                if (lm < dividend.Length)
                {
                    decimalnumber[i] = '0';
                }
                else
                {
                    bool isbigger = false;
                    bool isequa = false;
                    if (lm == dividend.Length)
                    {
                        bool isless = false;
                        for (int j = 0; j < lm; ++j)
                        {
                            if (calculate[128 - lm + j] > dividend.bignum[j])
                            {
                                isbigger = true;
                                break;
                            }
                            else if (calculate[128 - lm + j] < dividend.bignum[j])
                            {
                                isless = true;
                                break;
                            }
                        }
                        if (!isbigger && !isless)
                        {
                            isequa = true;
                        }
                    }
                    else
                    {
                        isbigger = true;
                    }
                    if (isbigger)
                    {
                        char[] mult = new char[dividend.Length + 1];
                        int mult_length = dividend.Length + 1;
                        for (int j = 9; j >= 0; --j)
                        {
                            int carry = 0;
                            mult_length = dividend.Length + 1;
                            for (int k = 0; k <= dividend.Length - 1; ++k)
                            {
                                int ivalue = UtilTools.charNumber[dividend.bignum[dividend.Length - 1 - k]];
                                int ilresult = ivalue * j + carry;
                                carry = 0;
                                if (ilresult >= 10)
                                {
                                    int temp = ilresult;
                                    ilresult = ilresult % 10;
                                    carry = temp / 10;
                                }
                                mult[mult_length - 1 - k] = UtilTools.numberChar[ilresult];
                            }
                            if (carry > 0)
                            {
                                mult[0] = UtilTools.numberChar[carry];
                            }
                            else
                            {
                                mult_length--;
                            }

                            bool isequal = false;
                            bool greatequal = false;
                            if (lm > mult_length)
                            {
                                greatequal = true;
                            }
                            else if (lm == mult_length)
                            {
                                bool isless = false;
                                for (int k = 0; k < lm; ++k)
                                {
                                    if (calculate[128 - lm + k] > mult[mult.Length - mult_length + k])
                                    {
                                        greatequal = true;
                                        break;
                                    }
                                    else if (calculate[128 - lm + k] < mult[mult.Length - mult_length + k])
                                    {
                                        isless = true;
                                        break;
                                    }
                                }
                                if (!isless && !greatequal)
                                {
                                    isequal = true;
                                }
                            }
                            if (greatequal || isequal)
                            {
                                decimalnumber[i] = UtilTools.numberChar[j];
                                if (isequal)
                                {
                                    for (int k = 0; k < lm; ++k)
                                    {
                                        calculate[127 - k] = '0';
                                    }
                                    lm = 0;
                                }
                                else
                                {
                                    int borrow = 0;
                                    for (int k = 0; k < mult_length; ++k)
                                    {
                                        int ilvalue = UtilTools.charNumber[calculate[127 - k]];
                                        int iivalue = UtilTools.charNumber[mult[mult.Length - 1 - k]];
                                        int result = ilvalue - iivalue - borrow;
                                        borrow = 0;
                                        if (result < 0)
                                        {
                                            result += 10;
                                            borrow = 1;
                                        }
                                        calculate[127 - k] = UtilTools.numberChar[result];
                                    }
                                    if (borrow > 0)
                                    {
                                        //处理关于借位后变0的情况 还是a<b的问题
                                        int ilvalue = UtilTools.charNumber[calculate[128 - lm]];
                                        ilvalue -= borrow;
                                        if (ilvalue <= 0)
                                        {
                                            lm -= 1;
                                        }
                                    }
                                }
                                break;
                            }
                        }
                    }
                    else if (isequa)
                    {
                        decimalnumber[i] = '1';
                        lm = 0;
                    }
                    else
                    {
                        decimalnumber[i] = '0';
                    }
                }

                int llm = lm;
                int qc = 0;
                for (int j = 0; j < lm; ++j)
                {
                    if (llm == lm - j && calculate[128 - lm + j] == '0')
                    {
                        llm--;
                        qc++;
                    }
                    calculate[128 - lm + j - 1] = calculate[128 - lm + j];
                }
                lm -= qc;
            }
        }
        #endregion
        // Leading zeros are skipped. The integer digits are summed from the right with growing
        // powers of ten, and the decimals are added as tenths, hundredths and so on: 3 + 5/10 =
        // 3.5. A float holds about seven significant digits, so longer quotients lose precision.
        int leadingzeros2 = 0;
        for (int i = 0; i < maxlength; ++i)
        {
            if (integer[i] == '0')
            {
                leadingzeros2++;
            }
            else
            {
                break;
            }
        }
        float result_v = 0f;
        int jk = 0;
        for(int i = maxlength - 1; i >= leadingzeros2; --i)
        {
            result_v += (float)UtilTools.charNumber[integer[i]] * (float)System.Math.Pow(10, jk);
            jk++;
        }
        jk = 1;
        for(int i = 0; i < jcount; ++i)
        {
            result_v += (float)UtilTools.charNumber[decimalnumber[i]] / (float)System.Math.Pow(10, jk);
            jk++;
        }
        if (!isPositive)
        {
            result_v *= -1;
        }
        return result_v;
    }

    //bool
    /// <summary>
    /// 是否小于0
    /// </summary>
    /// <returns></returns>
    public bool IsLessThanZero()
    {
        // A negative sign gives true. So does a value whose integer digits are a single '0',
        // whatever decimalnum holds, so zero also returns true here.
        if (!bPositive)
        {
            return true;
        }
        else
        {
            if (MaxDigit == 1 && bignum[0] == '0')
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Compares the magnitudes of the integer digits only, ignoring signs and decimals. The longer
    /// array wins, and equal lengths compare digit by digit from the left. This holds only without
    /// leading zeros, which UpdateShortUnit and the subtractions remove from bignum. For 99 against
    /// 100 it returns -1 on length alone.
    /// </summary>
    public int CompareOther(char[] other)
    {
        if (MaxDigit > other.Length)
        {
            return 1;
        }
        else if (MaxDigit < other.Length)
        {
            return -1;
        }
        else
        {
            for (int i = 0; i <= MaxDigit - 1; ++i)
            {
                if (bignum[i] > other[i])
                {
                    return 1;
                }
                else if(bignum[i] < other[i])
                {
                    return -1;
                }
            }
        }
        return 0;
    }

    public int Compare(BigNumber other)
    {   
        // Signs decide first. With matching signs, the magnitudes decide; the larger magnitude is
        // the smaller of two negatives.
        if (bPositive && !other.bPositive)
        {
            return 1;
        }
        else if(!bPositive && other.bPositive)
        {
            return -1;
        }
        // For -5 against -3 the magnitudes give 1, which is negated to -1.
        int magnitude = CompareOther(other.bignum);
        return bPositive ? magnitude : -magnitude;
    }
    /// <summary>
    /// 按字符串方式打印
    /// </summary>
    /// <param name="type">1 代表AA格式 2为科学计数法(无指数)</param>
    /// <returns></returns>
   public string PrintString(int type = 1)
   {
       // Type 1 shows only the leading group and one more digit, cut rather than rounded, followed
       // by the suffix UtilTools.num2Unit gives for unit. For 12345 it joins "1", "2", ".", "3"
       // and the suffix for 3. A '0' decimal digit and '0' high places are left out, but a '0'
       // tens digit prints when the hundreds digit is not '0'.
       if (type == 1)
       {
           string strunit = UtilTools.numberStr[ones_place];
           string strunitnum = UtilTools.num2Unit[unit];//当前位数

           if (hundreds_place == '0')
           {
               if (tens_place == '0')
               {
                   if (decimal_place == '0')
                   {
                       return bPositive ? BetterString.Builder(strunit, strunitnum) : BetterString.Builder("-", strunit, strunitnum);
                   }
                   else
                   {
                       string decimalplace = UtilTools.numberStr[decimal_place];
                       return bPositive ? BetterString.Builder(strunit, ".", decimalplace, strunitnum) : BetterString.Builder("-", strunit, ".", decimalplace, strunitnum);
                   }
               }
               else
               {
                   string tensplace = UtilTools.numberStr[tens_place];
                   if (decimal_place == '0')
                   {
                       return bPositive ? BetterString.Builder(tensplace, strunit, strunitnum) : BetterString.Builder("-", tensplace, strunit, strunitnum);
                   }
                   else
                   {
                       string decimalplace = UtilTools.numberStr[decimal_place];
                       return bPositive ? BetterString.Builder(tensplace, strunit, ".", decimalplace, strunitnum) : BetterString.Builder("-", tensplace, strunit, ".", decimalplace, strunitnum);
                   }
               }
           }
           else
           {
               string hundredsplace = UtilTools.numberStr[hundreds_place];
               string tensplace = UtilTools.numberStr[tens_place];
               if (decimal_place == '0')
               {
                   return bPositive ? BetterString.Builder(hundredsplace, tensplace, strunit, strunitnum) : BetterString.Builder("-", hundredsplace, tensplace, strunit, strunitnum);
               }
               else
               {
                   string decimalplace = UtilTools.numberStr[decimal_place];

                   return bPositive ? BetterString.Builder(hundredsplace, tensplace, strunit, ".", decimalplace, strunitnum) : BetterString.Builder("-", hundredsplace, tensplace, strunit, ".", decimalplace, strunitnum);
               }
           }
       }
       else if (type == 2)
       {
           // Type 2 prints every integer digit, then '.' and the kept decimals when decimalnum
           // holds any, with '-' in front when bPositive is false.
           string val = new string(bignum);
           string decimal_val = string.Empty;
           string decimal_ = string.Empty;
           if (decimalnum != null && decimalnum.Length> 0)
           {
               decimal_ = ".";
               decimal_val = new string(decimalnum);
           }
           return bPositive ? BetterString.Builder(val, decimal_, decimal_val) : BetterString.Builder("-", val, decimal_, decimal_val);
       }

       // Any type other than 1 or 2 gives an empty string.
       return string.Empty;
   }
}
