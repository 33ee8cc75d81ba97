using System;
using System.Text.RegularExpressions;

namespace CydeRel
{
    public class FormReg
    {
        // A registration code is four groups of four hex digits; the last group is a checksum of
        // the first three.
        public static bool ValidateRegCode(string RegCode)
        {
            if (String.IsNullOrEmpty(RegCode) || !Regex.IsMatch(RegCode, "^([0-9A-F]{4}-){3}[0-9A-F]{4}$"))
            {
                return false;
            }
            string[] arrGroup = RegCode.Split('-');
            int iSum = 0;
            for (int i = 0; i < 3; i++)
            {
                iSum = (iSum * 31 + Convert.ToInt32(arrGroup[i], 16)) % 65536;
            }
            return Convert.ToInt32(arrGroup[3], 16) == (iSum ^ 0xA1F3);
        }
    }
}
