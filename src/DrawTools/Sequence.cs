/*
 * Builds a one-column DataTable of serial numbers from a start value, step, count, direction and
 * numeral system, and carries those settings through custom serialization. getSequenceList
 * resolves the numeral system from the display name in SequenceHexName. It parses SequenceFirst
 * into an int with the matching From helper, steps that int SequenceRecord times, and renders each
 * value with the matching To helper into the column "xuliehao". The SequenceHex enum and
 * SequenceHexNameList must keep the same order, because the name lookup yields a list position and
 * the list is indexed back by the enum value. GetObjectData writes the six settings and the
 * protected constructor reads them back.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Windows.Forms;
using System.Data.OleDb;
using DrawTools.ClassUI;

namespace DrawTools
{
    #region
    /// <summary>
    /// 定义序列化类
    /// </summary>
    [Serializable]
    public class Sequence : System.Runtime.Serialization.ISerializable
    {
        //是否递增
        private int sequenceIncremental;
        /// <summary>
        /// Digit alphabet shared by both base-36 conversions; a character's index is its digit
        /// value, so 'A' is 10 and 'Z' is 35.
        /// </summary>
        private const string X36 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Values 0 to 4 double as indexes into SequenceHexNameList, and getSequenceHexByName maps
        /// list positions back in the same order, so reordering either side changes which
        /// conversion a saved name selects.
        /// </summary>
        public enum SequenceHex
        {
            Sequence10Hex = 0,
            Sequence16Hex,
            Sequence26Hex,
            Sequence36Hex,
            SequenceCustomHex
        }
        #region 序列属性
        //步长
        private int sequenceStep = 1;
        /// <summary>
        /// 步长
        /// </summary>
        public int SequenceStep
        {
            // Added after each row when counting up and subtracted when counting down; a step of
            // zero repeats the start value SequenceRecord times.
            get { return sequenceStep; }
            set { sequenceStep = value; }
        }
        //记录数
        private int sequenceRecord = 1;
        /// <summary>
        /// 序列记录数
        /// </summary>
        public int SequenceRecord
        {
            // Number of rows produced; zero or a negative count gives an empty table in both
            // directions.
            get { return sequenceRecord; }
            set { sequenceRecord = value; }
        }
        /// <summary>
        /// Selects the numeral system only on an exact match with an entry of SequenceHexNameList;
        /// any other text selects decimal, and getSequenceList then overwrites this field with the
        /// decimal name.
        /// </summary>
        private string sequenceHexName = "10进制（数字）";
        /// <summary>
        /// 序列进制名称
        /// </summary>
        public string SequenceHexName
        {
            get { return sequenceHexName; }
            set { sequenceHexName = value; }
        }
        //手动选择指定进制
        private string sequenceCharList = "0123456789";
        /// <summary>
        /// 序列进制数据字符列表
        /// </summary>
        public string SequenceCharList
        {
            // Digits of the custom system in ascending order, and its length is the base, so "01"
            // counts in binary; read only when the custom name is selected.
            get { return sequenceCharList; }
            set { sequenceCharList = value; }
        }
        /// <summary>
        /// 序列号递增方式
        /// </summary>
        public int SequenceIncremental
        {
            // The value 1 makes getSequenceList count down from SequenceFirst; any other value,
            // including the default 0 of the unset field, counts up.
            get { return sequenceIncremental; }
            set { sequenceIncremental = value; }
        }
        /// <summary>
        /// GetObjectData does not write this list, and the field initializer runs in both
        /// constructors, so a deserialized instance gets the same names back.
        /// </summary>
        [NonSerialized]
        private string[] SequenceHexNameList = new string[] { "10进制（数字）", "16进制（0-9，A-F）", "26进制（字母）", "36进制（数字和字母）","自定义进制" };
        
        //首位数值
        private string sequenceFirst = "0";
        /// <summary>
        /// 序列首位
        /// </summary>
        public string SequenceFirst
        {
            // Start value written in the selected numeral system, e.g. "FF" for hex or "AB" for
            // letters; text that fails to parse leaves the start at 0.
            get { return sequenceFirst; }
            set { sequenceFirst = value; }
        }
        #endregion

        /// <summary>
        /// Keeps the field defaults: decimal, start "0", step 1, one record, counting up.
        /// </summary>
        public Sequence()
        {
        }

        /// <summary>
        /// 获取序列表
        /// </summary>
        /// <returns></returns>
        public DataTable getSequenceList()
        {
            // Resolved once; each branch then writes the matching list name back to
            // SequenceHexName, so an unknown name is normalized to the decimal entry.
            SequenceHex sh = getSequenceHexByName();
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("xuliehao", typeof(System.String));
            dt.Columns.Add(dc);
            // i holds the current value and j counts rows; both start at 0, so a failed parse
            // below starts the sequence at 0.
            int i = 0;
            int j = 0;
            try
            {
                switch (sh)
                {
                    case SequenceHex.Sequence16Hex:
                        SequenceHexName = SequenceHexNameList[(int)sh];
                        //16进制
                        try
                        {
                            // Hex digits without a prefix, e.g. "FF" gives 255; malformed text
                            // throws and the empty catch keeps i at 0.
                            i = int.Parse(SequenceFirst, System.Globalization.NumberStyles.HexNumber);
                        }
                        catch { }
                        //十六进制数值的格式化

                        //倒序
                        if (SequenceIncremental == 1)
                        {
                            // Counting down: j runs from SequenceRecord to 1, so exactly that many
                            // rows are added while i drops by the step.
                            j = SequenceRecord;
                            while (j > 0)
                            {
                                DataRow dr = dt.NewRow();
                                // "x8" renders lowercase hex padded to eight digits, so 255
                                // becomes "000000ff"; a value below zero prints its
                                // two's-complement bits, so -1 becomes "ffffffff".
                                dr["xuliehao"] = i.ToString("x8");
                                dt.Rows.Add(dr);
                                i -= SequenceStep;
                                j--;
                            }
                        }
                        else
                        {
                            // Counting up: one row per pass until SequenceRecord rows exist.
                            while (j < SequenceRecord)
                            {
                                DataRow dr = dt.NewRow();
                                dr["xuliehao"] = i.ToString("x8");
                                dt.Rows.Add(dr);
                                i += SequenceStep;
                                j++;
                            }
                        }
                        break;
                    case SequenceHex.Sequence26Hex:
                        SequenceHexName = SequenceHexNameList[(int)sh];
                        //26进制
                        try
                        {
                            // Letters only, e.g. "AB" gives 28; a non-letter makes the helper
                            // return 0 instead of throwing.
                            i = this.FromNumberSystem26(SequenceFirst);
                        }
                        catch { }
                        if (SequenceIncremental == 1)
                        {
                            j = SequenceRecord;
                            while (j > 0)
                            {
                                DataRow dr = dt.NewRow();
                                // The letter system has no digit for 0 or below, so rows reached
                                // after i drops that far hold an empty string.
                                dr["xuliehao"] = this.ToNumberSystem26(i);
                                dt.Rows.Add(dr);
                                i -= SequenceStep;
                                j--;
                            }
                        }
                        else
                        {
                            while (j < SequenceRecord)
                            {
                                DataRow dr = dt.NewRow();
                                dr["xuliehao"] = this.ToNumberSystem26(i);
                                dt.Rows.Add(dr);
                                i += SequenceStep;
                                j++;
                            }
                        }
                        break;
                    case SequenceHex.Sequence36Hex:
                        SequenceHexName = SequenceHexNameList[(int)sh];
                        //36进制
                        try
                        {
                            // Each character's X36 position is its digit, e.g. "2S" gives 2*36+28
                            // = 100.
                            i = this.FromNumberSystem36(SequenceFirst);
                        }
                        catch { }
                        if (SequenceIncremental == 1)
                        {
                            j = SequenceRecord;
                            while (j > 0)
                            {
                                DataRow dr = dt.NewRow();
                                // A negative i renders as an empty string, which a downward run
                                // can reach.
                                dr["xuliehao"] = this.ToNumberSystem36(i);
                                dt.Rows.Add(dr);
                                i -= SequenceStep;
                                j--;
                            }
                        }
                        else
                        {
                            while (j < SequenceRecord)
                            {
                                DataRow dr = dt.NewRow();
                                dr["xuliehao"] = this.ToNumberSystem36(i);
                                dt.Rows.Add(dr);
                                i += SequenceStep;
                                j++;
                            }
                        }
                        break;
                    case SequenceHex.SequenceCustomHex:
                        SequenceHexName = SequenceHexNameList[(int)sh];
                        //自定义进制
                        try
                        {
                            // Digits are positions in SequenceCharList; with "01", the text "101"
                            // gives 5.
                            i = this.FromNumberSystemCustom(SequenceFirst, SequenceCharList);
                        }
                        catch { }
                        if (SequenceIncremental == 1)
                        {
                            j = SequenceRecord;
                            while (j > 0)
                            {
                                DataRow dr = dt.NewRow();
                                // An empty SequenceCharList makes every row an empty string.
                                dr["xuliehao"] = this.ToNumberSystemCustom(i, SequenceCharList);
                                dt.Rows.Add(dr);
                                i -= SequenceStep;
                                j--;
                            }
                        }
                        else
                        {
                            while (j < SequenceRecord)
                            {
                                DataRow dr = dt.NewRow();
                                dr["xuliehao"] = this.ToNumberSystemCustom(i, SequenceCharList);
                                dt.Rows.Add(dr);
                                i += SequenceStep;
                                j++;
                            }
                        }
                        break;

                    // Also reached for any enum value not listed above; its name entry is the
                    // decimal one.
                    case SequenceHex.Sequence10Hex:
                    default:
                        SequenceHexName = SequenceHexNameList[(int)sh];
                        //10进制
                        try
                        {
                            // Convert.ToInt32 throws on non-numeric text, and the catch leaves i
                            // at 0.
                            i = Convert.ToInt32(SequenceFirst);
                        }
                        catch { }
                        if (SequenceIncremental == 1)
                        {
                            j = SequenceRecord;
                            while (j > 0)
                            {
                                DataRow dr = dt.NewRow();
                                // Plain decimal, with a minus sign once i goes below zero.
                                dr["xuliehao"] = i.ToString();
                                dt.Rows.Add(dr);
                                i -= SequenceStep;
                                j--;
                            }
                        }
                        else
                        {
                            while (j < SequenceRecord)
                            {
                                DataRow dr = dt.NewRow();
                                dr["xuliehao"] = i.ToString();
                                dt.Rows.Add(dr);
                                i += SequenceStep;
                                j++;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception escaping the switch is passed to SystemLogs.RecordLogs, and the
                // table is returned with the rows added before the failure.
                SystemLogs.RecordLogs(ex, string.Empty);
            }
            return dt;
        }

        /// <summary>
        /// 获取进制类型
        /// </summary>
        /// <returns></returns>
        private SequenceHex getSequenceHexByName()
        {
            SequenceHex sh = SequenceHex.Sequence10Hex;
            // rownum ends as the index of the first entry equal to SequenceHexName, or 5 when none
            // matches; string.Equals here is ordinal and case-sensitive.
            int rownum = 0;
            foreach (string strName in SequenceHexNameList)
            {
                if (strName.Equals(SequenceHexName))
                {
                    break;
                }
                rownum ++;
            }
            // Position 5 falls to default, so an unrecognized name selects decimal.
            switch (rownum)
            {
                case 1:
                    sh = SequenceHex.Sequence16Hex;
                    break;
                case 2:
                    sh = SequenceHex.Sequence26Hex;
                    break;
                case 3:
                    sh = SequenceHex.Sequence36Hex;
                    break;
                case 4:
                    sh = SequenceHex.SequenceCustomHex;
                    break;
                case 0:
                default:
                    sh = SequenceHex.Sequence10Hex;
                    break;
            }
            return sh;
        }

        /// <summary>
        /// 转换为26进制字符串
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        private string ToNumberSystem26(int n)
        {
            string s = "";
            var b = 26;
            // Bijective base 26 with digits A=1 to Z=26 and no zero digit: a remainder of 0 is
            // taken as Z and subtracted before dividing. For 28, 28%26=2 gives B, then (28-2)/26=1
            // gives A, so the result is "AB". The value 26 gives "Z", and 0 or less gives an empty
            // string.
            while (n > 0)
            {
                var m = n % b;
                if (m == 0)
                    m = 26;
                // Adding 64 maps 1 to 'A' and 26 to 'Z' in ASCII.
                s = ((char)(m + 64)).ToString() + s;
                n = (n - m) / b;
            }
            return s;
        }

        /// <summary>
        /// 字母转换为数值
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private int FromNumberSystem26(string s)
        {
            if (string.IsNullOrEmpty(s))
                return 0;
            int n = 0, r = s.Length - 1;
            // Walks from the last character with i as the place value 1, 26, 676 and so on, adding
            // each letter's 1-based alphabet position times its place. "AB" gives 1*26 + 2*1 = 28,
            // the inverse of ToNumberSystem26.
            for (int i = 1; r >= 0; r--, i *= 26)
            {
                // Lowercase is accepted by upper-casing first; any other non-letter ends the parse
                // with 0.
                var c = Char.ToUpper(s[r]);
                if ((c < 'A') || (c > 'Z'))
                    return 0;
                n += ((int)c - 64) * i;
            }
            return n;
        }

        /// <summary>
        /// 转换为36进制字符串（0-9,A-Z）
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private string ToNumberSystem36(int val)
        {
            string strRtn = String.Empty;
            // Repeated division yields digits least significant first, each prepended. For 100,
            // 100%36=28 gives S and 100/36=2 gives 2, so the result is "2S".
            while (val >= 36)
            {
                strRtn = X36[val % 36] + strRtn;
                val = val / 36;
            }
            // Writes the leading digit, which is also the single "0" for zero; a negative input
            // skips both steps and returns an empty string.
            if (val >= 0)
            {
                strRtn = X36[val] + strRtn;
            }
            return strRtn;
        }

        /// <summary>
        /// 把 36 进制数变换成 10 进制数的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private int FromNumberSystem36(string str)
        {
            int retval = 0;
            int len = str.Length;
            // Sums each character's X36 index times 36 raised to its distance from the right end;
            // an empty string gives 0.
            for (int i = len; i > 0; i--)
                retval += X36.IndexOf(str[i - 1]) * Convert.ToInt32(Math.Pow(36, len - i));
            return retval;
        }
        /// <summary>
        /// 用户自定义进制转换
        /// </summary>
        /// <param name="val"></param>
        /// <param name="customHexString"></param>
        /// <returns></returns>
        private string ToNumberSystemCustom(int val,string customHexString)
        {
            // The base is the length of the digit list, so this return keeps an empty list from
            // reaching the modulo and division by zero below.
            if(string.IsNullOrEmpty(customHexString))
            {
                return string.Empty;
            }
            int j = customHexString.Length;
            string strRtn = String.Empty;
            // Same digit loop as ToNumberSystem36 but over the custom list: for "01" and 5, the
            // digits 1, 0, 1 are prepended to give "101".
            while (val >= j)
            {
                strRtn = customHexString[val % j] + strRtn;
                val = val / j;
            }
            if (val >= 0)
            {
                strRtn = customHexString[val] + strRtn;
            }
            return strRtn;
        }

        /// <summary>
        /// 用户自定义进制逆转换
        /// </summary>
        /// <param name="str"></param>
        /// <param name="customHexString"></param>
        /// <returns></returns>
        private int FromNumberSystemCustom(string str,string customHexString)
        {
            if (string.IsNullOrEmpty(customHexString))
            {
                return 0;
            }
            int j = customHexString.Length;
            int retval = 0;
            int len = str.Length;
            for (int i = len; i > 0; i--)
                retval += customHexString.IndexOf(str[i - 1]) * Convert.ToInt32(Math.Pow(j, len - i));
            return retval;
        }

        #region 序列化和反序列化

        // The following constructor is for deserialization.
        protected Sequence(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // Reads the same keys GetObjectData writes; SerializationInfo throws if a key is
            // absent.
            SequenceStep = info.GetInt32(entrySequenceStep);
            SequenceRecord = info.GetInt32(entrySequenceRecord);
            SequenceHexName = info.GetString(entrySequenceHexName);
            SequenceCharList = info.GetString(entrySequenceCharList);
            SequenceIncremental = info.GetInt32(entrySequenceIncremental);
            SequenceFirst = info.GetString(entrySequenceFirst);
        }
        [System.Security.Permissions.SecurityPermissionAttribute(
            System.Security.Permissions.SecurityAction.Demand,
            SerializationFormatter = true)]
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Writes only the six settings; the name list and constants are rebuilt, not stored.
            info.AddValue(entrySequenceStep, this.SequenceStep);
            info.AddValue(entrySequenceRecord, this.SequenceRecord);
            info.AddValue(entrySequenceHexName, this.SequenceHexName);
            info.AddValue(entrySequenceCharList, this.SequenceCharList);
            info.AddValue(entrySequenceIncremental, this.SequenceIncremental);
            info.AddValue(entrySequenceFirst, this.SequenceFirst);
        }
        // Strings for serialization.
        private const string entrySequenceStep = "SequenceStep";
        /// <summary>
        /// Keys shared by the writer and the constructor; renaming one stops data saved under the
        /// old key from being read.
        /// </summary>
        private const string entrySequenceRecord = "SequenceRecord";
        private const string entrySequenceHexName = "SequenceHexName";
        private const string entrySequenceCharList = "SequenceCharList";
        private const string entrySequenceIncremental = "SequenceIncremental";
        private const string entrySequenceFirst = "SequenceFirst";
        #endregion

    }
    #endregion
    
}
