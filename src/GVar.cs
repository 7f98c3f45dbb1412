/*
 * Shared types and global state for the tool. It holds the message and completion delegates, the
 * product and data-type enums, the per-table import descriptor and the import settings. GVar keeps
 * one source and one destination helper, the chosen products and options, and the busy flags of
 * import threads. GFunc maps product names to ProductEnum and checks those flags before a new
 * import starts.
 */
using System;
using System.Collections.Generic;
using DataTrans.Com;

namespace DataTrans
{
    /// <summary>
    /// 线程消息事件
    /// </summary>
    public delegate void EventThreadMessage(string msg);

    /// <summary>
    /// 线程完成事件
    /// </summary>
    public delegate void CompleteThreadMessage();

    /// <summary>
    /// 产品
    /// </summary>
    public enum ProductEnum
    {
        issyytv3,
        isszmv9,
        issabmyv7,
        isszmv10
    }

    /// <summary>
    /// 导入数据类型
    /// </summary>
    public enum DataType
    {
        baseCode, branchArea, branchInfo, itemCls, itemBand, itemInfo, itemPcPrice, itemStock, itemJc, giftInfo,
        supcustArea, supcustInfo, vipInfo, operInfo, recPayInfo, itemStore, promSheet, bdOther, systemVar,
        pmSheet, wmSheet, imSheet, pcSheet, fmSheet, vmSheet, saleFlow, saleSum, imFlow, jxcSum, bussOther,
        bussAccList, BussSaveList, BussCheck
    }

    /// <summary>
    /// 导入表信息
    /// </summary>
    public class CTbInfo
    {
        public string tableEnName = "";
        public string tableChName = "";
        public DataType dataType;
        /// <summary>
        /// Order column for row_number paging; when empty, a table larger than one batch cannot be
        /// imported in batches.
        /// </summary>
        public string orderCol = "";
        /// <summary>
        /// Date column for the recent-data filter; when empty, a detail table is filtered through
        /// its master's date column and other tables are read whole.
        /// </summary>
        public string dateCol = "";
        /// <summary>
        /// Only tables marked this way get the recent-data filter.
        /// </summary>
        public bool isBussT;
        public bool isSpecSaveFlow;
        public List<CTbInfo> detailT = new List<CTbInfo>();
    }

    /// <summary>
    /// 导入设置
    /// </summary>
    public class CTranSet
    {
        public bool isTransBase;
        public bool isTransBuss;
        /// <summary>
        /// Cut-off compared as quoted text with the date columns in SQL; an empty string turns the
        /// recent-data filter off.
        /// </summary>
        public string oper_date = "";
    }

    /// <summary>
    /// 全局变量
    /// </summary>
    public static class GVar
    {
        public static string Version = "1.0.0";
        public static string AppTitle = "数据转换工具";
        public static string Appid = "DataTrans";
        public static string AppDir = "";

        /// <summary>
        /// Import code reads through SourceHelper and writes through DesHelper.
        /// </summary>
        public static DBHelper_short SourceHelper = new DBHelper_short();
        public static DBHelper_short DesHelper = new DBHelper_short();

        public static ProductEnum SProduct;
        public static ProductEnum DProduct;
        public static string SourceDBVersion = "";
        public static string DesDBVersion = "";
        public static bool IsOneServer;
        public static bool IsDirectCopy;
        /// <summary>
        /// Database name used as the source prefix of the same-server copy insert.
        /// </summary>
        public static string sourceDb = "";

        public static CTranSet TranSet = new CTranSet();
        public static List<DataType> tranDataList = new List<DataType>();
        public static List<string> ErrTransList = new List<string>();
        //每个导入线程一个忙标志
        public static bool[] pWArray = new bool[1];
    }

    /// <summary>
    /// 公共函数
    /// </summary>
    public static class GFunc
    {
        /// <summary>
        /// 根据产品名称取产品
        /// </summary>
        public static ProductEnum GetProductID(string proName)
        {
            // Unknown names, including an empty one, fall back to issyytv3.
            switch (proName)
            {
                case "专卖9": return ProductEnum.isszmv9;
                case "爱贝母婴7": return ProductEnum.issabmyv7;
                case "专卖10": return ProductEnum.isszmv10;
                default: return ProductEnum.issyytv3;
            }
        }

        /// <summary>
        /// 是否正在导入
        /// </summary>
        public static bool isProcessWorking(out string errMsg)
        {
            errMsg = "";
            // The first busy flag found returns true and fills errMsg; otherwise errMsg stays
            // empty.
            foreach (bool working in GVar.pWArray)
            {
                if (working)
                {
                    errMsg = "正在导入数据，请等待导入完成！";
                    return true;
                }
            }
            return false;
        }
    }
}
