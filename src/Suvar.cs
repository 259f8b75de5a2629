using Autodesk.AutoCAD.Geometry;

namespace SmartLib
{
    static class Suvar
    {
        #region 公制和英制的轉換常數
        /// <summary>
        /// These two factors are reciprocals; change both together or values converted there and
        /// back will drift.
        /// </summary>
        public static double UnitSmallToBig = 1.0 / 1000;            // 絕對座標轉實際座標, 比例,  mm=>m, in=>ft
        public static double UnitBigToSmall = 1000;                  // 實際座標轉絕對座標, 比例,  m=>mm,  ft=>in
        #endregion

        public static string CrossingXrecordKey = "su_x01_crossing";     // 交越點資料鍵值
        public static string SUDIC = "smartutils";          // xrecord 的 dictionary 名
    }
}
