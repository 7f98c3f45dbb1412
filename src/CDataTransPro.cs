/*
 * Holds settings and two dictionaries of table info keyed by name for a transfer; both
 * constructors reset the step counter and then call InitTbList, and the parameterless one leaves
 * the process, batch size and retry flag at their defaults.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DataTrans
{
    partial class CDataTransPro
    {
        public EventThreadMessage OnMessage { get; set; }
        public CompleteThreadMessage OnCompleteEvent { get; set; }

        private int _iProcess;
        /// <summary>
        /// Field initializers run before either constructor body, so both dictionaries already
        /// exist when InitTbList is called.
        /// </summary>
        public System.Collections.Generic.Dictionary<String, CTbInfo> yyt3_tbList = new Dictionary<String, CTbInfo>();
        public System.Collections.Generic.Dictionary<String, CTbInfo> zm9_tbList = new Dictionary<String, CTbInfo>();
        //是否重复传输失败行
        public bool _bReTransErr;
        int _iStep;
        int _ibatchNums;

        bool _bHavePromData = true;
        bool _bUsePubProm;

        public CDataTransPro(int proc, int batchNums, bool retrans)
        {
            this._iProcess = proc;

            this._iStep = 0;
            this._ibatchNums = batchNums;
            this._bReTransErr = retrans;

            InitTbList();
        }

        /// <summary>
        /// Here _iProcess and _ibatchNums stay 0 and _bReTransErr stays false.
        /// </summary>
        public CDataTransPro()
        {
            this._iStep = 0;

            InitTbList();
        }
    }
}
