/*
 * Declares shared value types: a two-value ordering enum and two structs with only public fields,
 * one holding seven strings and a double, the other a Handle string and seven doubles; as structs,
 * both are copied on assignment.
 */
namespace SmartLib
{
    #region 查表時過濾管徑時的排序方式, 由大到小, 由小到大
    // 查表時過濾管徑時的排序方式, 由大到小, 由小到大
    public enum ProvidedOrder
    {
        Big,
        Little
    }
    #endregion

    #region 預設結構
    public struct PipeLayoutDefaults
    {
        public string ttl;
        public string pipels;
        public string nodels;
        public string surfls;
        public double station;
        public string style;
        public string blkid;
        public string lineno;
    }

    public struct SuXPipe
    {
        public string Handle;
        public double x;
        public double y;
        public double Diameter;
        public double Thickness;
        public double BackWidth;
        public double TopWidth;
        public double DeltaV;
    }
    #endregion
}
