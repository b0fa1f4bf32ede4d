/// <summary>
/// Holds a signed short number as three integer digit characters, one decimal digit character and a
/// unit index, and ToString renders it. Each digit is looked up in UtilTools.numberStr by the
/// character itself, and the unit text from UtilTools.num2Unit goes last. A '0' hundreds digit is
/// dropped, and the tens digit is then dropped too if it is '0'. The ones digit always appears. The
/// point and decimal digit appear only when that digit is not '0', and a leading minus appears when
/// bPositive is false. For example, digits '0','4','2','5' give the entries for 4 and 2, then ".",
/// then the entry for 5, then the unit.
/// </summary>
public class UnitShortNum
{
	// 数值正负
   public bool bPositive;
	// 百位
   public char hundreds_place;
	// 十位
   public char tens_place;
	// 个位
   public char ones_place;
	// 小数位
   public char decimal_place;
	// 单位
   public int unit;
	
   public override string ToString()
   {
		string ones_placestr = UtilTools.numberStr[ones_place];
		string strunit = UtilTools.num2Unit[unit];
		if (hundreds_place == '0')
		{
			if (tens_place == '0')
			{
				if (decimal_place == '0')
				{
					return bPositive ? ones_placestr + strunit : "-" + ones_placestr + strunit;
				}
				else
				{
					string decimal_placestr = UtilTools.numberStr[decimal_place];
					return bPositive ? ones_placestr + "." + decimal_placestr + strunit : "-" + ones_placestr + "." + decimal_placestr + strunit;
				}
			}
			else
			{
				string tens_placestr = UtilTools.numberStr[tens_place];
				if (decimal_place == '0')
				{
					return bPositive ? tens_placestr + ones_placestr + strunit : "-" + tens_placestr + ones_placestr + strunit;
				}
				else
				{
					string decimal_placestr = UtilTools.numberStr[decimal_place];
					return bPositive ? tens_placestr + ones_placestr + "." + decimal_placestr + strunit : "-" + tens_placestr + ones_placestr + "." + decimal_placestr + strunit;
				}
			}
		}
		else
		{
			string hundreds_placestr = UtilTools.numberStr[hundreds_place];
			string tens_placestr = UtilTools.numberStr[tens_place];
			if (decimal_place == '0')
			{
				return bPositive ? BetterString.Builder(hundreds_placestr, tens_placestr, ones_placestr, strunit) : BetterString.Builder("-", hundreds_placestr, tens_placestr, ones_placestr, strunit);
			}
			else
			{
				string decimal_placestr = UtilTools.numberStr[decimal_place];
				return bPositive ? BetterString.Builder(hundreds_placestr, tens_placestr, ones_placestr, ".", decimal_placestr, strunit) : BetterString.Builder("-", hundreds_placestr, tens_placestr, ones_placestr, ".", decimal_placestr, strunit);
			}
		}
	}
}
