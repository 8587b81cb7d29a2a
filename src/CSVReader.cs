/*
 * Loads a CSV file into an array of objects of a given type using reflection. The first row names
 * public fields, and each later row becomes one instance. Rows are split on newlines, then
 * AddNewDataLine splits each row on commas and rejoins quoted cells. GetHandleData strips the
 * outer quotes and turns doubled quotes into one. SetValue converts each cell's text to its
 * field's type, handing comma lists to StringToInts and StringToFloats.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class CSVReader {

    public static Array GetObects(Type t, string fileName) {
        string csvText = LoadCsvFile(fileName);
        if (csvText == null) {
             Debug.LogError(fileName + " File is empty!");
             return null;
        }
        // Rows are cut on newlines before any quote handling, so a quoted cell cannot span lines;
        // each line is trimmed later, which also drops a trailing carriage return.
        string[] lines = csvText.Trim().Split('\n');
        // There is one slot per data row, so a file with only a header row yields an empty array.
        Array objs = Array.CreateInstance(t, lines.Length - 1);
        string[] cells = AddNewDataLine(lines[0].Trim());
        System.Reflection.FieldInfo[] fields = new System.Reflection.FieldInfo[cells.Length];
        for (int i = 0; i < cells.Length; i++) {
            // Header names are matched to public fields of t by exact name; an unmatched column
            // keeps a null entry and is skipped for every row.
            fields[i] = t.GetField(cells[i].Trim());
            if (fields[i] == null)
                Debug.Log(cells[i].Trim() + " no such field!");
        }

        for (int i = 1; i < lines.Length; i++) {
            cells = AddNewDataLine(lines[i].Trim());
            // Each row gets a fresh instance, created by type name through its parameterless
            // constructor, before its cells are assigned.
            objs.SetValue(t.Assembly.CreateInstance(t.Name), i - 1);
            // Cells are matched to header columns by position, so a row with fewer cells leaves
            // the remaining fields at their constructor defaults.
            for (int j = 0; j < cells.Length; j++) {
                if (fields[j] != null)
                    SetValue(fields[j], objs.GetValue(i - 1), cells[j].Trim());
            }
        }
        return objs;
    }

    /// 解析逗号文本为int数组
    public static int[] StringToInts(string str) {
        // This serves int[] fields, and the cell must arrive without quotes, so in the file such a
        // list is written as a quoted cell like "1,2,3". int.Parse throws on any blank or
        // non-numeric item.
        string[] strs = str.Trim().Split(',');
        int[] values = new int[strs.Length];
        for (int i = 0; i < strs.Length; i++) {
            values[i] = int.Parse(strs[i]);
        }
        return values;
    }


    /// 解析逗号文本为float数组
    public static float[] StringToFloats(string str) {
        string[] strs = str.Trim().Split(',');
        float[] values = new float[strs.Length];
        for (int i = 0; i < strs.Length; i++) {
            // Invariant culture keeps '.' as the decimal separator whatever the device locale, so
            // "1.5,2" gives {1.5, 2}.
            values[i] = float.Parse(strs[i], System.Globalization.CultureInfo.InvariantCulture);
        }
        return values;
    }




    //设置属性值
    public static void SetValue(System.Reflection.FieldInfo f, object ob, string value) {
        //整数
        if (f.FieldType == typeof(int)) {
            // An empty numeric cell becomes 0 instead of throwing.
            if (string.IsNullOrEmpty(value)) {
                f.SetValue(ob, 0);
            }
            else {
                f.SetValue(ob, int.Parse(value));
            }
        }

        //浮点数
        else if (f.FieldType == typeof(float)) {
            if (string.IsNullOrEmpty(value)) {
                f.SetValue(ob, 0f);

            }
            else {
                f.SetValue(ob, float.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }
        //整型数组
        else if (f.FieldType == typeof(int[]))
        {
            if (string.IsNullOrEmpty(value)) {
                // An empty cell leaves an array field null rather than an empty array, so readers
                // must check for null.
                f.SetValue(ob, null);
            }
            else
            {
                f.SetValue(ob, StringToInts(value));
            }
        }
        //浮点数组
        else if (f.FieldType == typeof(float[]))
        {
            if (string.IsNullOrEmpty(value)) {
                f.SetValue(ob, null);
            }
            else {
                f.SetValue(ob, StringToFloats(value));
            } 
        }
        //字符串
        else if (f.FieldType == typeof(string)) {
            // Strings are stored as given, so an empty cell stays "" rather than becoming null.
            f.SetValue(ob, value);
        }
        else {
            // Any other field type is only logged; the field keeps its default value and loading
            // continues.
            Debug.LogError("Unkown type : " + f.FieldType.ToString());
        }

    }

    private static string LoadCsvFile(string fileName) {
        Debug.LogError("LoadCsvFile: " + fileName);
        // A missing path returns null, which GetObects reports and passes on as a null result.
        if (!File.Exists(fileName)) {
            Debug.LogError("csv not exists : " + fileName);
            return null;
        }

        StreamReader sr = new StreamReader(fileName);
        string str = sr.ReadToEnd();
        sr.Close();
        return str;
        
    }

    //处理数据行--解决数据格式错误问题
    public static string[] AddNewDataLine(string newDataLine) {
        // Worked example: 1,"a,b",2 splits into 1 / "a / b" / 2. The piece "a opens a quoted cell
        // and b" closes it, so the result is 1 / a,b / 2.
        ArrayList newDataLineList = new ArrayList();
        string[] lineSplited = newDataLine.Split(',');
        bool isCompleteDataLine = false;
        string cellCompleteData = string.Empty;
        //分离器分割后进行数据格式修整
        for (int i = 0; i < lineSplited.Length; i++) {
            // While a quoted cell is open, each following piece is appended with the comma the
            // split removed, until a piece ends with an odd run of quotes.
            if (isCompleteDataLine) {
                cellCompleteData += (',' + lineSplited[i]);
                if (IfOddEndQuota(lineSplited[i])) {
                    newDataLineList.Add(GetHandleData(cellCompleteData));
                    isCompleteDataLine = false;
                }
            }
            else {
                if (IfOddStartQuota(lineSplited[i])) {
                    // A piece that starts and ends with odd quote runs, is longer than two
                    // characters and holds an even number of quotes overall, such as "x", is a
                    // whole quoted cell. A lone quote, or "a"", falls through and opens a
                    // multi-piece cell.
                    if (IfOddEndQuota(lineSplited[i]) && lineSplited[i].Length > 2 && (!IfOddQuota(lineSplited[i]))) {
                        newDataLineList.Add(GetHandleData(lineSplited[i]));
                        isCompleteDataLine = false;
                    }
                    else {
                        isCompleteDataLine = true;
                        cellCompleteData=lineSplited[i];
                    }

                }
                else newDataLineList.Add(GetHandleData(lineSplited[i]));
            }
        }
        // A quote still open at the end of the row throws, rather than returning a partial row.
        if (isCompleteDataLine) {
            throw new Exception("数据格式有问题");
        }
        return (string[])newDataLineList.ToArray(typeof(string));
    }

    //判断单元格结尾的双引号是否为奇数个
    public static bool IfOddEndQuota(string dataCell) {
        int check = 0;
        // Only the unbroken run of quotes at the end is counted, so an escaped doubled quote keeps
        // the parity: b""" counts three and closes the cell.
        for (int i = dataCell.Length - 1; i >= 0; i--) {
            if (dataCell[i] == '\"') check++;
            else break;
        }
        bool ifOddEndQuota = false;
        if (check % 2 == 1) ifOddEndQuota = true;
        return ifOddEndQuota;
    }
    //判断单元格开头的双引号是否为奇数个
    public static bool IfOddStartQuota(string dataCell) {
        int check = 0;
        for (int i = 0; i < dataCell.Length; i++) {
            if (dataCell[i] == '\"') check++;
            else break;
        }
        bool ifOddStartQuota = false;
        if (check % 2 == 1) ifOddStartQuota = true;
        return ifOddStartQuota;
    }

    //[属性定义]判断是否是第奇数个双引号
    public static bool IfOddQuota(string dataLine) {
        // Every quote in the text is counted, not just a leading or trailing run.
        int check = 0;
        for (int i = 0; i < dataLine.Length; i++) {
            if (dataLine[i] == '\"') check++;
        }
        bool ifOddQuota = false;
        if (check % 2 == 1) ifOddQuota = true;
        return ifOddQuota;
    }

    //[数据处理]进行数据格式处理
    public static string GetHandleData(string fileCellData) {
        if (fileCellData == string.Empty) {
            return string.Empty;
        }
        if (IfOddStartQuota(fileCellData)) {
            if (IfOddEndQuota(fileCellData)) {
                // Example: "say ""hi""" loses its outer quotes and becomes say "hi".
                return fileCellData.Substring(1, fileCellData.Length - 2).Replace("\"\"", "\"");
            }
            else {
                throw new Exception("数据引号不匹配" + fileCellData);
            }
        }
        else {
            // A cell opening with an even run of quotes, such as ""x"", still loses its first and
            // last characters, giving "x". A two-character cell like "" is returned unchanged.
            if (fileCellData.Length > 2) {
                if (fileCellData[0] == '\"') {
                    fileCellData = fileCellData.Substring(1, fileCellData.Length - 2).Replace("\"\"", "\"");
                }
            }
            return fileCellData;
        }
    }
}
