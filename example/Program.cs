/*
 * Stores each command-line CSV after the first argument as one text value under a profset style
 * named by the first argument. It then prints every stored style name and reads each group back as
 * key=value settings.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace SmartLib
{
    // 範例: 在 AutoCAD 替身的空白圖面上存入 profset 樣式, 列出樣式, 再逐組讀回設定
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: dotnet run --project example -- STYLE CSV [CSV ...]");
                return;
            }

            // 每個 CSV 一組: 0=XS, 1=User1, ...
            ResultBuffer data = new ResultBuffer();
            // The loop starts at 1 because args[0] is the style name, so each later argument
            // becomes one text value and one group.
            for (int i = 1; i < args.Length; i++)
                data.Add(new TypedValue((int)DxfCode.Text, args[i]));
            XrecordStore.Set("profset", args[0], data);

            Console.Write("styles:");
            foreach (TypedValue style in XrecordStore.Get("profset", "*").AsArray())
                Console.Write(" " + style.Value);
            Console.WriteLine();

            // Group indexes run from 0 to args.Length - 2, so "S1 a=1 b=2" reads groups 0 and 1.
            for (int group = 0; group < args.Length - 1; group++)
            {
                Console.WriteLine("group " + group + ":");
                Dictionary<string, string> settings = XrecordStore.ToProfset(args[0], group);
                // ToProfset gives null when the style is missing or an item in the group has no
                // equals sign, as the tests expect.
                if (settings == null)
                {
                    Console.WriteLine("  not key=value pairs");
                    continue;
                }
                foreach (KeyValuePair<string, string> item in settings)
                    Console.WriteLine("  " + item.Key + "=" + item.Value);
            }
        }
    }
}
