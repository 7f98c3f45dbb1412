/*
 * Turns promotion sheets into general promotion plans and stores them. ConvetSpec takes rows from
 * t_rm_spec_price (as GetRmSpecPrice returns them) and groups them by their other3 sheet key.
 * ConvetSpecFromPcMater takes header rows (as GetSpecSheet returns them) and fetches each sheet's
 * lines with GetSpecSheetDetail. For each sheet, both converters fill a fresh t_pub_plan_master
 * entity plus detail, detail_b, branch, flow and sendext lists, which are cleared and reused from
 * sheet to sheet. SaveConvertProm then writes all six tables in one transaction per plan, using
 * GetInsertSql and GetInsertParamete, which build index-suffixed INSERT text and parameters so
 * many rows fit in one batch. GetPlanNo reads the highest stored number for the branch and day, so
 * each plan must be committed before the next number is drawn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DataTrans.Com;
using System.Text;
using System.Data.SqlTypes;

namespace DataTrans.PubProm
{
   /// <summary>
   /// Has no fields. Its methods share state only through the database reached via GVar.DesHelper,
   /// so plan numbering depends on earlier plans already being committed.
   /// </summary>
   internal class PubPromDal
    {
        #region PS
        /// <summary>
        /// Converts t_rm_spec_price rows into one plan per distinct other3 key, and saves each plan
        /// before the next key is handled. sheet_flag selects both the rule mapping and the code
        /// path used below. sheet_name becomes the plan name, and branch_no prefixes plan numbers;
        /// for ZS it also sets the code length of branches to load. drs must hold at least one row
        /// because drs[0] supplies the schema. On failure errMsg gets a message and the method
        /// returns, leaving plans already saved in place. sheetNums counts plans begun, including
        /// one that then fails.
        /// </summary>
        public void ConvetSpec(DataRow[] drs, string sheet_flag, string sheet_name, string branch_no, out string errMsg, out int sheetNums)
        {
            string ruleno = "";//方案规则
            string ranflag = "";//范围方式
            string cardlimit = "";//是否与t卡享受限制0无限制，1非会员不享受，2指定会员折扣不变，3指定会员不享受折扣
            string planno = "";//促销方案单号
            //获取所有的门店
            string defbranchlist = "";//获取当前门店列表
            string sql = "";
            errMsg = "";
            sheetNums = 0;
            string Multiple_Flag = "";//电子券标志
            //获取门店列表
            DataTable dt = new DataTable();
            // branchList is shared by all sheet paths. ZS fills it once just below and keeps it
            // for every sheet. The PS-family and PU paths clear it and rebuild it from each
            // sheet's own rows.
            List<string> branchList = new List<string>();
            // Only ZS needs every branch up front, because its rows may name the branch ALL, which
            // expands to all of them. Branches are picked by code length. With branch_no "01",
            // every two-character code is loaded, and defbranchlist ends as a pipe list with a
            // trailing pipe, such as "01|02|".
            if (sheet_flag.ToUpper() == "ZS")
            {
                sql = "select branch_no from t_bd_branch_info where len(branch_no) = " + branch_no.Length;
                dt = GVar.DesHelper.GetData(sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newbranchno = SISString.TryStr(dr["branch_no"]).Trim();
                        branchList.Add(newbranchno);//列表
                        if (defbranchlist == "")
                        {
                            defbranchlist = newbranchno;
                        }
                        else
                        {
                            defbranchlist = defbranchlist + "|" + newbranchno;
                        }
                    }
                    defbranchlist += "|";//默认格式 0004|0030
                }
            }
            //获取促销单列表
            List<string> sheetnolist = new List<string>();
            {
            // Copies the rows into a detached table with the same schema so that DataTable.Select
            // can later pull one sheet's rows by key. Reading drs[0] means an empty array throws
            // at this point, before anything is converted.
            DataTable cloneDt = drs[0].Table.Clone();
            foreach (DataRow dr in drs)
            {
                cloneDt.Rows.Add(dr.ItemArray);
            }
            // Collects the distinct trimmed sheet keys in first-seen order; each key becomes one
            // plan. For PU rows, GetRmSpecPrice extends the key with special_type and item_no
            // after '^' separators. Each category or brand code of a PU sheet therefore becomes a
            // plan of its own.
            foreach (DataRow dr in drs)
            {
                string sheetno = SISString.TryStr(dr["other3"]).Trim();
                if (!sheetnolist.Contains(sheetno))
                {
                    sheetnolist.Add(sheetno);
                }
            }
                // Maps the incoming flag to the plan rule number and range flag. PS and PV share
                // rule PS and are told apart later by sheet_flag itself. PK becomes rule PE, which
                // has no rule-specific branch below, so its lines get only ITEM, R and the
                // optional DR line. PU leaves ranflag unset here because it is chosen per row from
                // special_type.
                if (sheet_flag == "PS" || sheet_flag=="PV")//原来时间促销跟常规促销合并成一张单
                {
                    ruleno = "PS";
                    ranflag = "I";
                }
                else if (sheet_flag == "PE")
                {
                    ruleno = "PT";
                    ranflag = "I";
                }
                else if (sheet_flag == "PK")
                {
                    ruleno = "PE";
                    ranflag = "I";
                }
                else if (sheet_flag == "PN")
                {
                    ruleno = "PQ";
                    ranflag = "I";
                    // For PN, the plan's Multiple_Flag comes from system variable
                    // pos_pn_only_more, with "0" as the fallback when the query yields nothing.
                    // The value reaches the master only when ruleno is PQ, which is exactly the PN
                    // case.
                    sql = "select sys_var_value from t_sys_system where sys_var_id='pos_pn_only_more'";
                    Multiple_Flag = SISString.TryStr(GVar.DesHelper.GetSingle(sql), "0");//默认是不叠加，但是这里pn迁移过去的话，意味着只支持多条规则的促销赠送了
                }
                else if (sheet_flag == "PG")
                {
                    ruleno = "PG";
                    ranflag = "I";
                }
                else if (sheet_flag == "ZS")
                {
                    ruleno = "FG";
                    ranflag = "I";//又搞个zs出来。。。有的说要转成fg，有的说要转成PG，没办法呀，那就给选择好了
                }
                else if (sheet_flag == "PU")
                {
                    ruleno = "DD";//应用供应商折扣
                    //范围方式的判断---类别品牌都有，要分开逻辑
                 //FD 按类别供应商折扣
                 //FF 按品牌供应商折扣
                }
                //数据转换开始
                t_pub_plan_master master = null;
                // master and the five lists live across all sheets. Each sheet path creates a new
                // master and clears the lists before filling them, and the end of the iteration
                // passes them to SaveConvertProm.
                List<t_pub_plan_detail> detailList = new List<t_pub_plan_detail>();
                List<t_pub_plan_detail_b> detail_bList = new List<t_pub_plan_detail_b>();
                List<t_pub_plan_branch> branchPlanList = new List<t_pub_plan_branch>();
                List<t_pub_plan_sendext> extList = new List<t_pub_plan_sendext>();
                List<t_pub_plan_flow> flowList = new List<t_pub_plan_flow>();
                //一个pc单一个方案
                foreach (string sheetno in sheetnolist)
                {
                    //获取操作人员信息
                    // A PU key is "sheet^special_type^code"; the sheet number comes first.
                    DataTable dtOperInfo = GetSheetOperInfo(sheetno.Split('^')[0]);
                    // Operator and confirmer default to "1001", and both dates default to the
                    // current time. When the price-flow master returns rows for the sheet number,
                    // the last row read wins. The same now also serves as the fallback for every
                    // date of this sheet that cannot be parsed.
                    string operid = "1001";
                    string confirmman = "1001";
                    DateTime now = DateTime.Now;
                    DateTime operdate = now;
                    DateTime workdate = now;
                    if (dtOperInfo != null && dtOperInfo.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtOperInfo.Rows)
                        {
                            operid = SISString.TryStr(dr["oper_id"]).Trim();
                            confirmman = SISString.TryStr(dr["confirm_man"]).Trim();
                            operdate = SISString.TryDateTime(dr["oper_date"],now);
                            workdate = SISString.TryDateTime(dr["work_date"], now);
                        }
                    }
                    else
                    {
                        confirmman = "1001";
                        operid = "1001";
                        operdate= now;
                        workdate = now;
                    }
                    // Price-type flags. Rows of the same item, one per branch, are folded into a
                    // single plan line. The plan's branches are the distinct branch_no values
                    // found in the sheet's rows.
                    if (sheet_flag == "PS" || sheet_flag == "PE"||sheet_flag=="PK"||sheet_flag=="PN"||sheet_flag=="PG" || sheet_flag == "PV")
                    {
                        // SqlStr doubles single quotes, which the DataTable filter syntax needs
                        // inside a quoted literal just as T-SQL does. The key was taken from these
                        // same rows, and drs2[0] below relies on at least one row coming back.
                        DataRow[] drs2 = cloneDt.Select("other3 ='" + SqlStr(sheetno) + "'");
                        cardlimit = "";
                        planno = "";
                        if (drs2.Length >= 0)
                        {
                            // sheetNums is raised before the plan number is drawn and before
                            // saving. If the method returns early after this point, the count
                            // includes the sheet that failed.
                            sheetNums += 1;
                            master = new t_pub_plan_master();
                            //detailList, detail_bList, extList, flowList 清空
                            detailList.Clear();
                            detail_bList.Clear();
                            branchPlanList.Clear();
                            extList.Clear();
                            flowList.Clear();
                            //获取促销单里面的商品信息
                            DataTable dt2 = drs2[0].Table.Clone();
                            //获取分店列表 
                            branchList.Clear();
                            // Folding pass. The first row of each item_no is copied into dt2, and
                            // later rows of that item only add their branch code. Per-line values
                            // such as price, dates and quantities therefore come from the item's
                            // first row in sheet order.
                            foreach (DataRow dr in drs2)
                            {
                                string itemno = SISString.TryStr(dr["item_no"]).Trim();
                                string branchno = SISString.TryStr(dr["branch_no"]).Trim();
                                decimal buyqty = SISString.TryDec(dr["sale_qty"], 0);//购买数量
                                decimal limitedqty = SISString.TryDec(dr["limited_qty"], 0);//限购数量,不是多门店阶梯折扣的时候，限购数量都没有
                                string iflmt = SISString.TryStr(dr["other1"]).Trim();//多门店促销中，1表示限购量，0表示增值奖励量
                                DataRow[] drs3 = dt2.Select("item_no='" + SqlStr(itemno) + "'");
                                if (drs3 == null || drs3.Length == 0)
                                {
                                    dt2.Rows.Add(dr.ItemArray);//当一个促销单里面有一个商品有多门店的时候，只需一个商品信息
                                }
                                if (!branchList.Contains(branchno))
                                {
                                    branchList.Add(branchno);
                                }
                                // cardlimit is decided from the sheet's first row and never
                                // revisited once set. For flag PS: sale_qty 2 gives "2"; sale_qty
                                // 0 with limited_qty 5 gives "7"; limited_qty 0, or 9999 and
                                // above, gives "0". For PV, a positive limited_qty gives "3" when
                                // other1 is "1", otherwise "7"; a non-positive one gives "0".
                                // Every other rule gets "0".
                                if (cardlimit == "")
                                {
                                    if (ruleno == "PS")
                                    {
                                        if (sheet_flag == "PS")//特价促销
                                        {
                                            if (buyqty > 0)
                                            {
                                                cardlimit = "2";
                                            }
                                            //至少一到三成了  
                                            else if (limitedqty > 0 && limitedqty<9999)
                                            {
                                                //后面需要根据other1判断是限购还是增值奖励量
                                                cardlimit = "7";
                                            }
                                            else
                                            {
                                                cardlimit = "0";
                                            }
                                        }
                                        else//多买多折
                                        {
                                            if (limitedqty > 0)
                                            {
                                                if (iflmt == "1")//限量
                                                {
                                                    cardlimit = "3";
                                                }
                                                else
                                                {
                                                    cardlimit = "7";
                                                }
                                            }
                                            else
                                            {
                                                cardlimit = "0";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        cardlimit = "0";
                                    }
                                }
                            }
                            // PG lines are sorted by their group in other1, so the items of one
                            // group sit next to each other and receive consecutive ITEM, G and T
                            // numbers. SortByCol returns a new sorted table that replaces dt2.
                            if (ruleno == "PG")
                            {
                                dt2 = SortByCol(dt2, "other1");//先进行商品分组
                            }
                            //生成促销方案单号
                            planno =GetPlanNo(branch_no);
                            // GetPlanNo reads t_pub_plan_master, which already contains the
                            // previous sheet's plan because it was committed at the end of its
                            // iteration, so the counter moves on. An empty number stops the whole
                            // conversion with a message, and earlier plans stay saved.
                            if (planno=="")
                            {
                                errMsg = "转换" + sheet_name + " 出错：获取新通用促销方案单号失败！";
                                return;
                            }
                            // Rebuilds defbranchlist from this sheet's branches only, for example
                            // "0004|0030|", and adds one branch record per code. Every flow row of
                            // the plan uses this string as its branch_no.
                            defbranchlist = "";
                            //先完善branchlist流水表那的值
                            foreach (string newbranchno in branchList)
                            {
                                t_pub_plan_branch pl = new t_pub_plan_branch();
                                pl.plan_no = planno;
                                pl.branch_no = newbranchno;
                                branchPlanList.Add(pl);
                                if (defbranchlist == "")
                                {
                                    defbranchlist = newbranchno;
                                }
                                else
                                {
                                    defbranchlist = defbranchlist + "|" + newbranchno;
                                }
                            }
                            defbranchlist += "|";//默认格式 0004|0030
                            // A plan for a single branch stores that code as its operating branch.
                            // Any larger set of branches gets the fixed multi-branch label
                            // instead.
                            if (branchList.Count == 1)
                            {
                                master.oper_branch = branchList[0];
                            }
                            else
                            {
                                master.oper_branch = "多门店";
                            }
                            // Multiple_Flag is assigned only for rule PQ. For other rules this
                            // code leaves the field unset.
                            if (ruleno == "PQ")
                            {
                                master.Multiple_Flag = Multiple_Flag;
                            }
                            // Line counters. rowId marks the first line, which fills the master.
                            // For non-PG rules rowId2 numbers the plan rows 1, 2, 3 and rowId3
                            // stays 1, so every line gets ITEM1, R1 and DR1 on its own row. For PG
                            // all lines share row_id 1 and rowId3 numbers them instead: three
                            // items give ITEM1, ITEM2 and ITEM3 with matching R, G, T and DR
                            // suffixes.
                            int rowId = 0;
                            int rowId2 = 0;
                            int rowId3 = 0;
                            foreach (DataRow dr in dt2.Rows)
                            {
                                string itemno = SISString.TryStr(dr["item_no"]).Trim();
                                decimal oldprice = SISString.TryDec(dr["old_price"],0);
                                decimal pp = SISString.TryDec(dr["spe_price"],0);//特价
                                decimal disRate = SISString.TryDec(dr["discount"],0);
                                decimal buyqty = SISString.TryDec(dr["sale_qty"],0);//购买数量
                                decimal limitedqty = SISString.TryDec(dr["limited_qty"],0);//限购数量,不是多门店阶梯折扣的时候，限购数量都没有
                                // Start and end are widened to whole days by keeping the date part
                                // and replacing the time with 00:00:00 and 23:59:59. A value that
                                // cannot be parsed falls back to now, both before and after the
                                // reformatting.
                                DateTime startdate = SISString.TryDateTime(SISString.TryDateTime(dr["start_date"],now).ToString("yyyy-MM-dd") + " 00:00:00",now);
                                DateTime enddate = SISString.TryDateTime(SISString.TryDateTime(dr["end_date"],now).ToString("yyyy-MM-dd") + " 23:59:59",now);
                                string begintime = SISString.TryStr(dr["begin_time"]).Trim();
                                string endtime = SISString.TryStr(dr["end_time"]).Trim();
                                string week = SISString.TryStr(dr["week"]).Trim();
                                string other3 = SISString.TryStr(dr["other3"]).Trim();//促销单号
                                string iflmt = SISString.TryStr(dr["other1"]).Trim();//多门店促销中，1表示限购量，0表示增值奖励量
                                string giftqty = SISString.TryStr(dr["gift_qty"]).Trim();//兑换券批次号
                                //促销单号
                                rowId += 1;
                                rowId2 += 1;
                                if (ruleno == "PG")
                                {
                                    rowId2 = 1;
                                    rowId3 += 1;
                                }
                                else
                                {
                                    rowId3 = 1;
                                }
                                // The master is filled from the first line only, so dates, week
                                // and times on later lines of the same sheet do not change it.
                                if (rowId == 1)//第一行商品
                                {
                                    master.plan_no = planno;
                                    master.rule_no = ruleno;
                                    master.range_flag = ranflag;//按单品折扣
                                    master.begin_date = startdate;
                                    master.end_date = enddate;
                                    master.vip_type = "无";
                                    // PV takes vip_type from gift_qty, storing "%" as "Y". It
                                    // switches the time window on only when the range is not the
                                    // whole day from 00:00:00 to 23:59:59.
                                    if (sheet_flag == "PV")
                                    {
                                        if (giftqty == "%")
                                        {
                                            giftqty = "Y";
                                        }
                                        master.vip_type = giftqty;
                                        if (begintime != "00:00:00" || endtime != "23:59:59")
                                        {
                                            master.time_begin = begintime;
                                            master.time_end = endtime;
                                            master.is_time = "1";
                                        }
                                    }
                                    master.week = week;
                                    master.approve_flag = "1";
                                    master.confirm_man = confirmman;
                                    master.confirm_date = workdate;
                                    // plan_memo records the source key, and each flow row copies
                                    // it as plan_desc. That is why the master must be filled on
                                    // the first line, before any flow row is created.
                                    master.plan_memo = "原促销单号：" + other3;
                                    master.plan_name = sheet_name;
                                    master.oper_man = operid;
                                    master.oper_date = operdate;
                                    master.card_limit = cardlimit;
                                    // is_time ends as "1" only when the PV window was set just
                                    // above; a null or any other value becomes "0".
                                    if (string.IsNullOrEmpty(master.is_time) || master.is_time != "1")
                                    {
                                        master.is_time = "0";
                                    }
                                }
                                // Every line gets an ITEM parameter holding the item code and an R
                                // parameter holding the special price with two decimals. For
                                // example, 12.5 is written as "12.50".
                                t_pub_plan_detail pd1 = new t_pub_plan_detail();
                                pd1.plan_no = planno;
                                pd1.row_id = rowId2;
                                pd1.rule_para = "ITEM" + rowId3;
                                pd1.rule_val = itemno;
                                detailList.Add(pd1);

                                t_pub_plan_detail pd2 = new t_pub_plan_detail();
                                pd2.plan_no = planno;
                                pd2.row_id = rowId2;
                                pd2.rule_para = "R" + rowId3;
                                pd2.rule_val = pp.ToString("#0.00");
                                detailList.Add(pd2);
                                // For rule PS, T1 holds sale_qty when it is positive. Otherwise it
                                // holds limited_qty when that lies strictly between 0 and 9999,
                                // and otherwise it is empty. The same order of checks fills
                                // pdb1.limit_qty further down, and the flow rows copy that limit.
                                if (ruleno == "PS")
                                {
                                    //限定量
                                    t_pub_plan_detail pd3 = new t_pub_plan_detail();
                                    pd3.plan_no = planno;
                                    pd3.row_id = rowId2;
                                    pd3.rule_para = "T1";

                                    if (buyqty > 0)//普通特价促销
                                    {
                                        pd3.rule_val = buyqty.ToString("#0.00");
                                    }
                                    else if (limitedqty>0 && limitedqty<9999)
                                    {
                                        pd3.rule_val = limitedqty.ToString("#0.00");
                                    }
                                    else
                                    {
                                        pd3.rule_val = "";
                                    }
                                    detailList.Add(pd3);
                                }
                                else if (ruleno == "PT")
                                {
                                    // Rule PT adds the line's begin and end times as T1 and T2. It
                                    // adds VLIM1 with a positive sale_qty, or an empty value
                                    // otherwise.
                                    t_pub_plan_detail pd3 = new t_pub_plan_detail();
                                    pd3.plan_no = planno;
                                    pd3.row_id = rowId2;
                                    pd3.rule_para = "T1";
                                    pd3.rule_val = begintime;
                                    detailList.Add(pd3);
                                    t_pub_plan_detail pd4 = new t_pub_plan_detail();
                                    pd4.plan_no = planno;
                                    pd4.row_id = rowId2;
                                    pd4.rule_para = "T2";
                                    pd4.rule_val = endtime;
                                    detailList.Add(pd4);
                                    //限定量
                                    t_pub_plan_detail pd5 = new t_pub_plan_detail();
                                    pd5.plan_no = planno;
                                    pd5.row_id = rowId2;
                                    pd5.rule_para = "VLIM1";

                                    if (buyqty > 0)
                                    {
                                        pd5.rule_val = buyqty.ToString("#0.00");
                                    }
                                    else
                                    {
                                        pd5.rule_val = "";
                                    }
                                    detailList.Add(pd5);
                                }
                                else if (ruleno == "PQ")
                                {
                                    // Rule PQ stores a positive sale_qty as T1, or an empty value
                                    // otherwise. The same quantity, or 0, goes to pdb1.extvalue
                                    // and then to the flow row's amt.
                                    t_pub_plan_detail pd3 = new t_pub_plan_detail();
                                    pd3.plan_no = planno;
                                    pd3.row_id = rowId2;
                                    pd3.rule_para = "T1";
                                    if (buyqty > 0)
                                    {
                                        pd3.rule_val = buyqty.ToString("#0.00");
                                    }
                                    else
                                    {
                                        pd3.rule_val = "";
                                    }
                                    detailList.Add(pd3);
                                }
                                else if (ruleno == "PG")
                                {
                                    // Rule PG writes the group code from other1 as G<n> and the
                                    // quantity as T<n>. When sale_qty is not positive, T<n> is
                                    // "1". Here n is the line's position after the group sort.
                                    t_pub_plan_detail pd5 = new t_pub_plan_detail();
                                    pd5.plan_no = planno;
                                    pd5.row_id = rowId2;
                                    pd5.rule_para = "G" + rowId3;
                                    pd5.rule_val = iflmt;
                                    detailList.Add(pd5);
                                    t_pub_plan_detail pd3 = new t_pub_plan_detail();
                                    pd3.plan_no = planno;
                                    pd3.row_id = rowId2;
                                    pd3.rule_para = "T" + rowId3;
                                    if (buyqty> 0)
                                    {
                                        pd3.rule_val = buyqty.ToString("#0.00");
                                    }
                                    else
                                    {
                                        pd3.rule_val = "1";
                                    }
                                    detailList.Add(pd3);
                                }
                                //折扣率
                                if (disRate > 0)
                                {
                                    // A DR line is added only for a positive discount. Its value
                                    // is the decimal's unformatted text, so it keeps the scale the
                                    // value was read with rather than the two-decimal format used
                                    // for prices.
                                    t_pub_plan_detail pd7 = new t_pub_plan_detail();
                                    pd7.plan_no = planno;
                                    pd7.row_id = rowId2;
                                    pd7.rule_para = "DR" + rowId3;
                                    pd7.rule_val = disRate.ToString();
                                    detailList.Add(pd7);
                                }
                                //t_pub_plan_detail_b商品明细数据
                                t_pub_plan_detail_b pdb1 = new t_pub_plan_detail_b();
                                // detail_b gets one row per line with the special price as value.
                                // The rule decides which of limit_qty, extvalue, begin/end time
                                // and group_id is filled, mirroring the detail lines above. num1
                                // carries the discount even when it is zero.
                                pdb1.plan_no = planno;
                                pdb1.row_id = rowId2;
                                pdb1.item_no = itemno;//商品条码	
                                pdb1.range_flag = ranflag;
                                pdb1.value = pp;//活动价
                                if (ruleno == "PS")
                                {
                                    if (buyqty > 0)//普通特价促销
                                    {
                                        pdb1.limit_qty = buyqty;
                                    }
                                    else if(limitedqty > 0&&limitedqty<9999)
                                    {
                                        pdb1.limit_qty = limitedqty;
                                    }
                                    else
                                    {
                                        pdb1.limit_qty = 0;
                                    }
                                }
                                else if (ruleno == "PT")
                                {
                                    if (buyqty > 0)
                                    {
                                        pdb1.limit_qty = buyqty;
                                    }
                                    else
                                    {
                                        pdb1.limit_qty = 0;
                                    }
                                    pdb1.begin_time = begintime;
                                    pdb1.end_time = endtime;
                                }
                                else if (ruleno == "PQ")
                                {
                                    if (buyqty > 0)
                                    {
                                        pdb1.extvalue = buyqty;
                                    }
                                    else
                                    {
                                        pdb1.extvalue = 0;
                                    }
                                }
                                else if (ruleno == "PG")
                                {
                                    pdb1.group_id = iflmt;
                                    if (buyqty > 0)
                                    {
                                        pdb1.extvalue = buyqty;
                                    }
                                    else
                                    {
                                        pdb1.extvalue = 0;
                                    }
                                }
                                pdb1.num1 = disRate;
                                detail_bList.Add(pdb1);


                                // One flow row per line. rule_no joins the rule and range flag,
                                // for example "PSI". branch_no is the pipe list built above. price
                                // and sale_price hold the special price and the old price, and
                                // limit and limit_vip both copy pdb1.limit_qty.
                                t_pub_plan_flow fl = new t_pub_plan_flow();
                                fl.plan_no = planno;
                                fl.plan_name = sheet_name;
                                fl.plan_desc = master.plan_memo;
                                fl.rule_no = ruleno + ranflag;
                                fl.vip_type = "无";
                                fl.begin_date = startdate;
                                fl.end_date = enddate;
                                fl.begin_time = begintime;
                                fl.end_time = endtime;
                                fl.week = week;
                                fl.item_no = itemno;
                                fl.branch_no = defbranchlist;
                                fl.price = pp;
                                fl.sale_price = oldprice;
                                if (ruleno == "PQ")
                                {
                                    fl.amt = pdb1.extvalue;
                                }
                                else if (ruleno == "PG")
                                {
                                    // For PG the group code from other1 is parsed as an integer,
                                    // with 0 passed as the fallback.
                                    fl.group_no= SISString.TryInt(iflmt, 0);
                                }
                                fl.limit = pdb1.limit_qty;
                                fl.limit_vip = pdb1.limit_qty;
                                flowList.Add(fl);
                            }
                        }
                    }
                    //换赠
                    else if (sheet_flag == "ZS")
                    {
                        // ZS sheets: every source row becomes its own plan row, with no folding by
                        // item. The plan branches come from each row's branch_no, and ALL expands
                        // to the branch list loaded at the start of the method.
                        DataRow[] drs2 = cloneDt.Select("other3 ='" + SqlStr(sheetno) + "'");
                        cardlimit = "";
                        planno = "";
                        if (drs2.Length >= 0)
                        {
                            sheetNums += 1;
                            master = new t_pub_plan_master();
                            //detailList, detail_bList, extList, flowList 清空
                            detailList.Clear();
                            detail_bList.Clear();
                            branchPlanList.Clear();
                            extList.Clear();
                            flowList.Clear();
                            //获取促销单里面的商品信息
                            DataTable dt2 = drs2[0].Table.Clone();
                            foreach (DataRow dr in drs2)
                            {
                                dt2.Rows.Add(dr.ItemArray);
                            }
                            //生成促销方案单号
                            planno = GetPlanNo(branch_no);
                            if (planno == "")
                            {
                                errMsg = "转换" + sheet_name + " 出错：获取新通用促销方案单号失败！";
                                return;
                            }
                            // branchList here is the full list loaded at the start, since ZS never
                            // clears it. This choice is overwritten on the first row below by that
                            // row's branch_no in upper case.
                            if (branchList.Count == 1)
                            {
                                master.oper_branch = branchList[0];
                            }
                            else
                            {
                                master.oper_branch = "多门店";
                            }
                            if (ruleno == "PQ")
                            {
                                master.Multiple_Flag = Multiple_Flag;
                            }
                            int rowId2 = 0;
                            int rowId3 = 0;
                            foreach (DataRow dr in dt2.Rows)
                            {
                                string itemno = SISString.TryStr(dr["item_no"]).Trim();
                                string branchno = SISString.TryStr(dr["branch_no"]).Trim();
                                decimal buyqty = SISString.TryDec(dr["sale_qty"], 0);//购买数量
                                // ZS plans run over the gift dates rather than start_date and
                                // end_date, widened to whole days in the same way as the other
                                // flags.
                                DateTime startdate = SISString.TryDateTime(SISString.TryDateTime(dr["gift_startdate"], now).ToString("yyyy-MM-dd") + " 00:00:00", now);
                                DateTime enddate = SISString.TryDateTime(SISString.TryDateTime(dr["gift_enddate"], now).ToString("yyyy-MM-dd") + " 23:59:59", now);
                                string week = SISString.TryStr(dr["week"]).Trim();
                                string other3 = SISString.TryStr(dr["other3"]).Trim();//促销单号
                                string item_gift = SISString.TryStr(dr["gift_item"]).Trim();//赠品条码列表
                                string gift_qty = SISString.TryStr(dr["gift_qty"]).Trim();//赠品赠送数量列表
                                //促销单号
                                rowId2 += 1;
                                // The master comes from the first row. For ZS, Multiple_Flag is
                                // fixed at "1", and oper_branch is that row's branch code (ALL
                                // when it says so).
                                if (rowId2 == 1)//第一行商品
                                {
                                    master.plan_no = planno;
                                    master.rule_no = ruleno;
                                    master.range_flag = ranflag;//按单品折扣
                                    master.begin_date = startdate;
                                    master.end_date = enddate;
                                    master.vip_type = "无";
                                    master.week = week;
                                    master.approve_flag = "1";
                                    master.confirm_man = confirmman;
                                    master.confirm_date = workdate;
                                    master.plan_memo = "原促销单号：" + other3;
                                    master.plan_name = sheet_name;
                                    master.oper_man = operid;
                                    master.oper_date = operdate;
                                    master.card_limit = cardlimit;
                                    master.oper_branch = branchno.ToUpper();//特殊处理
                                    master.Multiple_Flag = "1";
                                }
                                //branch_no要进行处理，不是记录0008 还需要多记录条数
                                if (branchno.ToUpper() == "ALL")
                                {
                                    // ALL adds one branch record per loaded branch; any other code
                                    // adds a single record for that code.
                                    foreach (string newalbranchno in branchList)
                                    {
                                        t_pub_plan_branch pl = new t_pub_plan_branch();
                                        pl.plan_no = planno;
                                        pl.branch_no = newalbranchno;
                                        branchPlanList.Add(pl);
                                    }
                                }
                                else
                                {
                                    t_pub_plan_branch pl = new t_pub_plan_branch();
                                    pl.plan_no = planno;
                                    pl.branch_no = branchno;
                                    branchPlanList.Add(pl);
                                }
                                // Each row gets ITEM1 with the bought item and T1 with the
                                // quantity in two decimals, plus empty T2 and VLIM1 lines, all
                                // under the row's own row_id.
                                t_pub_plan_detail pd1 = new t_pub_plan_detail();
                                pd1.plan_no = planno;
                                pd1.row_id = rowId2;
                                pd1.rule_para = "ITEM1";
                                pd1.rule_val = itemno;
                                detailList.Add(pd1);

                                t_pub_plan_detail pd2 = new t_pub_plan_detail();
                                pd2.plan_no = planno;
                                pd2.row_id = rowId2;
                                pd2.rule_para = "T1";
                                pd2.rule_val = buyqty.ToString("#0.00");
                                detailList.Add(pd2);

                                t_pub_plan_detail pd3 = new t_pub_plan_detail();
                                pd3.plan_no = planno;
                                pd3.row_id = rowId2;
                                pd3.rule_para = "T2";
                                pd3.rule_val = "";
                                detailList.Add(pd3);
                                t_pub_plan_detail pd4 = new t_pub_plan_detail();
                                pd4.plan_no = planno;
                                pd4.row_id = rowId2;
                                pd4.rule_para = "VLIM1";
                                pd4.rule_val = "";
                                detailList.Add(pd4);

                                //赠品需要分开
                                item_gift = item_gift + "/";
                                // Gift codes and gift quantities are slash lists paired by
                                // position. A slash is appended to both before splitting, so "A/B"
                                // splits into three parts, the last one empty. The part counts are
                                // compared after that. A mismatch, such as two codes against one
                                // quantity, sets errMsg and returns before this sheet is saved;
                                // earlier sheets stay committed.
                                gift_qty = gift_qty + "/";
                                string[] item_list = item_gift.Split('/');
                                string[] gift_qty_list = gift_qty.Split('/');
                                if(item_list.Length!=gift_qty_list.Length)
                                {
                                    errMsg = "转换失败：促销单 " + other3 + " 赠品列表数量与赠送数量列表数量不一致！";
                                    return;
                                }
                                // Each non-empty gift code adds a BARCODE line and an R line with
                                // its quantity. rowId3 is not reset between rows, so the numbering
                                // runs on through the whole sheet. A first row with two gifts
                                // gives BARCODE1 and BARCODE2, and a second row's gift gives
                                // BARCODE3.
                                for (int i = 0; i < item_list.Length; i++)
                                {
                                    string item_gift_str = SISString.Str2Str(item_list[i]).Trim();
                                    if (item_gift_str.Length > 0)
                                    {
                                        rowId3 += 1;
                                        t_pub_plan_detail pdex1 = new t_pub_plan_detail();
                                        pdex1.plan_no = planno;
                                        pdex1.row_id = rowId2;
                                        pdex1.rule_para = "BARCODE" + rowId3;
                                        pdex1.rule_val = item_gift_str;
                                        detailList.Add(pdex1);

                                        t_pub_plan_detail pdex2 = new t_pub_plan_detail();
                                        pdex2.plan_no = planno;
                                        pdex2.row_id = rowId2;
                                        pdex2.rule_para = "R" + rowId3;
                                        pdex2.rule_val = SISString.Str2Str(gift_qty_list[i]).Trim();
                                        detailList.Add(pdex2);
                                    }
                                }

                                //单品数据
                                t_pub_plan_detail_b pdb1 = new t_pub_plan_detail_b();
                                // detail_b stores the bought quantity as value for the row's
                                // trigger item.
                                pdb1.plan_no = planno;
                                pdb1.row_id = rowId2;
                                pdb1.item_no = itemno;//商品条码	
                                pdb1.range_flag = ranflag;
                                pdb1.value = buyqty;
                                detail_bList.Add(pdb1);
                                //复制促销满赠跟换赠的时候，可用促销流水里面的mix_qty赠品总数量，item_no赠品条码--注意1个商品多个兑换券的情况
                                t_pub_plan_flow fl = new t_pub_plan_flow();
                                // The flow row records the trigger item, with the quantity as amt
                                // and sale_price 0. Its branch_no is the full pipe list for ALL,
                                // or the row's own code otherwise.
                                fl.plan_no = planno;
                                fl.plan_name = sheet_name;
                                fl.plan_desc = master.plan_memo;
                                fl.rule_no = ruleno + ranflag;
                                fl.vip_type = "无";
                                fl.begin_date = startdate;
                                fl.end_date = enddate;
                                fl.week = week;
                                fl.item_no = itemno;
                                if (branchno.ToUpper() == "ALL")
                                {
                                    fl.branch_no = defbranchlist;
                                }
                                else
                                {
                                    fl.branch_no = branchno;
                                }
                                fl.amt = buyqty;
                                fl.sale_price = 0;
                                flowList.Add(fl);
                                //个性化赠品送商品明细
                                for (int i = 0; i < item_list.Length; i++)
                                {
                                    // A second pass over the same gift lists writes one sendext
                                    // row per non-empty gift code, flagged "I". The quantity is
                                    // parsed by SISString.TryInt with 0 as its fallback.
                                    string item_gift_str = SISString.Str2Str(item_list[i]).Trim();
                                    if (item_gift_str.Length > 0)
                                    {
                                        //赠品流水
                                        t_pub_plan_sendext ex = new t_pub_plan_sendext();
                                        ex.plan_no = planno;
                                        ex.row_id = rowId2;
                                        ex.item_no = item_gift_str;
                                        ex.item_flag = "I";
                                        ex.qty = SISString.TryInt(SISString.Str2Str(gift_qty_list[i]).Trim(),0);
                                        extList.Add(ex);
                                    }
                                }
                            }
                        }
                    }
                    else if (sheet_flag == "PU")
                    {
                        // PU sheets: discounts by category or brand. The key contains item_no, so
                        // all of this key's rows share one code. The folding below therefore
                        // leaves a single line, and branchList collects the branches that row
                        // appears in.
                        DataRow[] drs2 = cloneDt.Select("other3 ='" + SqlStr(sheetno) + "'");
                        cardlimit = "";
                        planno = "";
                        //范围方式的判断---类别品牌都有 ，需要单独处理数据
                        if (drs2.Length >= 0)
                        {
                            sheetNums += 1;
                            master = new t_pub_plan_master();
                            //detailList, detail_bList, extList, flowList 清空
                            detailList.Clear();
                            detail_bList.Clear();
                            branchPlanList.Clear();
                            extList.Clear();
                            flowList.Clear();
                            //获取促销单里面的商品信息
                            DataTable dt2 = drs2[0].Table.Clone();
                            //获取分店列表 
                            branchList.Clear();
                            // Same folding as the price-type path: the first row per code is kept,
                            // and distinct branches are gathered for the branch records and the
                            // pipe list.
                            foreach (DataRow dr in drs2)
                            {
                                string itemno = SISString.TryStr(dr["item_no"]).Trim();
                                string branchno = SISString.TryStr(dr["branch_no"]).Trim();
                            
                                DataRow[] drs3 = dt2.Select("item_no='" + SqlStr(itemno) + "'");
                                if (drs3 == null || drs3.Length == 0)
                                {
                                    dt2.Rows.Add(dr.ItemArray);//当一个促销单里面有一个商品有多门店的时候，只需一个商品信息
                                }
                                if (!branchList.Contains(branchno))
                                {
                                    branchList.Add(branchno);
                                }
                            }
                            //生成促销方案单号
                            planno = GetPlanNo(branch_no);
                            if (planno == "")
                            {
                                errMsg = "转换" + sheet_name + " 出错：获取新通用促销方案单号失败！";
                                return;
                            }
                            defbranchlist = "";
                            //先完善branchlist流水表那的值
                            foreach (string newbranchno in branchList)
                            {
                                t_pub_plan_branch pl = new t_pub_plan_branch();
                                pl.plan_no = planno;
                                pl.branch_no = newbranchno;
                                branchPlanList.Add(pl);
                                if (defbranchlist == "")
                                {
                                    defbranchlist = newbranchno;
                                }
                                else
                                {
                                    defbranchlist = defbranchlist + "|" + newbranchno;
                                }
                            }
                            defbranchlist += "|";//默认格式 0004|0030
                            if (branchList.Count == 1)
                            {
                                master.oper_branch = branchList[0];
                            }
                            else
                            {
                                master.oper_branch = "多门店";
                            }
                            int rowId = 0;
                            int rowId2 = 0;
                            foreach (DataRow dr in dt2.Rows)
                            {
                                string itemno = SISString.TryStr(dr["item_no"]).Trim();
                                decimal disRate = SISString.TryDec(dr["discount"], 0);
                                DateTime startdate = SISString.TryDateTime(SISString.TryDateTime(dr["start_date"], now).ToString("yyyy-MM-dd") + " 00:00:00", now);
                                DateTime enddate = SISString.TryDateTime(SISString.TryDateTime(dr["end_date"], now).ToString("yyyy-MM-dd") + " 23:59:59", now);
                                string begintime = SISString.TryStr(dr["begin_time"]).Trim();
                                string endtime = SISString.TryStr(dr["end_time"]).Trim();
                                string week = SISString.TryStr(dr["week"]).Trim();
                                string other3 = SISString.TryStr(dr["other3"]).Trim();//促销单号
                                string specialtype = SISString.TryStr(dr["special_type"]).Trim();//类别品牌标记
                                string vipList = SISString.TryStr(dr["gift_qty"]).Trim();//会员类型列表
                                // For the memo, a key with at least three '^' parts is cut back to
                                // the sheet number, and the code is appended in parentheses after
                                // a category or brand word. For example, key "PU0001^6^0012" gives
                                // "PU0001(类别0012)".
                                if(other3.IndexOf("^")>0)
                                {
                                    string[] oths = other3.Split('^');
                                    if(oths.Length>=3)
                                    {
                                        other3 = oths[0];
                                        if(specialtype=="6")
                                        {
                                            other3 =other3+ "(类别" + SISString.Str2Str(oths[2]) + ")";
                                        }
                                        else
                                        {
                                            other3 = other3 + "(品牌" + SISString.Str2Str(oths[2]) + ")";
                                        }
                                    }
                                }
                                // An empty, ALL or "%" member list is stored as the same no-member
                                // value the other paths use, on both the master and the flow row.
                                if (vipList == "" || vipList.ToUpper() == "ALL" || vipList == "%")
                                {
                                    vipList = "无";//ALL代表全部供应商会员委
                                }
                                //促销单号
                                rowId += 1;
                                rowId2 += 1;
                                // special_type "6" marks a category code: range C, parameter CLS1
                                // and a fixed category plan name. Any other value is treated as a
                                // brand: range B, BRAND1 and a fixed brand plan name. ranflag is
                                // reassigned per row, and the master takes the value from the
                                // first row.
                                if (specialtype == "6")
                                {
                                    ranflag = "C";
                                }
                                else
                                {
                                    ranflag = "B";
                                }
                                // Besides the common fields, the PU master takes vip_type from the
                                // member list and card_limit "0". Its time window is switched on
                                // only when begin and end are not the whole day.
                                if (rowId2 == 1)//第一行商品
                                {
                                    master.plan_no = planno;
                                    master.rule_no = ruleno;
                                    master.range_flag = ranflag;
                                    master.begin_date = startdate;
                                    master.end_date = enddate;
                                    master.vip_type = vipList;
                                    master.week = week;
                                    master.approve_flag = "1";
                                    master.confirm_man = confirmman;
                                    master.confirm_date = workdate;
                                    master.plan_memo = "原促销单号：" + other3;
                                    if (specialtype == "6")
                                    {
                                        master.plan_name = "类别折扣";
                                    }
                                    else
                                    {
                                        master.plan_name = "品牌折扣";
                                    }
                                    if (begintime != "00:00:00" || endtime != "23:59:59")
                                    {
                                        master.is_time = "1";
                                        master.time_begin = begintime;
                                        master.time_end = endtime;
                                    }
                                    master.oper_man = operid;
                                    master.oper_date = operdate;
                                    master.card_limit = "0";
                                    if (string.IsNullOrEmpty(master.is_time) || master.is_time != "1")
                                    {
                                        master.is_time = "0";
                                    }
                                }
                                // The category or brand code goes in CLS1 or BRAND1, and the
                                // discount, with two decimals, in R1. detail_b and the flow row
                                // carry the same code and rate, and the flow rule_no becomes DDC
                                // or DDB.
                                t_pub_plan_detail pd1 = new t_pub_plan_detail();
                                pd1.plan_no = planno;
                                pd1.row_id = rowId2;
                                if (specialtype == "6")
                                {
                                    pd1.rule_para = "CLS1";
                                }
                                else
                                {
                                    pd1.rule_para = "BRAND1";
                                }
                                pd1.rule_val = itemno;
                                detailList.Add(pd1);
                                t_pub_plan_detail pd2 = new t_pub_plan_detail();
                                pd2.plan_no = planno;
                                pd2.row_id = rowId2;
                                pd2.rule_para = "R1";
                                pd2.rule_val = disRate.ToString("#0.00");
                                detailList.Add(pd2);
                                //t_pub_plan_detail_b商品明细数据
                                t_pub_plan_detail_b pdb1 = new t_pub_plan_detail_b();
                                pdb1.plan_no = planno;
                                pdb1.row_id = rowId2;
                                pdb1.item_no = itemno;//类别或品牌编码
                                pdb1.range_flag = ranflag;
                                pdb1.value = disRate;
                                detail_bList.Add(pdb1);

                                t_pub_plan_flow fl = new t_pub_plan_flow();
                                fl.plan_no = planno;
                                fl.plan_name = sheet_name;
                                fl.plan_desc = master.plan_memo;
                                fl.rule_no = ruleno + ranflag;
                                fl.vip_type = vipList;
                                fl.begin_date = startdate;
                                fl.end_date = enddate;
                                fl.begin_time = begintime;
                                fl.end_time = endtime;
                                fl.week = week;
                                fl.item_no = itemno;
                                fl.branch_no = defbranchlist;
                                fl.rate = disRate;
                                flowList.Add(fl);
                            }
                        }
                    }
                    //保存数据
                    try
                    {
                         // Each sheet is saved in its own transaction. An exception becomes errMsg
                         // and stops the loop, so later sheets are not converted while earlier
                         // ones stay committed.
                         SaveConvertProm(master, detailList, detail_bList, branchPlanList, extList, flowList);
                    }
                    catch (Exception ex)
                    {
                        errMsg = "数据转换失败：" + ex.Message;
                        return;
                    }
                }
            }
        }

        //批量保存数据入库-事务
        private void SaveConvertProm(t_pub_plan_master master, List<t_pub_plan_detail> detailList, List<t_pub_plan_detail_b> detailList_b, List<t_pub_plan_branch> branchList, List<t_pub_plan_sendext> extList, List<t_pub_plan_flow> flowList)
        {
            // Writes one plan in one transaction, in this order: master, detail, branch, flow,
            // detail_b, then sendext rows. Any exception rolls back everything written for this
            // plan and is rethrown to the converter that called it.
            IDbTransaction tran = GVar.DesHelper.BeginSQLTrans();
            try
            {
                // The master insert is held back and sent just before the first detail batch, so
                // it reaches the database ahead of its detail rows. insertSql is emptied once
                // sent, so the master is inserted exactly once however many batches follow.
                string insertSql = GetInsertSql(master, 0);
                SqlParameter[] pm = GetInsertParamete(master, 0);
                List<SqlParameter> pList = new List<SqlParameter>();
                // index gives each entity's parameters a distinct suffix (@plan_no_1, @plan_no_2,
                // and so on), so many INSERT statements can share one command text joined by line
                // breaks.
                int index = 1;
                int parameCount = 0;
                string insertDetailSql = "";
                foreach (t_pub_plan_detail detail in detailList)
                {
                    insertDetailSql += GetInsertSql(detail, index) + "\r\n";
                    foreach (SqlParameter newpm in GetInsertParamete(detail, index))
                    {
                        pList.Add(newpm);
                        parameCount++;
                    }
                    index += 1;
                    // A batch is sent once it reaches 1500 parameters, which keeps each command
                    // below the 2100-parameter limit SQL Server sets per request. Detail rows
                    // carry 4 parameters, so a batch goes out every 375 rows. The counter and
                    // lists restart, but index keeps growing, so the names stay distinct anyway.
                    if (parameCount >= 1500) //参数的个数不能够大于2000
                    {
                        if (!string.IsNullOrEmpty(insertSql))
                        {
                            GVar.DesHelper.ExecuteSql(insertSql, pm, tran);
                        }
                        GVar.DesHelper.ExecuteSqlEx(insertDetailSql, pList, tran);
                        insertSql = string.Empty;
                        insertDetailSql = string.Empty;
                        pList.Clear();
                        parameCount = 0;
                    }
                }
                // Sends whatever remains. That is the master if no batch went out yet (fewer than
                // 375 detail rows, including none), then any leftover detail statements.
                if (!string.IsNullOrEmpty(insertSql))
                {
                    GVar.DesHelper.ExecuteSql(insertSql, pm, tran);
                }
                if (!string.IsNullOrEmpty(insertDetailSql))
                {
                    GVar.DesHelper.ExecuteSqlEx(insertDetailSql, pList, tran);
                }
                //第二个表单
                List<SqlParameter> pList1 = new List<SqlParameter>();
                // The other four tables follow the same pattern. index restarts at 1 for each
                // table, which is fine because every batch is sent as a separate command.
                index = 1;
                parameCount = 0;
                string insertBranchSql = "";
                foreach (t_pub_plan_branch branch in branchList)
                {
                    insertBranchSql += GetInsertSql(branch, index) + "\r\n";
                    foreach (SqlParameter newpm in GetInsertParamete(branch, index))
                    {
                        pList1.Add(newpm);
                        parameCount++;
                    }
                    index += 1;
                    if (parameCount >= 1500) //参数的个数不能够大于2000
                    {
                        GVar.DesHelper.ExecuteSqlEx(insertBranchSql, pList1, tran);
                        insertBranchSql = string.Empty;
                        pList1.Clear();
                        parameCount = 0;
                    }
                }
                if (!string.IsNullOrEmpty(insertBranchSql))
                {
                    GVar.DesHelper.ExecuteSqlEx(insertBranchSql, pList1, tran);
                }
                //第三个表单
                List<SqlParameter> pList2 = new List<SqlParameter>();
                index = 1;
                parameCount = 0;
                string insertFlowSql = "";
                // Flow rows carry 24 parameters each, so the first flush comes at the 63rd row,
                // with 1512 parameters.
                foreach (t_pub_plan_flow flow in flowList)
                {
                    insertFlowSql += GetInsertSql(flow, index) + "\r\n";
                    foreach (SqlParameter newpm in GetInsertParamete(flow, index))
                    {
                        pList2.Add(newpm);
                        parameCount++;
                    }
                    index += 1;
                    if (parameCount >= 1500) //参数的个数不能够大于2000
                    {
                        GVar.DesHelper.ExecuteSqlEx(insertFlowSql, pList2, tran);
                        insertFlowSql = string.Empty;
                        pList2.Clear();
                        parameCount = 0;
                    }
                }
                if (!string.IsNullOrEmpty(insertFlowSql))
                {
                    GVar.DesHelper.ExecuteSqlEx(insertFlowSql, pList2, tran);
                }
                //第四个表单
                List<SqlParameter> pList4 = new List<SqlParameter>();
                index = 1;
                parameCount = 0;
                string insertDetailSql_b = "";
                // detail_b rows carry 16 parameters each, so a flush comes every 94 rows, at 1504
                // parameters.
                foreach (t_pub_plan_detail_b detail_b in detailList_b)
                {
                    insertDetailSql_b += GetInsertSql(detail_b, index) + "\r\n";
                    foreach (SqlParameter newpm in GetInsertParamete(detail_b, index))
                    {
                        pList4.Add(newpm);
                        parameCount++;
                    }
                    index += 1;
                    if (parameCount >= 1500) //参数的个数不能够大于2000
                    {
                        GVar.DesHelper.ExecuteSqlEx(insertDetailSql_b, pList4, tran);
                        insertDetailSql_b = string.Empty;
                        pList4.Clear();
                        parameCount = 0;
                    }
                }
                if (!string.IsNullOrEmpty(insertDetailSql_b))
                {
                    GVar.DesHelper.ExecuteSqlEx(insertDetailSql_b, pList4, tran);
                }
                //第五个表单
                List<SqlParameter> pList3 = new List<SqlParameter>();
                index = 1;
                parameCount = 0;
                string insertSendExtSql = "";
                // sendext rows carry 11 parameters each, so a flush comes every 137 rows, at 1507
                // parameters. Only ZS, PH and PW plans produce such rows.
                foreach (t_pub_plan_sendext sendext in extList)
                {
                    insertSendExtSql += GetInsertSql(sendext, index) + "\r\n";
                    foreach (SqlParameter newpm in GetInsertParamete(sendext, index))
                    {
                        pList3.Add(newpm);
                        parameCount++;
                    }
                    index += 1;
                    if (parameCount >= 1500) //参数的个数不能够大于2000
                    {
                        GVar.DesHelper.ExecuteSqlEx(insertSendExtSql, pList3, tran);
                        insertSendExtSql = string.Empty;
                        pList3.Clear();
                        parameCount = 0;
                    }
                }
                if (!string.IsNullOrEmpty(insertSendExtSql))
                {
                    GVar.DesHelper.ExecuteSqlEx(insertSendExtSql, pList3, tran);
                }
                // The commit comes only after all six tables were written, so a plan is stored
                // completely or not at all.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // The rollback also undoes batches already sent for this plan, including the
                // master. The rethrown exception reaches the converter, which puts its message
                // into errMsg.
                tran.Rollback();
                throw ex;
            }
        }

        #endregion
        #region 公共方法------------------------------
        /// <summary>
        /// Builds the next plan number as "PS" + branch_no + today's yyMMdd + a four-digit counter.
        /// With no stored plan for that branch and day, the counter is 0001. Otherwise the last
        /// four characters of the highest stored number are raised by one, so a number ending 0007
        /// yields one ending 0008.
        /// </summary>
        private string GetPlanNo(string branch_no)
        {
            string newplanno = "";
            string today = DateTime.Now.ToString("yyMMdd");
            newplanno = SISString.Str2Str(GetMaxPlanNo(branch_no, today));
            if (newplanno == "")
            {
                newplanno = "PS" + branch_no + today + "0001";
            }
            else
            {
                // Convert.ToInt16 parses the last four characters, and adding one gives an int
                // formatted with "0000". After 9999 the counter therefore becomes the
                // five-character text 10000.
                newplanno = newplanno.Substring(0, newplanno.Length - 4) + (Convert.ToInt16(SISString.Right(newplanno, 4)) + 1).ToString("0000");
            }
            return newplanno;
        }

        /// <summary>
        /// Sorts through the table's DefaultView, which changes that view's sort on the passed
        /// table, and returns a new table holding the rows in ascending colName order. For example,
        /// other1 values 2, 1, 2 come back as 1, 2, 2.
        /// </summary>
        private DataTable SortByCol(DataTable dt, string colName)
        {
            dt.DefaultView.Sort = colName + " asc ";
            return dt.DefaultView.ToTable();
        }

        //字符串值中的单引号转义
        private static string SqlStr(string value)
        {
            // Doubles each single quote, so O'K becomes O''K. This is how both T-SQL literals and
            // DataTable filter literals escape a quote. A null value stays null, and callers still
            // add the surrounding quotes themselves.
            return value == null ? null : value.Replace("'", "''");
        }

        //获取当前分店当前日期最大的单号
        public string GetMaxPlanNo(string branch_no, string today)
        {
            // length counts "PS" plus the branch code. With branch "01", the query matches numbers
            // starting "PS01" whose next six characters equal today's yyMMdd; T-SQL substring is
            // 1-based, so positions 5 to 10. max compares text, and that gives the numeric order
            // while the counter stays four digits. The fallback "" is what GetPlanNo reads as no
            // plan yet.
            int length = branch_no.Length + 2;
            string prefix = "PS" + branch_no;
            string sql = "SELECT max(plan_no) FROM t_pub_plan_master WHERE left(plan_no," + length + ")='" + SqlStr(prefix) + "' and substring(plan_no," + (length + 1) + ",6) ='" + SqlStr(today) + "'";
            return SISString.TryStr(GVar.DesHelper.GetSingle(sql), "");
        }

        #region  根据拿到数据来组装实体类
        #region sql语句组装
        /// <summary>
        /// 组装插入sql语句
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public string GetInsertSql(IEntity entity, int index)
        {
            // Picks the statement by the entity's runtime type name. The master statement uses
            // plain parameter names and returns at once. The others put {0} after every parameter
            // name, which the final Format replaces with "_" + index, so index 3 gives @plan_no_3,
            // matching the names GetInsertParamete creates. SqlClient binds parameters by name, so
            // only the names, not their order, must agree.
            Type curType = entity.GetType();
            StringBuilder sb = new StringBuilder();
            if (curType.Name == "t_pub_plan_master")
            {
                sb.Append("insert into t_pub_plan_master(plan_no,plan_name,plan_memo,begin_date,end_date,week,vip_type,oper_date,oper_man,");
                sb.Append("confirm_date,confirm_man,stop_date,stop_man,approve_flag,rule_no,range_flag,oper_branch,");
                sb.Append("multiple_flag, amt,ex_amt,is_time,time_begin,time_end,card_limit,cross_flag,sale_price,ex_amt1,");
                sb.Append("notacc_flag,gift_type,sect_dis,over_nodis,et_give_qty,orgi_cond,orgi_compute,pub_flag");
                sb.Append(") values (");
                sb.Append("@plan_no,@plan_name,@plan_memo,@begin_date,@end_date,@week,@vip_type,@oper_date,@oper_man,");
                sb.Append("@confirm_date,@confirm_man,@stop_date,@stop_man,@approve_flag,@rule_no,@range_flag,@oper_branch,");
                sb.Append("@multiple_flag,@amt,@ex_amt,@is_time,@time_begin,@time_end,@card_limit,@cross_flag,@sale_price,@ex_amt1,");
                sb.Append("@notacc_flag,@gift_type,@sect_dis,@over_nodis,@et_give_qty,@orgi_cond,@orgi_compute,@pub_flag");
                sb.Append(") ");
                return sb.ToString();
            }
            if (curType.Name == "t_pub_plan_detail")
            {
                sb.Append("insert into t_pub_plan_detail(plan_no,row_id,rule_para,rule_val");
                sb.Append(") values (");
                sb.Append("@plan_no{0},@row_id{0},@rule_para{0},@rule_val{0}");
                sb.Append(") ");
            }
            if (curType.Name == "t_pub_plan_branch")
            {
                sb.Append("insert into t_pub_plan_branch(plan_no,branch_no");
                sb.Append(") values (");
                sb.Append("@plan_no{0},@branch_no{0}");
                sb.Append(") ");
            }
            if (curType.Name == "t_pub_plan_flow")
            {
                sb.Append("insert into t_pub_plan_flow(plan_no,plan_name,plan_desc,rule_no,vip_type,begin_date,end_date,week,begin_time,end_time,group_no,");
                sb.Append("item_clsno,item_brandno,item_no,branch_no,amt,ex_amt,rate,sale_price,price,limit,limit_vip,ex_amt1,gift_type");
                sb.Append(") values (");
                sb.Append("@plan_no{0},@plan_name{0},@plan_desc{0},@rule_no{0},@vip_type{0},@begin_date{0},@end_date{0},@week{0},@begin_time{0},@end_time{0},@group_no{0},");
                sb.Append("@item_clsno{0},@item_brandno{0},@item_no{0},@branch_no{0},@amt{0},@ex_amt{0},@rate{0},@sale_price{0},@price{0},@limit{0},@limit_vip{0},@ex_amt1{0},@gift_type{0}");
                sb.Append(") ");
            }
            if (curType.Name == "t_pub_plan_detail_b")
            {
                sb.Append("insert into t_pub_plan_detail_b(plan_no,row_id,range_flag,item_no,value,extvalue,limit_qty,group_id,begin_time,end_time,num1,num2,num3,other1,other2,other3");
                sb.Append(") values (");
                sb.Append("@plan_no{0},@row_id{0},@range_flag{0},@item_no{0},@value{0},@extvalue{0},@limit_qty{0},@group_id{0},@begin_time{0},@end_time{0},@num1{0},@num2{0},@num3{0},@other1{0},@other2{0},@other3{0}");
                sb.Append(") ");
            }
            if (curType.Name == "t_pub_plan_sendext")
            {
                sb.Append("insert into t_pub_plan_sendext(plan_no,row_id,item_flag,item_no,qty,amt,valid_day_mode,valid_day,valid_begin_date,valid_end_date,start_day");
                sb.Append(") values (");
                sb.Append("@plan_no{0},@row_id{0},@item_flag{0},@item_no{0},@qty{0},@amt{0},@valid_day_mode{0},@valid_day{0},@valid_begin_date{0},@valid_end_date{0},@start_day{0}");
                sb.Append(") ");
            }
            // For a type that matches none of the names above, the builder is empty and the result
            // is an empty string.
            return string.Format(sb.ToString(), "_" + index);
        }

        /// <summary>
        /// 拼装插入sql语句参数
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public SqlParameter[] GetInsertParamete(IEntity entity, int index)
        {
            // Builds the parameter array for the same five entity types and the same index suffix;
            // any other type gets null. Null fields are sent as DBNull, and the optional dates at
            // or before minValue are sent as DBNull too, so a default DateTime is stored as NULL.
            Type curType = entity.GetType();
            // Cut-off for confirm_date, stop_date, valid_begin_date and valid_end_date below: any
            // value at or before it is stored as NULL.
            DateTime minValue = System.Convert.ToDateTime("2000-01-01");
            if (curType.Name == "t_pub_plan_master")
            {
                var curEntity = entity as t_pub_plan_master;
                SqlParameter[] parameters1 = {
					new SqlParameter("@plan_no", SqlDbType.VarChar,20)  ,
					new SqlParameter("@plan_name", SqlDbType.VarChar,50)  ,
					new SqlParameter("@plan_memo", SqlDbType.VarChar,200)  ,
					new SqlParameter("@begin_date", SqlDbType.DateTime)  ,
					new SqlParameter("@end_date", SqlDbType.DateTime)  ,
					new SqlParameter("@week", SqlDbType.VarChar,7)  ,
					new SqlParameter("@vip_type", SqlDbType.VarChar,255)  ,
					new SqlParameter("@oper_date", SqlDbType.DateTime)  ,
					new SqlParameter("@oper_man", SqlDbType.VarChar,6)  ,
					new SqlParameter("@confirm_date", SqlDbType.DateTime)  ,
					new SqlParameter("@confirm_man", SqlDbType.VarChar,6)  ,
					new SqlParameter("@stop_date", SqlDbType.DateTime)  ,
					new SqlParameter("@stop_man", SqlDbType.VarChar,6)  ,
					new SqlParameter("@approve_flag", SqlDbType.Char,1)  ,
					new SqlParameter("@rule_no", SqlDbType.VarChar,2)  ,
					new SqlParameter("@range_flag", SqlDbType.VarChar,2)  ,
					new SqlParameter("@oper_branch", SqlDbType.VarChar,8)  ,
					new SqlParameter("@multiple_flag", SqlDbType.Char,1)  ,
					new SqlParameter("@amt", SqlDbType.Decimal,9)  ,
					new SqlParameter("@ex_amt", SqlDbType.Decimal,9)  ,
					new SqlParameter("@is_time", SqlDbType.Char,1)  ,
					new SqlParameter("@time_begin", SqlDbType.VarChar,8)  ,
					new SqlParameter("@time_end", SqlDbType.VarChar,8)  ,
					new SqlParameter("@card_limit", SqlDbType.Char,1)  ,
					new SqlParameter("@cross_flag", SqlDbType.Char,1)  ,
					new SqlParameter("@sale_price", SqlDbType.Decimal,9)  ,
					new SqlParameter("@ex_amt1", SqlDbType.Decimal,9)  ,
					new SqlParameter("@notacc_flag", SqlDbType.Char,1)  ,
					new SqlParameter("@gift_type", SqlDbType.VarChar,4)  ,
					new SqlParameter("@sect_dis", SqlDbType.Char,1)  ,
					new SqlParameter("@over_nodis", SqlDbType.Char,1)  ,
					new SqlParameter("@et_give_qty", SqlDbType.Decimal,9)  ,
					new SqlParameter("@orgi_cond", SqlDbType.Char,1)  ,
					new SqlParameter("@orgi_compute", SqlDbType.Char,1)  ,
					new SqlParameter("@pub_flag", SqlDbType.Char,1)
                                           };
                // Values are assigned by array position, so indices 0 to 34 must stay in the same
                // order as the declarations above when a column is added or removed.
                parameters1[0].Value = curEntity.plan_no;
                parameters1[1].Value = curEntity.plan_name;
                parameters1[2].Value = curEntity.plan_memo;
                if (curEntity.begin_date == null) { parameters1[3].Value = System.DBNull.Value; } else { parameters1[3].Value = curEntity.begin_date; }
                if (curEntity.end_date == null) { parameters1[4].Value = System.DBNull.Value; } else { parameters1[4].Value = curEntity.end_date; }
                if (curEntity.week == null) { parameters1[5].Value = System.DBNull.Value; } else { parameters1[5].Value = curEntity.week; }
                if (curEntity.vip_type == null) { parameters1[6].Value = System.DBNull.Value; } else { parameters1[6].Value = curEntity.vip_type; }
                if (curEntity.oper_date == null) { parameters1[7].Value = System.DBNull.Value; } else { parameters1[7].Value = curEntity.oper_date; }
                if (curEntity.oper_man == null) { parameters1[8].Value = System.DBNull.Value; } else { parameters1[8].Value = curEntity.oper_man; }
                if (curEntity.confirm_date == null || curEntity.confirm_date <= minValue) { parameters1[9].Value = System.DBNull.Value; } else { parameters1[9].Value = curEntity.confirm_date; }
                if (curEntity.confirm_man == null) { parameters1[10].Value = System.DBNull.Value; } else { parameters1[10].Value = curEntity.confirm_man; }
                if (curEntity.stop_date == null || curEntity.stop_date <= minValue) { parameters1[11].Value = System.DBNull.Value; } else { parameters1[11].Value = curEntity.stop_date; }
                if (curEntity.stop_man == null) { parameters1[12].Value = System.DBNull.Value; } else { parameters1[12].Value = curEntity.stop_man; }
                if (curEntity.approve_flag == null) { parameters1[13].Value = System.DBNull.Value; } else { parameters1[13].Value = curEntity.approve_flag; }
                if (curEntity.rule_no == null) { parameters1[14].Value = System.DBNull.Value; } else { parameters1[14].Value = curEntity.rule_no; }
                if (curEntity.range_flag == null) { parameters1[15].Value = System.DBNull.Value; } else { parameters1[15].Value = curEntity.range_flag; }
                if (curEntity.oper_branch == null) { parameters1[16].Value = System.DBNull.Value; } else { parameters1[16].Value = curEntity.oper_branch; }
                if (curEntity.Multiple_Flag == null) { parameters1[17].Value = System.DBNull.Value; } else { parameters1[17].Value = curEntity.Multiple_Flag; }
                if (curEntity.amt == null) { parameters1[18].Value = System.DBNull.Value; } else { parameters1[18].Value = curEntity.amt; }
                if (curEntity.ex_amt == null) { parameters1[19].Value = System.DBNull.Value; } else { parameters1[19].Value = curEntity.ex_amt; }
                if (curEntity.is_time == null) { parameters1[20].Value = System.DBNull.Value; } else { parameters1[20].Value = curEntity.is_time; }
                if (curEntity.time_begin == null) { parameters1[21].Value = System.DBNull.Value; } else { parameters1[21].Value = curEntity.time_begin; }
                if (curEntity.time_end == null) { parameters1[22].Value = System.DBNull.Value; } else { parameters1[22].Value = curEntity.time_end; }
                if (curEntity.card_limit == null) { parameters1[23].Value = System.DBNull.Value; } else { parameters1[23].Value = curEntity.card_limit; }
                if (curEntity.cross_flag == null) { parameters1[24].Value = System.DBNull.Value; } else { parameters1[24].Value = curEntity.cross_flag; }
                if (curEntity.sale_price == null) { parameters1[25].Value = System.DBNull.Value; } else { parameters1[25].Value = curEntity.sale_price; }
                if (curEntity.ex_amt1 == null) { parameters1[26].Value = System.DBNull.Value; } else { parameters1[26].Value = curEntity.ex_amt1; }
                if (curEntity.notacc_flag == null) { parameters1[27].Value = System.DBNull.Value; } else { parameters1[27].Value = curEntity.notacc_flag; }
                if (curEntity.gift_type == null) { parameters1[28].Value = System.DBNull.Value; } else { parameters1[28].Value = curEntity.gift_type; }
                if (curEntity.sect_dis == null) { parameters1[29].Value = System.DBNull.Value; } else { parameters1[29].Value = curEntity.sect_dis; }
                if (curEntity.over_nodis == null) { parameters1[30].Value = System.DBNull.Value; } else { parameters1[30].Value = curEntity.over_nodis; }
                if (curEntity.et_give_qty == null) { parameters1[31].Value = System.DBNull.Value; } else { parameters1[31].Value = curEntity.et_give_qty; }
                // The three flags are read as booleans and sent as "1" or "0" into their
                // one-character columns.
                parameters1[32].Value = curEntity.orgi_cond ? "1" : "0";
                parameters1[33].Value = curEntity.orgi_compute ? "1" : "0";
                parameters1[34].Value = curEntity.pub_flag ? "1" : "0";
                return parameters1;
            }
            // Four parameters per detail row. plan_no, row_id, rule_para and rule_val are assigned
            // as they are, without a null check.
            if (curType.Name == "t_pub_plan_detail")
            {
                var curEntity = entity as t_pub_plan_detail;
                SqlParameter[] prams = {
					new SqlParameter("@plan_no_"+index, SqlDbType.VarChar,20)  ,
					new SqlParameter("@row_id_"+index, SqlDbType.Int)  ,
					new SqlParameter("@rule_para_"+index, SqlDbType.VarChar,20)  ,
					new SqlParameter("@rule_val_"+index, SqlDbType.VarChar,50)
                                           };
                prams[0].Value = curEntity.plan_no;
                prams[1].Value = curEntity.row_id;
                prams[2].Value = curEntity.rule_para;
                prams[3].Value = curEntity.rule_val;
                return prams;
            }
            // Two parameters per branch row, so 750 branch records fill one 1500-parameter batch.
            if (curType.Name == "t_pub_plan_branch")
            {
                var curEntity = entity as t_pub_plan_branch;
                SqlParameter[] prams = {
					new SqlParameter("@plan_no_"+index, SqlDbType.VarChar,20)  ,
					new SqlParameter("@branch_no_"+index, SqlDbType.VarChar,6)
                                           };
                prams[0].Value = curEntity.plan_no;
                prams[1].Value = curEntity.branch_no;
                return prams;
            }
            // Twenty-four parameters per flow row. branch_no is sized 100 to take the pipe-joined
            // branch list the converters build.
            if (curType.Name == "t_pub_plan_flow")
            {
                var curEntity = entity as t_pub_plan_flow;
                SqlParameter[] prams = {
					new SqlParameter("@plan_no_"+index, SqlDbType.VarChar,20)  ,
					new SqlParameter("@plan_name_"+index, SqlDbType.VarChar,80)  ,
					new SqlParameter("@plan_desc_"+index, SqlDbType.VarChar,80)  ,
					new SqlParameter("@rule_no_"+index, SqlDbType.VarChar,10)  ,
					new SqlParameter("@vip_type_"+index, SqlDbType.VarChar,255)  ,
					new SqlParameter("@begin_date_"+index, SqlDbType.DateTime)  ,
					new SqlParameter("@end_date_"+index, SqlDbType.DateTime)  ,
					new SqlParameter("@week_"+index, SqlDbType.VarChar,7)  ,
					new SqlParameter("@begin_time_"+index, SqlDbType.VarChar,8)  ,
					new SqlParameter("@end_time_"+index, SqlDbType.VarChar,8)  ,
					new SqlParameter("@group_no_"+index, SqlDbType.Int)  ,
					new SqlParameter("@item_clsno_"+index, SqlDbType.VarChar,20)  ,
					new SqlParameter("@item_brandno_"+index, SqlDbType.VarChar,20)  ,
					new SqlParameter("@item_no_"+index, SqlDbType.VarChar,30)  ,
					new SqlParameter("@branch_no_"+index, SqlDbType.VarChar,100)  ,
					new SqlParameter("@amt_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@ex_amt_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@rate_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@sale_price_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@price_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@limit_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@limit_vip_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@ex_amt1_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@gift_type_"+index, SqlDbType.VarChar,4)
                                           };
                prams[0].Value = curEntity.plan_no;
                prams[1].Value = curEntity.plan_name;
                if (curEntity.plan_desc == null) { prams[2].Value = System.DBNull.Value; } else { prams[2].Value = curEntity.plan_desc; }
                if (curEntity.rule_no == null) { prams[3].Value = System.DBNull.Value; } else { prams[3].Value = curEntity.rule_no; }
                if (curEntity.vip_type == null) { prams[4].Value = System.DBNull.Value; } else { prams[4].Value = curEntity.vip_type; }
                if (curEntity.begin_date == null) { prams[5].Value = System.DBNull.Value; } else { prams[5].Value = curEntity.begin_date; }
                if (curEntity.end_date == null) { prams[6].Value = System.DBNull.Value; } else { prams[6].Value = curEntity.end_date; }
                if (curEntity.week == null) { prams[7].Value = System.DBNull.Value; } else { prams[7].Value = curEntity.week; }
                if (curEntity.begin_time == null) { prams[8].Value = System.DBNull.Value; } else { prams[8].Value = curEntity.begin_time; }
                if (curEntity.end_time == null) { prams[9].Value = System.DBNull.Value; } else { prams[9].Value = curEntity.end_time; }
                if (curEntity.group_no == null) { prams[10].Value = System.DBNull.Value; } else { prams[10].Value = curEntity.group_no; }
                if (curEntity.item_clsno == null) { prams[11].Value = System.DBNull.Value; } else { prams[11].Value = curEntity.item_clsno; }
                if (curEntity.item_brandno == null) { prams[12].Value = System.DBNull.Value; } else { prams[12].Value = curEntity.item_brandno; }
                if (curEntity.item_no == null) { prams[13].Value = System.DBNull.Value; } else { prams[13].Value = curEntity.item_no; }
                if (curEntity.branch_no == null) { prams[14].Value = System.DBNull.Value; } else { prams[14].Value = curEntity.branch_no; }
                if (curEntity.amt == null) { prams[15].Value = System.DBNull.Value; } else { prams[15].Value = curEntity.amt; }
                if (curEntity.ex_amt == null) { prams[16].Value = System.DBNull.Value; } else { prams[16].Value = curEntity.ex_amt; }
                if (curEntity.rate == null) { prams[17].Value = System.DBNull.Value; } else { prams[17].Value = curEntity.rate; }
                if (curEntity.sale_price == null) { prams[18].Value = System.DBNull.Value; } else { prams[18].Value = curEntity.sale_price; }
                if (curEntity.price == null) { prams[19].Value = System.DBNull.Value; } else { prams[19].Value = curEntity.price; }
                if (curEntity.limit == null) { prams[20].Value = System.DBNull.Value; } else { prams[20].Value = curEntity.limit; }
                if (curEntity.limit_vip == null) { prams[21].Value = System.DBNull.Value; } else { prams[21].Value = curEntity.limit_vip; }
                if (curEntity.ex_amt1 == null) { prams[22].Value = System.DBNull.Value; } else { prams[22].Value = curEntity.ex_amt1; }
                if (curEntity.gift_type == null) { prams[23].Value = System.DBNull.Value; } else { prams[23].Value = curEntity.gift_type; }
                return prams;
            }
            // Sixteen parameters per detail_b row. plan_no, row_id and range_flag are assigned
            // without a null check; the other fields fall back to DBNull when null.
            if (curType.Name == "t_pub_plan_detail_b")
            {
                var curEntity = entity as t_pub_plan_detail_b;
                SqlParameter[] prams = {
					new SqlParameter("@plan_no_"+index, SqlDbType.VarChar,20)  ,
					new SqlParameter("@row_id_"+index, SqlDbType.Int)  ,
					new SqlParameter("@range_flag_"+index, SqlDbType.VarChar,2)  ,
					new SqlParameter("@item_no_"+index, SqlDbType.VarChar,30)  ,
					new SqlParameter("@value_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@extvalue_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@limit_qty_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@group_id_"+index, SqlDbType.VarChar,8)  ,
					new SqlParameter("@begin_time_"+index, SqlDbType.VarChar,8)  ,
					new SqlParameter("@end_time_"+index, SqlDbType.VarChar,8)  ,
					new SqlParameter("@num1_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@num2_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@num3_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@other1_"+index, SqlDbType.VarChar,20)  ,
					new SqlParameter("@other2_"+index, SqlDbType.VarChar,20)  ,
					new SqlParameter("@other3_"+index, SqlDbType.VarChar,20)
                                           };
                prams[0].Value = curEntity.plan_no;
                prams[1].Value = curEntity.row_id;
                prams[2].Value = curEntity.range_flag;
                if (curEntity.item_no == null) { prams[3].Value = System.DBNull.Value; } else { prams[3].Value = curEntity.item_no; }
                if (curEntity.value == null) { prams[4].Value = System.DBNull.Value; } else { prams[4].Value = curEntity.value; }
                if (curEntity.extvalue == null) { prams[5].Value = System.DBNull.Value; } else { prams[5].Value = curEntity.extvalue; }
                if (curEntity.limit_qty == null) { prams[6].Value = System.DBNull.Value; } else { prams[6].Value = curEntity.limit_qty; }
                if (curEntity.group_id == null) { prams[7].Value = System.DBNull.Value; } else { prams[7].Value = curEntity.group_id; }
                if (curEntity.begin_time == null) { prams[8].Value = System.DBNull.Value; } else { prams[8].Value = curEntity.begin_time; }
                if (curEntity.end_time == null) { prams[9].Value = System.DBNull.Value; } else { prams[9].Value = curEntity.end_time; }
                if (curEntity.num1 == null) { prams[10].Value = System.DBNull.Value; } else { prams[10].Value = curEntity.num1; }
                if (curEntity.num2 == null) { prams[11].Value = System.DBNull.Value; } else { prams[11].Value = curEntity.num2; }
                if (curEntity.num3 == null) { prams[12].Value = System.DBNull.Value; } else { prams[12].Value = curEntity.num3; }
                if (curEntity.other1 == null) { prams[13].Value = System.DBNull.Value; } else { prams[13].Value = curEntity.other1; }
                if (curEntity.other2 == null) { prams[14].Value = System.DBNull.Value; } else { prams[14].Value = curEntity.other2; }
                if (curEntity.other3 == null) { prams[15].Value = System.DBNull.Value; } else { prams[15].Value = curEntity.other3; }
                return prams;
            }
            // Eleven parameters per sendext row. The converters set only plan_no, row_id, item_no,
            // item_flag and, for gift rows, qty, so the remaining columns depend on the entity's
            // own values.
            if (curType.Name == "t_pub_plan_sendext")
            {
                var curEntity = entity as t_pub_plan_sendext;
                SqlParameter[] prams = {
					new SqlParameter("@plan_no_"+index, SqlDbType.VarChar,20)  ,
					new SqlParameter("@row_id_"+index, SqlDbType.Int)  ,
					new SqlParameter("@item_flag_"+index, SqlDbType.VarChar,2)  ,
					new SqlParameter("@item_no_"+index, SqlDbType.VarChar,30)  ,
					new SqlParameter("@qty_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@amt_"+index, SqlDbType.Decimal,9)  ,
					new SqlParameter("@valid_day_mode_"+index, SqlDbType.Char,1)  ,
					new SqlParameter("@valid_day_"+index, SqlDbType.Int)  ,
					new SqlParameter("@valid_begin_date_"+index, SqlDbType.DateTime)  ,
					new SqlParameter("@valid_end_date_"+index, SqlDbType.DateTime)  ,
					new SqlParameter("@start_day_"+index, SqlDbType.Decimal,9)
                                           };
                prams[0].Value = curEntity.plan_no;
                prams[1].Value = curEntity.row_id;
                prams[2].Value = curEntity.item_flag;
                if (curEntity.item_no == null) { prams[3].Value = System.DBNull.Value; } else { prams[3].Value = curEntity.item_no; }
                if (curEntity.qty == null) { prams[4].Value = System.DBNull.Value; } else { prams[4].Value = curEntity.qty; }
                if (curEntity.amt == null) { prams[5].Value = System.DBNull.Value; } else { prams[5].Value = curEntity.amt; }
                if (curEntity.valid_day_mode == null) { prams[6].Value = System.DBNull.Value; } else { prams[6].Value = curEntity.valid_day_mode; }
                if (curEntity.valid_day == null) { prams[7].Value = System.DBNull.Value; } else { prams[7].Value = curEntity.valid_day; }
                if (curEntity.valid_begin_date == null || curEntity.valid_begin_date <= minValue) { prams[8].Value = System.DBNull.Value; } else { prams[8].Value = curEntity.valid_begin_date; }
                if (curEntity.valid_end_date == null || curEntity.valid_end_date <= minValue) { prams[9].Value = System.DBNull.Value; } else { prams[9].Value = curEntity.valid_end_date; }
                if (curEntity.start_day == null) { prams[10].Value = System.DBNull.Value; } else { prams[10].Value = curEntity.start_day; }
                return prams;
            }
            return null;
        }
        #endregion
        #endregion--------------------------------------------

        #region 获取其他相关信息 比如变价单，促销单信息
        //获取促销单
        public DataTable GetRmSpecPrice(string branch_no)
        {
            // Loads the special-price rows ConvetSpec converts, each with an added sheet_flag
            // column. The try/catch only rethrows, so any database error reaches the caller.
            try
            {
                // The argument is compared with characters 3–4 of other3 for ordinary rows whose
                // end_date has not passed. It is compared with the first two characters for rows
                // whose characters 3–4 are ZS and whose gift_enddate has not passed. Keys starting
                // PU are extended to other3^special_type^item_no. sheet_flag is characters 3–4
                // when special_type is '3', otherwise the first two characters.
                string sql = "select  flow_no,item_no,branch_no,special_type,sort_no,old_price,spe_price,discount,sale_qty,limited_qty,"
              + "            start_date,end_date,begin_time,end_time,week,other1,"
              + "            (case when left(other3,2) ='PU' then rtrim(other3) +'^'+ ltrim(rtrim(special_type))+'^'+ltrim(rtrim(item_no)) else other3 end ) as other3,"
              + "            gift_item,gift_qty,gift_startdate,gift_enddate,"
              + "            (case when special_type ='3' then substring(other3,3,2) else left(other3,2) end) as sheet_flag from t_rm_spec_price where len(other3)> 4 and "
              + "            ((substring(other3,3,2)='" + SqlStr(branch_no) + "' and "
              + "            end_date >= getdate()) "
              + "            or (substring(other3,3,2)='ZS' and left(other3,2)='" + SqlStr(branch_no) + "' and gift_enddate >= getdate()))";

                return GVar.DesHelper.GetData(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //获取变价操作员信息
        public DataTable GetSheetOperInfo(string sheet_no)
        {
            // Returns operator, confirmer and dates for a price-flow sheet. ConvetSpec keeps the
            // last row returned, or uses its defaults when there is none.
            string sql = "select oper_id,oper_date,confirm_man,work_date from t_pc_price_flow_master where sheet_no='" + SqlStr(sheet_no) + "'";
            return GVar.DesHelper.GetData(sql);
        }

        //获取变价或者主题促销单
        public DataTable GetSpecSheet(string branch_no, string trans_no, string clsflag)
        {
            try
            {
                // Default query: approved price-flow sheets of type trans_no whose end_date has
                // not passed and whose sheet_no characters 3–4 equal the argument. trans_no is
                // repeated as sheet_flag.
                string sql = @"select  *,trans_no as sheet_flag from t_pc_price_flow_master
                  where trans_no='" + SqlStr(trans_no) + "' and approve_flag='1' and end_date >= getdate() and  substring(sheet_no,3,2)='" + SqlStr(branch_no) + "'";
                //主题促销
                if (trans_no == "PM")
                {
                    // PM joins the detail lines and keeps sheets having lines whose other2 equals
                    // clsflag, returned as the clsflag column. distinct collapses the join back to
                    // one row per master row.
                    sql = @"select distinct a.*,a.trans_no as sheet_flag,b.other2 as clsflag from t_pc_price_flow_master a,t_pc_price_flow_detail b
                  where a.trans_no='" + SqlStr(trans_no) + "' and a.approve_flag='1' and a.end_date >= getdate() and  substring(a.sheet_no,3,2)='" + SqlStr(branch_no) + @"'
                         and a.sheet_no = b.sheet_no and b.other2='" + SqlStr(clsflag) + "'";
                }
                //提高满赠
                else if (trans_no == "PZ")  //数据类型需要转换
                {
                    // PZ reads t_rm_spec_price instead, joined with t_pc_item_detail on the key in
                    // other3, which is returned as sheet_no. Only rows of this branch with
                    // special_type E, F or I, other1 '1' and an unexpired end_date are kept.
                    // clsflag is 'ALL' for whole-store lines and the itype otherwise.
                    sql = @"select distinct a.*,a.other3 as sheet_no,(case when b.item_cls='ALL' then 'ALL' else b.itype end) as clsflag from t_rm_spec_price a,t_pc_item_detail b where 
                      a.end_date >= getdate() and a.special_type in ('E','F','I') and a.branch_no='" + SqlStr(branch_no) + "' and a.other3=b.sheet_no and a.other1 ='1'  ";
                    // ALL asks for whole-store lines only; any other value asks for lines of that
                    // itype that are not whole-store. Results are ordered by sheet key.
                    if (clsflag.ToUpper() == "ALL")
                    {
                        sql = sql + " and b.item_cls='" + SqlStr(clsflag) + "' order by a.other3 asc";
                    }
                    else
                    {
                        sql = sql + " and b.itype='" + SqlStr(clsflag) + "' and b.item_cls<>'ALL' order by a.other3 asc";
                    }
                }
                return GVar.DesHelper.GetData(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //获取指定变价单或者主题促销单明细
        public DataTable GetSpecSheetDetail(string sheet_no, string clsflag)
        {
            // Defaults to all price-flow detail lines of the sheet. The sheet type is read from
            // the first two characters, so sheet_no must be at least two characters long or
            // Substring throws.
            string sql = "select * from t_pc_price_flow_detail where sheet_no='" + SqlStr(sheet_no) + "'";
            // For PH, only items that also appear in t_rm_spec_price under this sheet key are
            // kept.
            if (sheet_no.Substring(0, 2) == "PH")
            {
                sql = sql + " and item_no in(select item_no from t_rm_spec_price where other3='" + SqlStr(sheet_no) + "')";
            }
            // For PM, the query is replaced by lines whose other2 equals clsflag.
            if (sheet_no.Substring(0, 2) == "PM")
            {
                sql = "select * from t_pc_price_flow_detail where sheet_no='" + SqlStr(sheet_no) + "' and other2 ='" + SqlStr(clsflag) + "'";
            }
            //是否全场促销暂时不管
            else if (sheet_no.Substring(0, 2) == "PZ")
            {
                // For PZ, t_pc_item_detail is read with the same ALL-versus-itype split as
                // GetSpecSheet, so the header rows and their lines agree.
                if (clsflag.ToUpper() == "ALL")
                {
                    sql = "select * from t_pc_item_detail where sheet_no='" + SqlStr(sheet_no) + "' and item_cls ='" + SqlStr(clsflag) + "'";
                }
                else
                {
                    sql = "select * from t_pc_item_detail where sheet_no='" + SqlStr(sheet_no) + "' and itype='" + SqlStr(clsflag) + "' and item_cls<>'ALL'";
                }
            }
            return GVar.DesHelper.GetData(sql);
        }
        #endregion
        #region 删除已经转换的单据
        //删除所有的表值
        public void DeleteALLPromPlan()
        {
            // Empties the six tables SaveConvertProm fills, in one batch, dropping every plan from
            // earlier runs. Afterwards GetMaxPlanNo finds nothing, so plan numbers start again at
            // 0001.
            string sql = @"truncate table t_pub_plan_master ;
                          truncate table t_pub_plan_detail ;
                          truncate table  t_pub_plan_detail_b;
                          truncate table  t_pub_plan_branch;
                          truncate table  t_pub_plan_flow;
                          truncate table t_pub_plan_sendext;";
            GVar.DesHelper.ExecuteSql(sql);
        }
        #endregion
        #region 变价促销主题促销
        /// <summary>
        /// Converts header rows, one per sheet as GetSpecSheet returns them, into plans; each
        /// sheet's lines come from GetSpecSheetDetail. PH, PM, PW and PZ each have a path, and any
        /// other flag builds and saves nothing. A sheet without lines is skipped. errMsg and
        /// sheetNums behave as in ConvetSpec: the first failure sets the message and returns,
        /// earlier plans stay saved, and sheetNums counts plans begun.
        /// </summary>
        public void ConvetSpecFromPcMater(DataTable dt, string sheet_flag, string sheet_name, string branch_no, out string errMsg, out int sheetNums)
        {
            string ruleno = "";//方案规则
            string ranflag = "";//范围方式
            string planno = "";//促销方案单号
            //获取所有的门店
            string defbranchlist = "";//获取当前门店列表
            string sql = "";
            errMsg = "";
            sheetNums = 0;
            //获取门店列表
            DataTable dt2 = new DataTable();
            List<string> branchList = new List<string>();
            // PH, PM and PW rows may name ALL as their branch, which expands to every branch whose
            // code has the length of branch_no. PZ uses only its row's own branch, so it needs no
            // list.
            if (sheet_flag.ToUpper() == "PH" || sheet_flag == "PM" || sheet_flag == "PW")
            {
                sql = "select branch_no from t_bd_branch_info where len(branch_no) = " + branch_no.Length;
                dt2 = GVar.DesHelper.GetData(sql);
                if (dt2 != null && dt2.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt2.Rows)
                    {
                        string newbranchno = SISString.TryStr(dr["branch_no"]).Trim();
                        branchList.Add(newbranchno);//列表
                        if (defbranchlist == "")
                        {
                            defbranchlist = newbranchno;
                        }
                        else
                        {
                            defbranchlist = defbranchlist + "|" + newbranchno;
                        }
                    }
                    defbranchlist += "|";//默认格式 0004|0030
                }
            }
            //数据转换开始
            t_pub_plan_master master = null;
            List<t_pub_plan_detail> detailList = new List<t_pub_plan_detail>();
            List<t_pub_plan_detail_b> detail_bList = new List<t_pub_plan_detail_b>();
            List<t_pub_plan_branch> branchPlanList = new List<t_pub_plan_branch>();
            List<t_pub_plan_sendext> extList = new List<t_pub_plan_sendext>();
            List<t_pub_plan_flow> flowList = new List<t_pub_plan_flow>();
            //一个pc单一个方案
            bool checkflag = false; //防止没有插入t_pub_plan_master的问题
            foreach (DataRow dr in dt.Rows)
            {
                //一个促销单一个方案
                string sheetno = SISString.TryStr(dr["sheet_no"]).Trim();
                // Reset per row and set only when a plan is built. The save at the end of the
                // iteration therefore runs only for sheets that produced a master and lists in
                // this iteration.
                checkflag = false;
                // PH path. The header supplies two amounts (other2 read as oldprice, other1 as
                // pp), a comma list of category or brand codes in cls_brand_list, and supcust_no,
                // which chooses the scope.
                if (sheet_flag == "PH")
                {
                    DateTime now = DateTime.Now;
                    string branchno = SISString.TryStr(dr["branch_no"]).Trim();
                    string supcustno = SISString.TryStr(dr["supcust_no"]).Trim();
                    DateTime startdate = SISString.TryDateTime(SISString.TryDateTime(dr["valid_date"], now).ToString("yyyy-MM-dd") + " 00:00:00", now);
                    DateTime enddate = SISString.TryDateTime(SISString.TryDateTime(dr["end_date"], now).ToString("yyyy-MM-dd") + " 23:59:59", now);
                    string clsbrandlist = SISString.TryStr(dr["cls_brand_list"]).Trim();//0005,0012,0034
                    decimal oldprice = SISString.TryDec(dr["other2"], 0);
                    decimal pp = SISString.TryDec(dr["other1"], 0);
                    string week = SISString.TryStr(dr["week"]).Trim();
                    string operid = SISString.TryStr(dr["oper_id"]).Trim();
                    string confirmman = SISString.TryStr(dr["confirm_man"]).Trim();
                    DateTime workdate = SISString.TryDateTime(dr["work_date"], now);
                    DateTime operdate = SISString.TryDateTime(dr["oper_date"], now);

                    // Branch list: ALL takes the full list, and a code as long as branch_no is a
                    // single branch. Anything else is read from a branchlist column of the row,
                    // which must then exist, with commas turned into pipes. Every form ends with a
                    // pipe, so "0004,0030" becomes "0004|0030|".
                    string sheetbranchlist = "";
                    if (branchno.Length > 0 && branchno.ToUpper() == "ALL")
                    {
                        sheetbranchlist = defbranchlist;//全部门店
                    }
                    else
                    {
                        if (branchno.Length == branch_no.Length)
                        {
                            sheetbranchlist = branchno;
                        }
                        else
                        {
                            //根据促销单查询促销门店信息
                            sheetbranchlist = SISString.TryStr(dr["branchlist"]).Trim();//不一定存在branchlist这个字段
                        }
                        sheetbranchlist = sheetbranchlist.Replace(",", "|");
                        sheetbranchlist += "|";//默认格式 0004|0030|
                    }
                    DataTable dt3 = GetSpecSheetDetail(sheetno, "");
                    planno = "";
                    // The master and counters are set up only once the sheet has lines. The lists
                    // still hold the previous plan, which is already saved, so they are cleared
                    // here.
                    if (dt3 != null && dt3.Rows.Count > 0)
                    {
                        checkflag = true;
                        sheetNums += 1;
                        master = new t_pub_plan_master();
                        detailList.Clear();
                        detail_bList.Clear();
                        branchPlanList.Clear();
                        extList.Clear();
                        flowList.Clear();

                        // The previous row's plan was committed at the end of its iteration, so
                        // GetMaxPlanNo sees it and the counter moves on. The same holds in the
                        // other paths.
                        planno = GetPlanNo(branch_no);//先生成一个方案单号
                        if (planno == "")
                        {
                            errMsg = "转换" + sheet_name + " 出错：获取新通用促销方案单号失败！";
                            return;
                        }
                        // Each non-empty part of the list becomes a branch record; the empty part
                        // after the trailing pipe is skipped.
                        string[] branchsarr = sheetbranchlist.Split('|');
                        if (branchsarr.Length > 0)
                        {
                            foreach (string branchs in branchsarr)
                            {
                                if (SISString.Str2Str(branchs).Trim().Length > 0)
                                {
                                    t_pub_plan_branch pl = new t_pub_plan_branch();
                                    pl.plan_no = planno;
                                    pl.branch_no = branchs;
                                    branchPlanList.Add(pl);
                                }
                            }
                        }
                        // A single branch record sets oper_branch to that code. ALL with several
                        // branches stores "ALL", and any other multi-branch list gets the fixed
                        // label.
                        if (branchPlanList.Count == 1)
                        {
                            master.oper_branch = branchPlanList[0].branch_no;
                        }
                        else if (branchno.Length > 0 && branchno.ToUpper() == "ALL")
                        {
                            master.oper_branch = "ALL";
                        }
                        else
                        {
                            master.oper_branch = "多门店";
                        }
                        // Scope: an empty supcust_no means whole store (FI, A), and a comma in
                        // cls_brand_list means several codes (MI, M). Otherwise there is one code
                        // with rule FI, range C when supcust_no is "1" and B when not. The same
                        // supcust_no test chooses CLS or BRAND parameter names throughout this
                        // path.
                        if (supcustno == "")//全场
                        {
                            ruleno = "FI";
                            ranflag = "A";
                        }
                        else if (clsbrandlist.IndexOf(",") >= 0)//多筛选条件
                        {
                            //原数据跟转换后数据方案规则不一样
                            ruleno = "MI";
                            ranflag = "M";
                        }
                        else//单个筛选条件
                        {
                            ruleno = "FI";//pos方案规则一样
                            if (supcustno == "1")
                            {
                                ranflag = "C";
                            }
                            else
                            {
                                ranflag = "B";
                            }
                        }
                        // rowId3 becomes 1 on the first line and never moves, so every detail,
                        // detail_b and sendext row of a PH plan has row_id 1. rowId2 numbers the
                        // reward items, giving BARCODE1/R1, BARCODE2/R2 and so on.
                        int rowId = 0;//促销-控制行号
                        int rowId2 = 0;//商品明细-控制行号
                        int rowId3 = 0;//商品明细-控制行号
                        // A comma is appended before splitting so a single code splits the same
                        // way as a list. "0005,0012" gives "0005", "0012" and an empty last part,
                        // which the loops below skip.
                        clsbrandlist += ",";
                        string[] clsbrandlistarr = clsbrandlist.Split(',');
                        foreach (DataRow dr3 in dt3.Rows)
                        {
                            string itemno = SISString.TryStr(dr3["item_no"]).Trim();
                            decimal buyqty = SISString.TryDec(dr3["buy_qty"], 0);//单品购买数量
                            string vipType = "无";
                            rowId += 1;
                            rowId2 += 1;
                            if (rowId == 1)
                            {
                                rowId3 += 1;
                                master.plan_no = planno;
                                master.rule_no = ruleno;
                                master.range_flag = ranflag;//A-全场，C-类别，B-品牌，M-多条件
                                master.begin_date = startdate;
                                master.end_date = enddate;
                                master.vip_type = vipType;
                                master.week = week;
                                master.approve_flag = "1";
                                master.confirm_man = confirmman;
                                master.confirm_date = workdate;
                                master.plan_memo = "原促销单号：" + sheetno;
                                if (supcustno == "")
                                {
                                    master.plan_name = "全场超额奖励";
                                }
                                else if (supcustno == "1")
                                {
                                    master.plan_name = "类别超额奖励";
                                }
                                else
                                {
                                    master.plan_name = "品牌超额奖励";
                                }
                                master.oper_man = operid;
                                master.oper_date = operdate;
                                master.card_limit = "0";

                                // Only multi-code plans put the two header amounts on the master,
                                // as amt (pp) and ex_amt (oldprice). et_give_qty is 1 for every PH
                                // plan.
                                if (ranflag == "M")//多筛选条件
                                {
                                    master.amt = pp;
                                    master.ex_amt = oldprice;
                                }
                                master.et_give_qty = new decimal(1);
                            }
                            if (rowId == 1)//第一行商品
                            {
                                // Rule lines are written once, from the first line. Multi-code
                                // plans list CLS1..CLSn or BRAND1..BRANDn, then R with oldprice
                                // and T with pp. Single-code and whole-store plans write T1 with
                                // oldprice, T2 with pp, and CLS1 or BRAND1 holding cls_brand_list
                                // without its added comma.
                                if (ranflag == "M")//多筛选条件
                                {
                                    if (clsbrandlistarr.Length > 0)
                                    {
                                        int clsbrandcount2 = 0;
                                        foreach (string clsbrandstr in clsbrandlistarr)
                                        {
                                            if (SISString.Str2Str(clsbrandstr).Trim().Length > 0)
                                            {
                                                clsbrandcount2 += 1;
                                                t_pub_plan_detail pd1 = new t_pub_plan_detail();
                                                pd1.plan_no = planno;
                                                pd1.row_id = rowId3;
                                                if (supcustno == "1")
                                                {
                                                    pd1.rule_para = "CLS" + clsbrandcount2;
                                                }
                                                else
                                                {
                                                    pd1.rule_para = "BRAND" + clsbrandcount2;
                                                }
                                                pd1.rule_val = SISString.Str2Str(clsbrandstr).Trim();
                                                detailList.Add(pd1);
                                            }
                                        }
                                    }
                                    t_pub_plan_detail pd2 = new t_pub_plan_detail();
                                    pd2.plan_no = planno;
                                    pd2.row_id = rowId3;
                                    pd2.rule_para = "R";
                                    pd2.rule_val = oldprice.ToString("#0.00");
                                    detailList.Add(pd2);
                                    t_pub_plan_detail pd3 = new t_pub_plan_detail();
                                    pd3.plan_no = planno;
                                    pd3.row_id = rowId3;
                                    pd3.rule_para = "T";
                                    pd3.rule_val = pp.ToString("#0.00");
                                    detailList.Add(pd3);
                                }
                                else//单筛选条件
                                {
                                    t_pub_plan_detail pd1 = new t_pub_plan_detail();
                                    pd1.plan_no = planno;
                                    pd1.row_id = rowId3;
                                    pd1.rule_para = "T1";
                                    pd1.rule_val = oldprice.ToString("#0.00");
                                    detailList.Add(pd1);
                                    t_pub_plan_detail pd2 = new t_pub_plan_detail();
                                    pd2.plan_no = planno;
                                    pd2.row_id = rowId3;
                                    pd2.rule_para = "T2";
                                    pd2.rule_val = pp.ToString("#0.00");
                                    detailList.Add(pd2);
                                    t_pub_plan_detail pd3 = new t_pub_plan_detail();
                                    pd3.plan_no = planno;
                                    pd3.row_id = rowId3;
                                    if (supcustno == "1")
                                    {
                                        pd3.rule_para = "CLS1";
                                    }
                                    else
                                    {
                                        pd3.rule_para = "BRAND1";
                                    }
                                    // rule_val gets the whole list without the comma added above,
                                    // for example "0005".
                                    pd3.rule_val = clsbrandlist.TrimEnd(',');
                                    detailList.Add(pd3);
                                }
                            }
                            //奖励商品明细
                            t_pub_plan_detail pd4 = new t_pub_plan_detail();
                            // Each detail line is a reward item: its code goes in BARCODE<n> and
                            // its buy_qty in R<n>. The unnumbered R above belongs to the
                            // multi-code rule, not to an item.
                            pd4.plan_no = planno;
                            pd4.row_id = rowId3;
                            pd4.rule_para = "BARCODE" + rowId2;
                            pd4.rule_val = itemno;
                            detailList.Add(pd4);
                            t_pub_plan_detail pd5 = new t_pub_plan_detail();
                            pd5.plan_no = planno;
                            pd5.row_id = rowId3;
                            pd5.rule_para = "R" + rowId2;
                            pd5.rule_val = buyqty.ToString("#0.00");
                            detailList.Add(pd5);
                            // t_pub_plan_detail_b商品明细数据
                            if (rowId == 1)//变价单只有一个商品信息，多个方案规则，只需要读取一次
                            {
                                // detail_b and flow rows are written once per plan. Whole store
                                // gives one detail_b with an empty item_no and one flow row; other
                                // scopes give one of each per code. Multi-code detail_b rows take
                                // range C or B with value oldprice and extvalue pp, while the
                                // others keep value pp and extvalue oldprice. All PH flow rows
                                // carry amt pp and ex_amt oldprice.
                                if (supcustno == "")//全场
                                {
                                    t_pub_plan_detail_b pdb1 = new t_pub_plan_detail_b();
                                    pdb1.plan_no = planno;
                                    pdb1.row_id = rowId3;
                                    pdb1.item_no = "";
                                    pdb1.range_flag = ranflag;
                                    pdb1.value = pp;
                                    pdb1.extvalue = oldprice;
                                    detail_bList.Add(pdb1);
                                }
                                else if (clsbrandlistarr.Length > 0)//需要多条明细处理
                                {
                                    foreach (string clsbrandStr in clsbrandlistarr)
                                    {
                                        if (SISString.Str2Str(clsbrandStr).Trim().Length > 0)
                                        {
                                            t_pub_plan_detail_b pdb1 = new t_pub_plan_detail_b();
                                            pdb1.plan_no = planno;
                                            pdb1.row_id = rowId3;
                                            pdb1.item_no = SISString.Str2Str(clsbrandStr).Trim();//类别或品牌编码
                                            if (ranflag == "M")
                                            {
                                                if (supcustno == "1")
                                                {
                                                    pdb1.range_flag = "C";
                                                }
                                                else
                                                {
                                                    pdb1.range_flag = "B";
                                                }
                                                pdb1.value = oldprice;
                                                pdb1.extvalue = pp;
                                            }
                                            else
                                            {
                                                pdb1.range_flag = ranflag;
                                                pdb1.value = pp;
                                                pdb1.extvalue = oldprice;
                                            }
                                            detail_bList.Add(pdb1);
                                        }
                                    }
                                }
                                if (supcustno == "")//全场
                                {
                                    t_pub_plan_flow fl = new t_pub_plan_flow();
                                    fl.plan_no = planno;
                                    fl.plan_name = sheet_name;
                                    fl.plan_desc = master.plan_memo;
                                    fl.rule_no = ruleno + ranflag;
                                    fl.vip_type = vipType;
                                    fl.begin_date = startdate;
                                    fl.end_date = enddate;
                                    fl.week = week;
                                    fl.branch_no = sheetbranchlist;
                                    fl.amt = pp;
                                    fl.ex_amt = oldprice;
                                    flowList.Add(fl);
                                }
                                else if (clsbrandlistarr.Length > 0)
                                {
                                    foreach (string clsbrandFlow in clsbrandlistarr)
                                    {
                                        if (SISString.Str2Str(clsbrandFlow).Trim().Length > 0)
                                        {
                                            t_pub_plan_flow fl = new t_pub_plan_flow();
                                            fl.plan_no = planno;
                                            fl.plan_name = sheet_name;
                                            fl.plan_desc = master.plan_memo;
                                            fl.rule_no = ruleno + ranflag;
                                            fl.vip_type = vipType;
                                            fl.begin_date = startdate;
                                            fl.end_date = enddate;
                                            fl.week = week;
                                            if (supcustno == "1")
                                            {
                                                fl.item_clsno = SISString.Str2Str(clsbrandFlow).Trim();
                                            }
                                            else
                                            {
                                                fl.item_brandno = SISString.Str2Str(clsbrandFlow).Trim();
                                            }
                                            fl.branch_no = sheetbranchlist;
                                            fl.amt = pp;
                                            fl.ex_amt = oldprice;
                                            flowList.Add(fl);
                                        }
                                    }
                                }
                            }
                            //奖励商品流水
                            t_pub_plan_sendext ex = new t_pub_plan_sendext();
                            // Every reward item also gets a sendext row, flagged "I", with buy_qty
                            // as the quantity to give.
                            ex.plan_no = planno;
                            ex.row_id = rowId3;
                            ex.item_no = itemno;
                            ex.item_flag = "I";
                            ex.qty = buyqty;
                            extList.Add(ex);
                        }
                    }
                }
                else if (sheet_flag == "PM")
                {
                    // PM path: discounts by category or brand. The header's other3 chooses the
                    // rule, and clsflag, supplied by GetSpecSheet's PM query, chooses the range.
                    DateTime now = DateTime.Now;
                    string branchno = SISString.TryStr(dr["branch_no"]).Trim();
                    string supcustno = SISString.TryStr(dr["other3"]).Trim();
                    string clsflag = SISString.TryStr(dr["clsflag"]).Trim();//'0' 商品折扣 1 类别折扣 2 出租 3 退货 4 配货 5 品牌折扣 ?
                    DateTime startdate = SISString.TryDateTime(SISString.TryDateTime(dr["valid_date"],now).ToString("yyyy-MM-dd") + " 00:00:00",now);
                    DateTime enddate = SISString.TryDateTime(SISString.TryDateTime(dr["end_date"],now).ToString("yyyy-MM-dd") + " 23:59:59",now);
                    string week = SISString.TryStr(dr["week"]).Trim();
                    string operid = SISString.TryStr(dr["oper_id"]).Trim();
                    string confirmman = SISString.TryStr(dr["confirm_man"]).Trim();
                    DateTime workdate = SISString.TryDateTime(dr["work_date"], now);
                    DateTime operdate = SISString.TryDateTime(dr["oper_date"], now);

                    string sheetbranchlist = "";
                    if (branchno.Length > 0 && branchno.ToUpper() == "ALL")
                    {
                        sheetbranchlist = defbranchlist;//全部门店
                    }
                    else
                    {
                        if (branchno.Length == branch_no.Length)
                        {
                            sheetbranchlist = branchno;
                        }
                        else
                        {
                            //根据促销单查询促销门店信息
                            sheetbranchlist = SISString.TryStr(dr["branchlist"]).Trim();//不一定存在branchlist这个字段
                        }
                        sheetbranchlist = sheetbranchlist.Replace(",", "|");
                        sheetbranchlist += "|";//默认格式 0004|0030|
                    }
                    // Lines are fetched for this clsflag only, matching the split GetSpecSheet
                    // made when it picked the header.
                    DataTable dt3 = GetSpecSheetDetail(sheetno, clsflag);
                    planno = "";
                    if (dt3 != null && dt3.Rows.Count > 0)
                    {
                        checkflag = true;
                        sheetNums += 1;
                        master = new t_pub_plan_master();
                        detailList.Clear();
                        detail_bList.Clear();
                        branchPlanList.Clear();
                        extList.Clear();
                        flowList.Clear();

                        planno = GetPlanNo(branch_no);//先生成一个方案单号
                        if (planno == "")
                        {
                            errMsg = "转换" + sheet_name + " 出错：获取新通用促销方案单号失败！";
                            return;
                        }
                        string[] branchsarr = sheetbranchlist.Split('|');
                        if (branchsarr.Length > 0)
                        {
                            foreach (string branchs in branchsarr)
                            {
                                if (SISString.Str2Str(branchs).Trim().Length > 0)
                                {
                                    t_pub_plan_branch pl = new t_pub_plan_branch();
                                    pl.plan_no = planno;
                                    pl.branch_no = branchs;
                                    branchPlanList.Add(pl);
                                }
                            }
                        }
                        if (branchPlanList.Count == 1)
                        {
                            master.oper_branch = branchPlanList[0].branch_no;
                        }
                        else if (branchno.Length > 0 && branchno.ToUpper() == "ALL")
                        {
                            master.oper_branch = "ALL";
                        }
                        else
                        {
                            master.oper_branch = "多门店";
                        }
                        // A value of "1" read from other3 gives rule DA, anything else DQ. clsflag
                        // "1" gives range C with CLS1; anything else gives B with BRAND1.
                        if (supcustno == "1")
                        {
                            ruleno = "DA";
                        }
                        else
                        {
                            ruleno = "DQ";
                        }
                        if (clsflag == "1")
                        {
                            ranflag = "C";
                        }
                        else
                        {
                            ranflag = "B";
                        }
                        int rowId = 0;//促销-控制行号
                        int rowId2 = 0;//商品明细-控制行号
                        int rowId3 = 0;//商品明细-控制行号
                        // Each line is one category or brand code with its own row_id. T1 takes
                        // old_price1, R1 takes old_price2, and CLS1 or BRAND1 takes the code.
                        // detail_b stores old_price1 as value and old_price2 as extvalue, and the
                        // flow row puts them in amt and rate. For example, codes 0005 and 0012
                        // with clsflag "1" give rows 1 and 2, each with T1, R1 and CLS1.
                        foreach (DataRow dr3 in dt3.Rows)
                        {
                            string itemcls = SISString.TryStr(dr3["item_no"]).Trim();
                            decimal oldprice = SISString.TryDec(dr3["old_price1"], 0);
                            decimal pp = SISString.TryDec(dr3["old_price2"], 0);//折后价格
                            string vipType = "无";
                            rowId += 1;
                            rowId2 += 1;
                            rowId3 += 1;
                            if (rowId == 1)
                            {
                                master.plan_no = planno;
                                master.rule_no = ruleno;
                                master.range_flag = ranflag;//C-类别折扣，B-品牌折扣
                                master.begin_date = startdate;
                                master.end_date = enddate;
                                master.vip_type = vipType;
                                master.week = week;
                                master.approve_flag = "1";
                                master.confirm_man = confirmman;
                                master.confirm_date = workdate;
                                master.plan_memo = "原促销单号：" + sheetno;
                                master.plan_name = sheet_name;
                                master.oper_man = operid;
                                master.oper_date = operdate;
                                master.card_limit = "0";
                                //流水表那没有amt，ex_amt，
                            }
                            t_pub_plan_detail pd1 = new t_pub_plan_detail();
                            pd1.plan_no = planno;
                            pd1.row_id = rowId2;
                            pd1.rule_para = "T1";
                            pd1.rule_val = oldprice.ToString("#0.00");
                            detailList.Add(pd1);
                            t_pub_plan_detail pd2 = new t_pub_plan_detail();
                            pd2.plan_no = planno;
                            pd2.row_id = rowId2;
                            pd2.rule_para = "R1";
                            pd2.rule_val = pp.ToString("#0.00");
                            detailList.Add(pd2);
                            t_pub_plan_detail pd3 = new t_pub_plan_detail();
                            pd3.plan_no = planno;
                            pd3.row_id = rowId2;
                            if (clsflag == "1")
                            {
                                pd3.rule_para = "CLS1";
                            }
                            else
                            {
                                pd3.rule_para = "BRAND1";
                            }
                            pd3.rule_val = itemcls;
                            detailList.Add(pd3);
                            t_pub_plan_detail_b pdb1 = new t_pub_plan_detail_b();
                            pdb1.plan_no = planno;
                            pdb1.row_id = rowId2;
                            pdb1.item_no = itemcls;//类别或品牌编码
                            pdb1.range_flag = ranflag;
                            pdb1.value = oldprice;
                            pdb1.extvalue = pp;
                            detail_bList.Add(pdb1);

                            t_pub_plan_flow fl = new t_pub_plan_flow();
                            fl.plan_no = planno;
                            fl.plan_name = sheet_name;
                            fl.plan_desc = master.plan_memo;
                            fl.rule_no = ruleno + ranflag;
                            fl.vip_type = vipType;
                            fl.begin_date = startdate;
                            fl.end_date = enddate;
                            fl.week = week;
                            fl.branch_no = sheetbranchlist;
                            fl.amt = oldprice;
                            fl.rate = pp;
                            if (clsflag == "1")
                            {
                                fl.item_clsno = itemcls;
                            }
                            else
                            {
                                fl.item_brandno = itemcls;
                            }
                            flowList.Add(fl);
                        }
                    }
                }
                else if (sheet_flag == "PW")
                {
                    // PW path: one store-wide rate per sheet, rule DD and range A. other2 supplies
                    // the rate pp, and the detail lines only supply extra codes.
                    DateTime now = DateTime.Now;
                    string branchno = SISString.TryStr(dr["branch_no"]).Trim();//分公司编号
                    DateTime startdate = SISString.TryDateTime(SISString.TryDateTime(dr["valid_date"],now).ToString("yyyy-MM-dd") + " 00:00:00",now);
                    DateTime enddate = SISString.TryDateTime(SISString.TryDateTime(dr["end_date"],now).ToString("yyyy-MM-dd") + " 23:59:59",now);
                    string week = SISString.TryStr(dr["week"]).Trim();
                    string  vipType= SISString.TryStr(dr["other1"]).Trim();
                    decimal  pp= SISString.TryDec(dr["other2"],0);
                    string  operid= SISString.TryStr(dr["oper_id"]).Trim();
                    string confirmman = SISString.TryStr(dr["confirm_man"]).Trim();
                    DateTime workdate = SISString.TryDateTime(dr["work_date"], now);
                    DateTime operdate = SISString.TryDateTime(dr["oper_date"], now);

                    // other1 "1" stores the member type "Y"; any other value stores the no-member
                    // value used elsewhere.
                    if(vipType=="1")
                    {
                        vipType = "Y";
                    }
                    else
                    {
                        vipType = "无";
                    }
                    string sheetbranchlist = "";
                    if (branchno.Length > 0 && branchno.ToUpper() == "ALL")
                    {
                        sheetbranchlist = defbranchlist;//全部门店
                    }
                    else
                    {
                        if (branchno.Length == branch_no.Length)
                        {
                            sheetbranchlist = branchno;
                        }
                        else
                        {
                            //根据促销单查询促销门店信息
                            sheetbranchlist = SISString.TryStr(dr["branchlist"]).Trim();//不一定存在branchlist这个字段
                        }
                        sheetbranchlist = sheetbranchlist.Replace(",", "|");
                        sheetbranchlist += "|";//默认格式 0004|0030|
                    }
                    DataTable dt3 = GetSpecSheetDetail(sheetno, "");
                    planno = "";
                    if (dt3 != null && dt3.Rows.Count > 0)
                    {
                        checkflag = true;
                        sheetNums += 1;
                        master = new t_pub_plan_master();
                        detailList.Clear();
                        detail_bList.Clear();
                        branchPlanList.Clear();
                        extList.Clear();
                        flowList.Clear();

                            planno = GetPlanNo(branch_no);//先生成一个方案单号
                            if (planno == "")
                            {
                                errMsg = "转换" + sheet_name + " 出错：获取新通用促销方案单号失败！";
                                return;
                            }
                            string[] branchsarr = sheetbranchlist.Split('|');
                            if (branchsarr.Length > 0)
                            {
                                foreach (string branchs in branchsarr)
                                {
                                    if (SISString.Str2Str(branchs).Trim().Length > 0)
                                    {
                                        t_pub_plan_branch pl = new t_pub_plan_branch();
                                        pl.plan_no = planno;
                                        pl.branch_no = branchs;
                                        branchPlanList.Add(pl);
                                    }
                                }
                            }
                            if (branchPlanList.Count == 1)
                            {
                                master.oper_branch = branchPlanList[0].branch_no;
                            }
                            else if (branchno.Length > 0 && branchno.ToUpper() == "ALL")
                            {
                                master.oper_branch = "ALL";
                            }
                            else
                            {
                                master.oper_branch = "多门店";
                            }
                            ruleno = "DD";
                            ranflag = "A";
                            int rowId = 0;//促销-控制行号
                            int rowId2 = 0;//商品明细-控制行号
                            int rowId3 = 0;//商品明细-控制行号
                            // All PW rows use row_id 1. R1 with pp, one detail_b with an empty
                            // item_no and one flow row with rate pp are written from the first
                            // line only.
                            foreach (DataRow dr3 in dt3.Rows)
                            {
                                string itemcls = SISString.TryStr(dr3["item_no"]).Trim();
                                rowId += 1;
                                if (rowId == 1)
                                {
                                    rowId2 += 1;
                                    master.plan_no = planno;
                                    master.rule_no = ruleno;
                                    master.range_flag = ranflag;//A-全场
                                    master.begin_date = startdate;
                                    master.end_date = enddate;
                                    master.vip_type = vipType;
                                    master.week = week;
                                    master.approve_flag = "1";
                                    master.confirm_man = confirmman;
                                    master.confirm_date = workdate;
                                    master.plan_memo = "原促销单号：" + sheetno;
                                    master.plan_name = sheet_name;
                                    master.oper_man = operid;
                                    master.oper_date = operdate;
                                    master.card_limit = "0";
                                }
                                if (rowId == 1)//第一行商品
                                {

                                    t_pub_plan_detail pd2 = new t_pub_plan_detail();
                                    pd2.plan_no = planno;
                                    pd2.row_id = rowId2;
                                    pd2.rule_para = "R1";
                                    pd2.rule_val = pp.ToString("#0.00");
                                    detailList.Add(pd2);

                                }
                                // Every line whose item_no is not NONE in any letter case adds
                                // EXT<n>, and further down a sendext row flagged "E" with no
                                // quantity. n counts only those lines, so lines A, NONE, B give
                                // EXT1 A and EXT2 B.
                                if (itemcls.ToUpper() != "NONE")
                                {
                                    rowId3 += 1;
                                    t_pub_plan_detail pd3 = new t_pub_plan_detail();//组装 从rowid3开始
                                    pd3.plan_no = planno;
                                    pd3.row_id = rowId2;
                                    pd3.rule_para = "EXT"+rowId3;
                                    pd3.rule_val = itemcls;
                                    detailList.Add(pd3);

                                }
                                if (rowId == 1)//第一行商品
                                {
                                    t_pub_plan_detail_b pdb1 = new t_pub_plan_detail_b();
                                    pdb1.plan_no = planno;
                                    pdb1.row_id = rowId2;
                                    pdb1.item_no = "";//商品条码
                                    pdb1.range_flag = ranflag;
                                    pdb1.value = pp;
                                    detail_bList.Add(pdb1);


                                    t_pub_plan_flow fl = new t_pub_plan_flow();
                                    fl.plan_no = planno;
                                    fl.plan_name = sheet_name;
                                    fl.plan_desc = master.plan_memo;
                                    fl.rule_no = ruleno + ranflag;
                                    fl.vip_type = vipType;
                                    fl.begin_date = startdate;
                                    fl.end_date = enddate;
                                    fl.week = week;
                                    fl.branch_no = sheetbranchlist;
                                    fl.rate = pp;
                                    flowList.Add(fl);
                                 
                                }
                                if (itemcls.ToUpper() != "NONE")//若不为NONE则插入消货商的流水表
                                {
                                    t_pub_plan_sendext ex = new t_pub_plan_sendext();
                                    ex.plan_no = planno;
                                    ex.row_id = rowId2;
                                    ex.item_no = itemcls;
                                    ex.item_flag="E";
                                    extList.Add(ex);
                                }
                            }
                    }
                }
                else if (sheet_flag == "PZ") //满赠促销
                {
                    // PZ path, rule FR, for the row's own branch. Besides dates and week, the
                    // source row feeds master fields from other columns: end_time to vip_type ("%"
                    // meaning none) and begin_time to Multiple_Flag. gift_qty goes to confirm_man
                    // and gift_item to oper_man, and gift_startdate and gift_enddate go to
                    // oper_date and confirm_date.
                    DateTime now = DateTime.Now;
                    string branchno = SISString.TryStr(dr["branch_no"]).Trim();//分公司编号
                    DateTime startdate = SISString.TryDateTime(SISString.TryDateTime(dr["start_date"], now).ToString("yyyy-MM-dd") + " 00:00:00", now);
                    DateTime enddate = SISString.TryDateTime(SISString.TryDateTime(dr["end_date"], now).ToString("yyyy-MM-dd") + " 23:59:59", now);
                    string week = SISString.TryStr(dr["week"]).Trim();
                    string vipType = SISString.TryStr(dr["end_time"]).Trim();
                    string begintime = SISString.TryStr(dr["begin_time"]).Trim();
                    string giftItem = SISString.TryStr(dr["gift_item"]).Trim();
                    string giftqty = SISString.TryStr(dr["gift_qty"]).Trim();
                    DateTime giftenddate = SISString.TryDateTime(dr["gift_enddate"], now);
                    DateTime giftstartdate = SISString.TryDateTime(dr["gift_startdate"], now);
                    string pqtype = SISString.TryStr(dr["clsflag"],"");
                    if (vipType == "%")
                    {
                        vipType = "无";
                    }
                    // The branch list is just the row's branch with a trailing pipe. One branch
                    // record is written, and oper_branch is that branch.
                    string sheetbranchlist = branchno + "|";

                    DataTable dt3 = GetSpecSheetDetail(sheetno, pqtype);
                    planno = "";
                    if (dt3 != null && dt3.Rows.Count > 0)
                    {
                        checkflag = true;
                        sheetNums += 1;
                        master = new t_pub_plan_master();
                        detailList.Clear();
                        detail_bList.Clear();
                        branchPlanList.Clear();
                        extList.Clear();
                        flowList.Clear();
                         planno = GetPlanNo(branch_no);//先生成一个方案单号
                            if (planno == "")
                            {
                                errMsg = "转换" + sheet_name + " 出错：获取新通用促销方案单号失败！";
                                return;
                            }
                                t_pub_plan_branch pl = new t_pub_plan_branch();
                                pl.plan_no = planno;
                                pl.branch_no = branchno;
                                branchPlanList.Add(pl);
                            master.oper_branch = branchno;//假如上级分部开窗口给一个分部促销一批货物，只能同相同同等级分部做增值
                            ruleno = "FR";//pos是FR
                            // clsflag, read as pqtype, chooses the range: ALL means whole store
                            // (A), E category (C), F brand (B), and anything else single item (I).
                            if(pqtype=="ALL")
                            {
                                ranflag = "A";
                            }
                            else if(pqtype=="E")//类别的
                            {
                                ranflag = "C";
                            }
                            else if (pqtype == "F")//品牌的
                            {
                                ranflag = "B";
                            }
                            else
                            {
                                ranflag = "I";
                            }
                            int rowId = 0;//促销-控制行号
                            int rowId2 = 0;//商品明细-控制行号
                            // Each line from t_pc_item_detail gets its own row_id, with T1 for
                            // sale_money and R1 for dis_money in two decimals. Unless item_cls is
                            // ALL, a CLS1, BRAND1 or ITEM1 line names it. For example, range C
                            // with item_cls 0012, sale_money 100 and dis_money 10 gives T1
                            // "100.00", R1 "10.00" and CLS1 "0012".
                            foreach (DataRow dr3 in dt3.Rows)
                            {
                                string itemcls = SISString.TryStr(dr3["item_cls"]).Trim();
                                decimal discount = SISString.TryDec(dr3["dis_money"],0);
                                decimal salemoney = SISString.TryDec(dr3["sale_money"], 0);
                                rowId += 1;
                                rowId2 += 1;
                                if (rowId == 1)
                                {
                                    master.plan_no = planno;
                                    master.rule_no = ruleno;
                                    master.range_flag = ranflag;//A-全场，C-类别，B-品牌，I-单品
                                    master.begin_date = startdate;
                                    master.end_date = enddate;
                                    master.vip_type = vipType;
                                    master.week = week;
                                    master.approve_flag = "1";
                                    master.confirm_man = giftqty;
                                    master.confirm_date = giftenddate;
                                    master.plan_memo = "原促销单号：" + sheetno;
                                    master.plan_name = sheet_name;
                                    master.oper_man = giftItem;
                                    master.oper_date = giftstartdate;//账期日
                                    master.card_limit = "0";
                                    master.Multiple_Flag= begintime;//是否满足多个条件增值
                                }
                                t_pub_plan_detail pd2 = new t_pub_plan_detail();
                                pd2.plan_no = planno;
                                pd2.row_id = rowId2;
                                pd2.rule_para = "T1";
                                pd2.rule_val = salemoney.ToString("#0.00");//增值
                                detailList.Add(pd2);


                                t_pub_plan_detail pd1 = new t_pub_plan_detail();
                                pd1.plan_no = planno;
                                pd1.row_id = rowId2;
                                pd1.rule_para = "R1";
                                pd1.rule_val = discount.ToString("#0.00");//赠送
                                detailList.Add(pd1);

                                if (itemcls.ToUpper() != "ALL")//全场的不存出
                                {
                                    t_pub_plan_detail pd3 = new t_pub_plan_detail();
                                    pd3.plan_no = planno;
                                    pd3.row_id = rowId2;
                                    if (ranflag == "C")
                                    {
                                        pd3.rule_para = "CLS1";
                                    }
                                    else if (ranflag == "B")
                                    {
                                        pd3.rule_para = "BRAND1";
                                    }
                                    else
                                    {
                                        pd3.rule_para = "ITEM1";
                                    }
                                    pd3.rule_val = itemcls;
                                    detailList.Add(pd3);
                                }

                                // detail_b stores sale_money as value and dis_money as extvalue,
                                // with an empty item_no for whole-store lines.
                                t_pub_plan_detail_b pdb1 = new t_pub_plan_detail_b();
                                pdb1.plan_no = planno;
                                pdb1.row_id = rowId2;
                                if (itemcls.ToUpper() == "ALL")//全场的不存出
                                {
                                    pdb1.item_no = "";//商品条码-
                                }
                                else
                                {
                                    pdb1.item_no = itemcls;//商品条码-
                                }
                                pdb1.range_flag = ranflag;
                                pdb1.value = salemoney;
                                pdb1.extvalue = discount;
                                detail_bList.Add(pdb1);

                                // The flow row holds sale_money and dis_money as amt and ex_amt,
                                // and puts item_cls into item_clsno, item_brandno or item_no by
                                // range. A whole-store line therefore puts "ALL" into item_no.
                                t_pub_plan_flow fl = new t_pub_plan_flow();
                                fl.plan_no = planno;
                                fl.plan_name = sheet_name;
                                fl.plan_desc = master.plan_memo;
                                fl.rule_no = ruleno + ranflag;
                                fl.vip_type = vipType;
                                fl.begin_date = startdate;
                                fl.end_date = enddate;
                                fl.week = week;
                                fl.branch_no = sheetbranchlist;
                                fl.amt = salemoney;
                                fl.ex_amt = discount;
                                if (ranflag == "C")
                                {
                                    fl.item_clsno = itemcls;
                                }
                                else if (ranflag == "B")
                                {
                                    fl.item_brandno = itemcls;
                                }
                                else
                                {
                                    fl.item_no = itemcls;
                                }
                            flowList.Add(fl);
                            }
                    }
                }
                //保存数据
                try
                {
                    // The save runs only when this row built a plan. A failure sets errMsg and
                    // ends the conversion, and earlier sheets stay committed.
                    if (checkflag)
                    {
                        SaveConvertProm(master, detailList, detail_bList, branchPlanList, extList, flowList);
                    }
                }
                catch (Exception ex)
                {
                    errMsg = "数据转换失败：" + ex.Message;
                    return;
                }
            }
        }
        #endregion
    }
    #endregion
}
