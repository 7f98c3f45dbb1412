/*
 * Runs the same conversion as CDataTransPro; the constructor only forwards its arguments.
 */
namespace DataTrans
{
    /// <summary>
    /// 专卖9导入专卖10的转换过程：与导入爱贝7相同的表清单与步骤
    /// </summary>
    class CDataTransProZm10 : CDataTransPro
    {
        public CDataTransProZm10(int proc, int batchNums, bool retrans)
            : base(proc, batchNums, retrans)
        {
        }
    }
}
