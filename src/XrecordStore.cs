/*
 * Keeps ResultBuffer data in Xrecords of the active drawing along a fixed path: the named objects
 * dictionary, then a root dictionary named by Suvar.SUDIC, then a caller-named sub dictionary,
 * then the xrecord. Set walks that path inside one locked transaction, creates any missing
 * dictionary or xrecord, and replaces the record's data. Get walks the same path read-only and
 * reports and returns null at the first missing level, or lists entry names when asked for "*".
 * ToProfset reads one value from a record in the "profset" sub dictionary and turns its key=value
 * parts into a dictionary.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;


namespace SmartLib
{
    class XrecordStore
    {
        /// <summary>
        /// Set(subDictionaryName, xrecordName, resultsBuffer)
        /// </summary>
        /// <param name="dicName"> name of sub dictionary </param>
        /// <param name="xrecName"> xrecord name </param>
        /// <param name="xrdata"> 資料動態陣列XTypedValues </param>
        public static void Set(string dicName, string xrecName, ResultBuffer xrdata)
        {
            DocumentCollection docMgr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            Document acDoc = docMgr.MdiActiveDocument;
            Database acDb = acDoc.Database;

            // Writing to the database needs the document lock when this runs outside a command's
            // own context; the lock is held until the transaction has been disposed.
            using (acDoc.LockDocument())
            {
                using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
                {
                    // Opened for read; it is upgraded only when the root dictionary has to be
                    // added.
                    DBDictionary acNamedObjDict = (DBDictionary)acTrans.GetObject(acDb.NamedObjectsDictionaryId, OpenMode.ForRead);

                    // 深入 SmartUtils (su) 主字典
                    DBDictionary smartUtilsDict;
                    if (acNamedObjDict.Contains(Suvar.SUDIC))
                    {
                        smartUtilsDict = (DBDictionary)acTrans.GetObject(acNamedObjDict.GetAt(Suvar.SUDIC), OpenMode.ForRead);
                    }
                    else
                    {
                        smartUtilsDict = new DBDictionary();
                        acNamedObjDict.UpgradeOpen();
                        // The new dictionary gets its owner and key before AddNewlyCreatedDBObject
                        // registers it with the transaction.
                        acNamedObjDict.SetAt(Suvar.SUDIC, smartUtilsDict);
                        acTrans.AddNewlyCreatedDBObject(smartUtilsDict, true);
                    }

                    // 深入 subDict 子字典
                    DBDictionary subDict;
                    if (smartUtilsDict.Contains(dicName))
                    {
                        subDict = (DBDictionary)acTrans.GetObject(smartUtilsDict.GetAt(dicName), OpenMode.ForRead);
                    }
                    else
                    {
                        subDict = new DBDictionary();
                        smartUtilsDict.UpgradeOpen();
                        smartUtilsDict.SetAt(dicName, subDict);
                        acTrans.AddNewlyCreatedDBObject(subDict, true);
                    }

                    // 深入 xrecordData 資料
                    Xrecord xrecordData;
                    if (subDict.Contains(xrecName))
                    {
                        xrecordData = (Xrecord)acTrans.GetObject(subDict.GetAt(xrecName), OpenMode.ForWrite);
                    }
                    else
                    {
                        xrecordData = new Xrecord();

                        // A sub dictionary just created above is already open for write, but one
                        // fetched from smartUtilsDict was opened read-only and must be reopened
                        // before SetAt.
                        if (!subDict.IsWriteEnabled)
                            acTrans.GetObject(subDict.ObjectId, OpenMode.ForWrite);
                        subDict.SetAt(xrecName, xrecordData);
                        acTrans.AddNewlyCreatedDBObject(xrecordData, true);
                    }

                    // Assigning Data replaces the record's whole previous content rather than
                    // appending to it.
                    xrecordData.Data = xrdata;

                    // Without Commit, disposing the transaction discards every dictionary and
                    // record added above.
                    acTrans.Commit();
                }
            }
        }

        /// <summary>
        /// Get(subDictionaryName, xrecordName)
        /// </summary>
        /// <param name="subSuName"> name of sub dictionary </param>
        /// <param name="xrecName"> xrecord name </param>
        public static ResultBuffer Get(string subSuName, string xrecName)
        {
            DocumentCollection docMgr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            Document acDoc = docMgr.MdiActiveDocument;
            Editor acEd = acDoc.Editor;
            Database acDb = acDoc.Database;

            // Get only reads, so it takes no document lock.
            using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                DBDictionary dict = (DBDictionary)acTrans.GetObject(acDb.NamedObjectsDictionaryId, OpenMode.ForRead);

                // ===== 深入 suDict 字典 =====
                if (!dict.Contains(Suvar.SUDIC))
                {
                    // Each missing level prints a message and returns null, so callers must check
                    // for null before using the result.
                    acEd.WriteMessage("\nNo " + Suvar.SUDIC + " ");
                    return null;
                }
                DBDictionary suDict = (DBDictionary)acTrans.GetObject(dict.GetAt(Suvar.SUDIC), OpenMode.ForRead);

                // ===== 深入 subSuName 子字典 =====
                if (!suDict.Contains(subSuName))
                {
                    acEd.WriteMessage("\nNo " + subSuName + " ");
                    return null;
                }
                DBDictionary subDict = (DBDictionary)acTrans.GetObject(suDict.GetAt(subSuName), OpenMode.ForRead);

                // ===== 深入 xrecordName 資料 =====

                // 取出 subDict 子字典中所有項目名稱
                if (xrecName == "*")
                {
                    var nameBuffer = new ResultBuffer();
                    foreach (DBDictionaryEntry entry in subDict)
                    {
                        nameBuffer.Add(new TypedValue((int)LispDataType.Text, entry.Key));
                    }
                    return nameBuffer;
                }

                if (!subDict.Contains(xrecName))
                {
                    acEd.WriteMessage("\nNo " + xrecName + " ");
                    return null;
                }
                Xrecord xrecordData = (Xrecord)acTrans.GetObject(subDict.GetAt(xrecName), OpenMode.ForRead);

                // ===== 返回結果 =====

                return xrecordData.Data;
            }
        }

        // Su.Csv 格式的結果轉成字典再返回....
        public static Dictionary<string, string> ToProfset(string styleName, int varGroup)    // (0,1)=(XS,User1)
        {
            // Style records live in the "profset" sub dictionary; a missing one passes null
            // straight through.
            ResultBuffer styleBuf = Get("profset", styleName);
            if (styleBuf == null) return null;
            TypedValue[] styleTVs = styleBuf.AsArray();
            // varGroup picks one typed value of the record, 0 or 1 per the trailing comment; an
            // index beyond the record's length throws.
            string dataString = styleTVs[varGroup].Value.ToString();
            string[] elementParts = Su.CsvToArray(dataString);
            Dictionary<string, string> oDict = new Dictionary<string, string>();
            foreach (string element in elementParts)
            {
                // Each part must split into exactly two pieces: "w=3" adds key w with value "3",
                // while "w" or "a=b=c" makes the whole call return null and drops the pairs
                // already read. A repeated key makes Dictionary.Add throw.
                string[] itemParts = element.Split(new[] { '=' });
                if (itemParts == null || itemParts.Length != 2) return null;
                oDict.Add(itemParts[0], itemParts[1]);
            }
            return oDict;
        }
    }
}
