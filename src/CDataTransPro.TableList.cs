/*
 * Registers the table descriptors the transfer works from, filling yyt3_tbList and zm9_tbList with
 * one CTbInfo per lookup key inside the single method InitTbList. Each descriptor pairs a table
 * name with a Chinese caption and a DataType category. Some also carry a comma-separated orderCol
 * list, a dateCol, an isBussT flag, an isSpecSaveFlow flag or one child detail descriptor in
 * detailT. The two lists share most keys but differ in membership and in a few settings, so a
 * lookup has to choose the list before it reads a descriptor. Nothing is cleared first and every
 * registration is a plain Add, so a second call on the same instance adds every key again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DataTrans
{
    partial class CDataTransPro
    {
        /// <summary>
        /// 初始化表列表
        /// </summary>
        public void InitTbList() {
            // The yyt3_tbList block runs to completion before the zm9_tbList block starts, so an
            // exception in the first block leaves zm9_tbList untouched. Each Add passes a lookup
            // key and a new CTbInfo built with an object initializer. Any property the initializer
            // does not name keeps CTbInfo's own default, which is why most base-data rows set no
            // orderCol, dateCol or isBussT. No row reads another row, so rows within a block can
            // be reordered without changing any descriptor. Only the order in which they are added
            // changes.
            try {
                // On this row, as on most rows, the lookup key and tableEnName are the same
                // string. The key is what a caller searches with, and tableEnName is the name
                // carried on the descriptor. The two differ only on the t_rm_plan_* rows further
                // down, so code that builds table names from keys instead of tableEnName would go
                // wrong on exactly those rows. Keys must stay distinct within a list, because each
                // one is added once with no check beforehand.
                this.yyt3_tbList.Add("t_sys_customer", new CTbInfo() { tableEnName = "t_sys_customer", tableChName = "企业信息", dataType = DataType.bdOther });
                // Branch area and branch info each get a category of their own, branchArea and
                // branchInfo, instead of the shared bdOther. Any handling keyed on DataType
                // therefore treats these two tables apart from the generic base tables. Neither
                // row sets orderCol, so whatever default CTbInfo has for that property applies to
                // both.
                this.yyt3_tbList.Add("t_bd_branch_area", new CTbInfo() { tableEnName = "t_bd_branch_area", tableChName = "分店区域", dataType = DataType.branchArea });
                this.yyt3_tbList.Add("t_bd_branch_info", new CTbInfo() { tableEnName = "t_bd_branch_info", tableChName = "分店信息", dataType = DataType.branchInfo });
                // Item classes and item brands get their own categories, itemCls and itemBand. The
                // enum member name itemBand is used exactly as declared, so a rename of the enum
                // member must be repeated in this row and in its twin in the zm9_tbList block.
                this.yyt3_tbList.Add("t_bd_item_cls", new CTbInfo() { tableEnName = "t_bd_item_cls", tableChName = "商品类别", dataType = DataType.itemCls });
                this.yyt3_tbList.Add("t_bd_item_brand", new CTbInfo() { tableEnName = "t_bd_item_brand", tableChName = "商品品牌", dataType = DataType.itemBand });
                // Supplier and customer data is split across three rows. t_bd_supcust_info and
                // t_bd_supcust_item both carry DataType.supcustInfo, while t_bd_supcust_area has
                // supcustArea. A handler that selects by DataType.supcustInfo therefore receives
                // both the archive table and its item table.
                this.yyt3_tbList.Add("t_bd_supcust_info", new CTbInfo() { tableEnName = "t_bd_supcust_info", tableChName = "供应商客户档案", dataType = DataType.supcustInfo });
                this.yyt3_tbList.Add("t_bd_supcust_area", new CTbInfo() { tableEnName = "t_bd_supcust_area", tableChName = "供应商客户区域", dataType = DataType.supcustArea });
                // orderCol holds column names joined by commas in the order given. Here it is
                // "supcust_no,item_no": supcust_no comes first and item_no second, so two rows
                // with the same supcust_no are told apart by item_no. Rows with a single key
                // column, such as t_bd_item_info with item_no, hold one name and no comma.
                this.yyt3_tbList.Add("t_bd_supcust_item", new CTbInfo() { tableEnName = "t_bd_supcust_item", tableChName = "供应商客户商品", orderCol = "supcust_no,item_no", dataType = DataType.supcustInfo });
                this.yyt3_tbList.Add("t_bd_item_info", new CTbInfo() { tableEnName = "t_bd_item_info", tableChName = "商品档案", orderCol = "item_no", dataType = DataType.itemInfo });
                // Branch prices are keyed per branch and item, so orderCol lists branch_no first
                // and item_no second. The row has a category of its own, itemPcPrice. The same
                // column pair appears again on t_im_branch_stock and t_im_barcode_stock, which use
                // DataType.itemStock instead.
                this.yyt3_tbList.Add("t_pc_branch_price", new CTbInfo() { tableEnName = "t_pc_branch_price", tableChName = "商品机构价格表", orderCol = "branch_no,item_no", dataType = DataType.itemPcPrice });
                // Additional barcodes, combination items and item sub-codes all reuse
                // DataType.itemInfo from t_bd_item_info. Unlike that row, they set no orderCol.
                // Selecting by itemInfo in yyt3_tbList yields four descriptors, and only one of
                // them has an ordering column.
                this.yyt3_tbList.Add("t_bd_item_barcode", new CTbInfo() { tableEnName = "t_bd_item_barcode", tableChName = "附加条码", dataType = DataType.itemInfo });
                this.yyt3_tbList.Add("t_bd_item_combsplit", new CTbInfo() { tableEnName = "t_bd_item_combsplit", tableChName = "组合商品", dataType = DataType.itemInfo });
                this.yyt3_tbList.Add("t_bd_item_subcode", new CTbInfo() { tableEnName = "t_bd_item_subcode", tableChName = "商品子码表", dataType = DataType.itemInfo });
                // From here to t_bd_item_setup, every row is filed under DataType.bdOther with
                // neither orderCol nor dateCol. These tables differ only in name and caption.
                // Moving one of them to a dedicated category means changing dataType here and on
                // the matching zm9_tbList row, where one exists.
                this.yyt3_tbList.Add("t_bd_color_group", new CTbInfo() { tableEnName = "t_bd_color_group", tableChName = "花色组", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_bd_color_group_detail", new CTbInfo() { tableEnName = "t_bd_color_group_detail", tableChName = "花色组明细", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_bd_storeplace_info", new CTbInfo() { tableEnName = "t_bd_storeplace_info", tableChName = "库位信息", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_im_stock_target", new CTbInfo() { tableEnName = "t_im_stock_target", tableChName = "商品存量指标", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_bd_item_specinfo", new CTbInfo() { tableEnName = "t_bd_item_specinfo", tableChName = "多规格商品设置", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_bd_selfpurchase_master", new CTbInfo() { tableEnName = "t_bd_selfpurchase_master", tableChName = "加盟店自采商品申请单主表", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_bd_selfpurchase_detail", new CTbInfo() { tableEnName = "t_bd_selfpurchase_detail", tableChName = "加盟店自采商品申请单明细", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_bd_item_self", new CTbInfo() { tableEnName = "t_bd_item_self", tableChName = "加盟店自采商品", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_bd_auto_subno", new CTbInfo() { tableEnName = "t_bd_auto_subno", tableChName = "商品自动编码设置", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_bd_item_setup", new CTbInfo() { tableEnName = "t_bd_item_setup", tableChName = "新品默认值", dataType = DataType.bdOther });
                // The operator archive and both permission tables share DataType.operInfo. Only
                // t_sys_oper_data_grant sets an orderCol, "oper_id,item_no", so its rows are
                // ordered per operator and then per item. The other two rows fall back to the
                // CTbInfo default.
                this.yyt3_tbList.Add("t_sys_operator", new CTbInfo() { tableEnName = "t_sys_operator", tableChName = "操作员档案", dataType = DataType.operInfo });
                this.yyt3_tbList.Add("t_sys_data_grant", new CTbInfo() { tableEnName = "t_sys_data_grant", tableChName = "操作员类别品牌权限", dataType = DataType.operInfo });
                this.yyt3_tbList.Add("t_sys_oper_data_grant", new CTbInfo() { tableEnName = "t_sys_oper_data_grant", tableChName = "操作员数据权限", orderCol = "oper_id,item_no", dataType = DataType.operInfo });
                this.yyt3_tbList.Add("t_rm_saleman", new CTbInfo() { tableEnName = "t_rm_saleman", tableChName = "营业员信息", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_rm_saleman_detail", new CTbInfo() { tableEnName = "t_rm_saleman_detail", tableChName = "营业员职务提成设置", dataType = DataType.bdOther });
                // System parameters and base codes each get a category of their own, systemVar and
                // baseCode. t_fm_recpay_flow, two rows down, gets recPayInfo. These three tables
                // therefore sit outside the bdOther group even though they are also base data.
                this.yyt3_tbList.Add("t_sys_system", new CTbInfo() { tableEnName = "t_sys_system", tableChName = "系统参数", dataType = DataType.systemVar });
                this.yyt3_tbList.Add("t_bd_base_code", new CTbInfo() { tableEnName = "t_bd_base_code", tableChName = "基础代码", dataType = DataType.baseCode });
                this.yyt3_tbList.Add("t_bd_payment_info", new CTbInfo() { tableEnName = "t_bd_payment_info", tableChName = "付款方式", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_fm_recpay_flow", new CTbInfo() { tableEnName = "t_fm_recpay_flow", tableChName = "供应商客户账款", dataType = DataType.recPayInfo });
                // The member section follows, and most of its rows carry DataType.vipInfo.
                // t_rm_vip_info and t_rm_vip_motherhood_identity set orderCol to card_id, so their
                // rows are keyed by card. In zm9_tbList only t_rm_vip_info keeps that setting, and
                // its motherhood row has no orderCol.
                this.yyt3_tbList.Add("t_rm_vip_type", new CTbInfo() { tableEnName = "t_rm_vip_type", tableChName = "会员等级", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_info", new CTbInfo() { tableEnName = "t_rm_vip_info", tableChName = "会员档案", orderCol = "card_id", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_motherhood_identity", new CTbInfo() { tableEnName = "t_rm_vip_motherhood_identity", tableChName = "会员宝宝信息", orderCol = "card_id", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_info_tag", new CTbInfo() { tableEnName = "t_rm_vip_info_tag", tableChName = "会员标签", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_reference", new CTbInfo() { tableEnName = "t_rm_vip_reference", tableChName = "积分规则", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_set", new CTbInfo() { tableEnName = "t_rm_vip_set", tableChName = "积分规则2", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_vip_storedacc_set", new CTbInfo() { tableEnName = "t_vip_storedacc_set", tableChName = "计次消费积分规则", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_area_group", new CTbInfo() { tableEnName = "t_rm_vip_area_group", tableChName = "会员使用范围设置", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_area", new CTbInfo() { tableEnName = "t_rm_vip_area", tableChName = "会员区域", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_vip_baby_section_set", new CTbInfo() { tableEnName = "t_vip_baby_section_set", tableChName = "宝宝属性区间定义", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_subaccount", new CTbInfo() { tableEnName = "t_rm_vip_subaccount", tableChName = "会员赠送储值", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_specsav", new CTbInfo() { tableEnName = "t_rm_vip_specsav", tableChName = "会员专项储值", dataType = DataType.vipInfo });
                // This is the only row in either list that sets isSpecSaveFlow, and here it marks
                // t_rm_vip_savelist as a vipInfo table. The same key in zm9_tbList describes a
                // different role: a BussSaveList business table with dateCol ope_date. In
                // yyt3_tbList that role belongs to t_rm_vip_savelist2, so handling of this key
                // depends on which list it came from.
                this.yyt3_tbList.Add("t_rm_vip_savelist", new CTbInfo() { tableEnName = "t_rm_vip_savelist", tableChName = "会员专项储值充值流水", dataType = DataType.vipInfo, isSpecSaveFlow = true });
                this.yyt3_tbList.Add("t_sys_saving_grant", new CTbInfo() { tableEnName = "t_sys_saving_grant", tableChName = "加盟店储值授权", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_saveset", new CTbInfo() { tableEnName = "t_rm_vip_saveset", tableChName = "储值优惠规则", dataType = DataType.vipInfo });
                // t_rm_vip_stored_favor sits among the member tables but is filed under
                // DataType.itemStore with the stored-item tables. It is the category, not the name
                // prefix or the position in this list, that groups a row.
                this.yyt3_tbList.Add("t_rm_vip_stored_favor", new CTbInfo() { tableEnName = "t_rm_vip_stored_favor", tableChName = "计次充值优惠", dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_rm_vip_item", new CTbInfo() { tableEnName = "t_rm_vip_item", tableChName = "会员赠送商品设置", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_itemlist", new CTbInfo() { tableEnName = "t_rm_vip_itemlist", tableChName = "会员赠送商品", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_send_item", new CTbInfo() { tableEnName = "t_rm_vip_send_item", tableChName = "新会员赠送设置", dataType = DataType.vipInfo });
                // The SMS settings table and the five member-visit tables use DataType.bdOther
                // even though several of them carry member-related names. They are grouped with
                // generic base data rather than with vipInfo.
                this.yyt3_tbList.Add("mess_t_sys_system", new CTbInfo() { tableEnName = "mess_t_sys_system", tableChName = "短信设置", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_rm_vip_visit_cls", new CTbInfo() { tableEnName = "t_rm_vip_visit_cls", tableChName = "回访主题类型", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_rm_vip_visit_master", new CTbInfo() { tableEnName = "t_rm_vip_visit_master", tableChName = "回访主题", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_rm_vip_visit_detail", new CTbInfo() { tableEnName = "t_rm_vip_visit_detail", tableChName = "回访主题内容", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_rm_vip_visit", new CTbInfo() { tableEnName = "t_rm_vip_visit", tableChName = "会员回访", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_vip_init_member_class", new CTbInfo() { tableEnName = "t_vip_init_member_class", tableChName = "会员线上注册默认等级设置", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_item_useday", new CTbInfo() { tableEnName = "t_rm_vip_item_useday", tableChName = "会员商品可用天数设置", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_rm_vip_good", new CTbInfo() { tableEnName = "t_rm_vip_good", tableChName = "会员礼品规则", dataType = DataType.vipInfo });
                // Gift certificates and all their supporting tables carry DataType.giftInfo. Only
                // t_rm_gift_certificate sets an orderCol, giftcert_no. The initializer names
                // dataType before orderCol here, which has no effect, because object initializer
                // members are independent assignments.
                this.yyt3_tbList.Add("t_rm_gift_certificate", new CTbInfo() { tableEnName = "t_rm_gift_certificate", tableChName = "礼券", dataType = DataType.giftInfo, orderCol = "giftcert_no" });
                this.yyt3_tbList.Add("t_rm_gift_class", new CTbInfo() { tableEnName = "t_rm_gift_class", tableChName = "礼券类别", dataType = DataType.giftInfo });
                this.yyt3_tbList.Add("t_rm_gift_bag_detail", new CTbInfo() { tableEnName = "t_rm_gift_bag_detail", tableChName = "券包明细", dataType = DataType.giftInfo });
                this.yyt3_tbList.Add("t_rm_gift_type_branch", new CTbInfo() { tableEnName = "t_rm_gift_type_branch", tableChName = "礼券类别可使用门店", dataType = DataType.giftInfo });
                this.yyt3_tbList.Add("t_rm_gift_type_extitem", new CTbInfo() { tableEnName = "t_rm_gift_type_extitem", tableChName = "礼券类别不可购买商品", dataType = DataType.giftInfo });
                this.yyt3_tbList.Add("t_rm_gift_type", new CTbInfo() { tableEnName = "t_rm_gift_type", tableChName = "礼券类型", dataType = DataType.giftInfo });
                // The stored-item and package section uses DataType.itemStore throughout,
                // including the technician and appointment tables. No row in the section sets
                // orderCol or dateCol.
                this.yyt3_tbList.Add("t_rm_vip_stored_flow", new CTbInfo() { tableEnName = "t_rm_vip_stored_flow", tableChName = "计次项目", dataType = DataType.itemStore });
                // This is the only row in yyt3_tbList that writes isBussT = false explicitly.
                // Every other row either sets it true or leaves it at the CTbInfo default.
                // Removing the assignment changes nothing only if that default is also false.
                this.yyt3_tbList.Add("t_rm_vip_stored_saleflow", new CTbInfo() { tableEnName = "t_rm_vip_stored_saleflow", tableChName = "计次项目消费流水", isBussT = false, dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_rm_vip_stored_item", new CTbInfo() { tableEnName = "t_rm_vip_stored_item", tableChName = "计次产品1", dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_rm_vip_stored_iteminfo", new CTbInfo() { tableEnName = "t_rm_vip_stored_iteminfo", tableChName = "计次产品2", dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_rm_vip_stored", new CTbInfo() { tableEnName = "t_rm_vip_stored", tableChName = "客户计次项目", dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_rm_vip_stored_rela", new CTbInfo() { tableEnName = "t_rm_vip_stored_rela", tableChName = "计次项目关联表", dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_bd_technician_grade", new CTbInfo() { tableEnName = "t_bd_technician_grade", tableChName = "技艺级别", dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_bd_technician_info", new CTbInfo() { tableEnName = "t_bd_technician_info", tableChName = "技师信息", dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_rm_vip_appointment", new CTbInfo() { tableEnName = "t_rm_vip_appointment", tableChName = "服务预约记录", dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_rm_vip_package_cls", new CTbInfo() { tableEnName = "t_rm_vip_package_cls", tableChName = "套餐类别", dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_rm_vip_packageinfo", new CTbInfo() { tableEnName = "t_rm_vip_packageinfo", tableChName = "计次套餐项目", dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_rm_vip_package_server", new CTbInfo() { tableEnName = "t_rm_vip_package_server", tableChName = "计次套餐明细", dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_rm_vip_stored_package", new CTbInfo() { tableEnName = "t_rm_vip_stored_package", tableChName = "客户计次套餐", dataType = DataType.itemStore });
                this.yyt3_tbList.Add("t_rm_deduct_plan_master", new CTbInfo() { tableEnName = "t_rm_deduct_plan_master", tableChName = "商品提成方案", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_rm_deduct_plan_detail", new CTbInfo() { tableEnName = "t_rm_deduct_plan_detail", tableChName = "商品提成方案明细", dataType = DataType.bdOther });
                // Deposit data and the customer deposit ledger are base-data rows that still carry
                // ordering: com_no for t_rm_saleflow_jc_master and "flow_no,flow_id" for
                // t_rm_salespe_info. t_rm_saleflow_jc_master has its own category, itemJc, while
                // the ledger stays in bdOther.
                this.yyt3_tbList.Add("t_rm_saleflow_jc_master", new CTbInfo() { tableEnName = "t_rm_saleflow_jc_master", tableChName = "寄存数据", dataType = DataType.itemJc, orderCol = "com_no" });
                this.yyt3_tbList.Add("t_rm_salespe_info", new CTbInfo() { tableEnName = "t_rm_salespe_info", tableChName = "客户订金挂账表", dataType = DataType.bdOther, orderCol = "flow_no,flow_id" });
                this.yyt3_tbList.Add("t_sys_pos_status", new CTbInfo() { tableEnName = "t_sys_pos_status", tableChName = "POS登记表", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_rm_function", new CTbInfo() { tableEnName = "t_rm_function", tableChName = "前台功能快捷键", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_sys_pos_printer", new CTbInfo() { tableEnName = "t_sys_pos_printer", tableChName = "POS打印机列表", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_sys_pos_display", new CTbInfo() { tableEnName = "t_sys_pos_display", tableChName = "POS客显列表", dataType = DataType.bdOther });
                // The customer order flow is a bdOther row ordered by com_no, the same column the
                // sale and pay flows use further down. It does not set isBussT, unlike those
                // flows.
                this.yyt3_tbList.Add("t_rm_order_saleflow", new CTbInfo() { tableEnName = "t_rm_order_saleflow", tableChName = "客户订货流水", dataType = DataType.bdOther, orderCol = "com_no" });
                // These four keys use the t_rm_plan_* prefix, but their tableEnName values are
                // t_pub_plan_master, t_pub_plan_detail, t_pub_plan_branch and t_pub_plan_flow. A
                // lookup of "t_rm_plan_detail" therefore yields a descriptor naming
                // t_pub_plan_detail, with orderCol "plan_no,row_id,rule_para" and caption 促销明细.
                this.yyt3_tbList.Add("t_rm_plan_master", new CTbInfo() { tableEnName = "t_pub_plan_master", tableChName = "促销主表", dataType = DataType.promSheet });
                this.yyt3_tbList.Add("t_rm_plan_detail", new CTbInfo() { tableEnName = "t_pub_plan_detail", tableChName = "促销明细", orderCol = "plan_no,row_id,rule_para", dataType = DataType.promSheet });
                this.yyt3_tbList.Add("t_rm_plan_branch", new CTbInfo() { tableEnName = "t_pub_plan_branch", tableChName = "促销门店", orderCol = "plan_no,branch_no", dataType = DataType.promSheet });
                this.yyt3_tbList.Add("t_rm_plan_flow", new CTbInfo() { tableEnName = "t_pub_plan_flow", tableChName = "促销明细2", orderCol = "id", dataType = DataType.promSheet });
                // In yyt3_tbList these t_pub_plan_* keys name the same tables a second time, next
                // to the t_rm_plan_* rows above. Each of the four physical tables thus has two
                // descriptors with the same orderCol and category but different captions.
                // Iterating the whole list reaches t_pub_plan_master, t_pub_plan_detail,
                // t_pub_plan_branch and t_pub_plan_flow twice each.
                this.yyt3_tbList.Add("t_pub_plan_master", new CTbInfo() { tableEnName = "t_pub_plan_master", tableChName = "通用促销主表", dataType = DataType.promSheet });
                this.yyt3_tbList.Add("t_pub_plan_detail", new CTbInfo() { tableEnName = "t_pub_plan_detail", tableChName = "通用促销明细", orderCol = "plan_no,row_id,rule_para", dataType = DataType.promSheet });
                // The detail backup table and the exception-rule table exist in yyt3_tbList only,
                // with orderCol flow_id and DataType.promSheet. zm9_tbList has no t_pub_plan_*
                // keys at all, so neither table can be looked up there.
                this.yyt3_tbList.Add("t_pub_plan_detail_b", new CTbInfo() { tableEnName = "t_pub_plan_detail_b", tableChName = "通用促销明细备份表", orderCol = "flow_id", dataType = DataType.promSheet });
                this.yyt3_tbList.Add("t_pub_plan_branch", new CTbInfo() { tableEnName = "t_pub_plan_branch", tableChName = "通用促销门店", orderCol = "plan_no,branch_no", dataType = DataType.promSheet });
                this.yyt3_tbList.Add("t_pub_plan_flow", new CTbInfo() { tableEnName = "t_pub_plan_flow", tableChName = "通用促销明细2", orderCol = "id", dataType = DataType.promSheet });
                this.yyt3_tbList.Add("t_pub_plan_sendext", new CTbInfo() { tableEnName = "t_pub_plan_sendext", tableChName = "通用促销例外规则", orderCol = "flow_id", dataType = DataType.promSheet });
                // The branch special-stored-value setup consists of a master, a branch table and a
                // detail table. They are registered as three independent vipInfo rows rather than
                // as a master with detailT, so each one is found by its own key.
                this.yyt3_tbList.Add("t_vip_special_sv_master", new CTbInfo() { tableEnName = "t_vip_special_sv_master", tableChName = "门店专项储值设定", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_vip_special_sv_branch", new CTbInfo() { tableEnName = "t_vip_special_sv_branch", tableChName = "门店专项储值设定-门店", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_vip_special_sv_detail", new CTbInfo() { tableEnName = "t_vip_special_sv_detail", tableChName = "门店专项储值设定-明细", dataType = DataType.vipInfo });
                this.yyt3_tbList.Add("t_da_sale_plan", new CTbInfo() { tableEnName = "t_da_sale_plan", tableChName = "门店销售计划", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_rm_wis_device_setup", new CTbInfo() { tableEnName = "t_rm_wis_device_setup", tableChName = "人脸识别设置", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_rm_vip_buycls_relevance", new CTbInfo() { tableEnName = "t_rm_vip_buycls_relevance", tableChName = "竖屏领券设置", dataType = DataType.bdOther });



                // Departments, employees and web users close the base data in yyt3_tbList.
                // zm9_tbList registers the first two but not t_sys_webuser.
                this.yyt3_tbList.Add("t_sys_dept", new CTbInfo() { tableEnName = "t_sys_dept", tableChName = "行政部门", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_sys_emp", new CTbInfo() { tableEnName = "t_sys_emp", tableChName = "员工档案", dataType = DataType.bdOther });
                this.yyt3_tbList.Add("t_sys_webuser", new CTbInfo() { tableEnName = "t_sys_webuser", tableChName = "Web用户", dataType = DataType.bdOther });
                // Item stock and sub-code stock use DataType.itemStock with orderCol
                // "branch_no,item_no", the same pair as the branch price table. Only
                // t_im_branch_stock also appears in zm9_tbList.
                this.yyt3_tbList.Add("t_im_branch_stock", new CTbInfo() { tableEnName = "t_im_branch_stock", tableChName = "商品库存", orderCol = "branch_no,item_no", dataType = DataType.itemStock });
                this.yyt3_tbList.Add("t_im_barcode_stock", new CTbInfo() { tableEnName = "t_im_barcode_stock", tableChName = "子码库存", orderCol = "branch_no,item_no", dataType = DataType.itemStock });
                // The marketing-plan rows from here to t_vip_mk_plain_detail all carry
                // DataType.vmSheet. Their masters and details are registered as separate keys, not
                // nested through detailT. The only ordering set in the section is
                // "plan_no,card_id" on t_vip_mk_plan_detail. None of these tables has a row in
                // zm9_tbList.
                this.yyt3_tbList.Add("t_vip_saleman_plain_master", new CTbInfo() { tableEnName = "t_vip_saleman_plain_master", tableChName = "营销员考核提成方案", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_saleman_plain_oper", new CTbInfo() { tableEnName = "t_vip_saleman_plain_oper", tableChName = "营销员考核提成方案-营销员", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_saleman_plain_type", new CTbInfo() { tableEnName = "t_vip_saleman_plain_type", tableChName = "营销员考核提成方案-提成类型", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_saleman_plain_detail", new CTbInfo() { tableEnName = "t_vip_saleman_plain_detail", tableChName = "营销员考核提成方案-明细", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_baby_send_master", new CTbInfo() { tableEnName = "t_vip_baby_send_master", tableChName = "宝宝营销方案", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_baby_send_branch", new CTbInfo() { tableEnName = "t_vip_baby_send_branch", tableChName = "宝宝营销方案-营销门店", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_baby_send_detail", new CTbInfo() { tableEnName = "t_vip_baby_send_detail", tableChName = "宝宝营销方案-明细", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_father_card_master", new CTbInfo() { tableEnName = "t_vip_father_card_master", tableChName = "会员分销提成方案", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_father_card_detail", new CTbInfo() { tableEnName = "t_vip_father_card_detail", tableChName = "会员分销提成方案-明细", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_mk_plan_master", new CTbInfo() { tableEnName = "t_vip_mk_plan_master", tableChName = "会员精准营销方案", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_mk_plan_item", new CTbInfo() { tableEnName = "t_vip_mk_plan_item", tableChName = "会员精准营销方案-赠送商品", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_mk_plan_detail", new CTbInfo() { tableEnName = "t_vip_mk_plan_detail", tableChName = "会员精准营销方案-明细", dataType = DataType.vmSheet, orderCol = "plan_no,card_id" });
                this.yyt3_tbList.Add("t_vip_sav_plain_master", new CTbInfo() { tableEnName = "t_vip_sav_plain_master", tableChName = "会员充值营销", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_sav_plain_branch", new CTbInfo() { tableEnName = "t_vip_sav_plain_branch", tableChName = "会员充值营销-分店", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_sav_plain_detail", new CTbInfo() { tableEnName = "t_vip_sav_plain_detail", tableChName = "会员充值营销-明细", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_call_task", new CTbInfo() { tableEnName = "t_vip_call_task", tableChName = "营销员沟通计划模版", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_rm_task_master", new CTbInfo() { tableEnName = "t_rm_task_master", tableChName = "营销员沟通计划", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_rm_task_detail", new CTbInfo() { tableEnName = "t_rm_task_detail", tableChName = "营销员沟通计划-明细", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_rm_task_flow_master", new CTbInfo() { tableEnName = "t_rm_task_flow_master", tableChName = "营销员沟通登记", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_rm_task_flow_detail", new CTbInfo() { tableEnName = "t_rm_task_flow_detail", tableChName = "营销员沟通登记-明细", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_mk_plain_master", new CTbInfo() { tableEnName = "t_vip_mk_plain_master", tableChName = "其他营销方案", dataType = DataType.vmSheet });
                this.yyt3_tbList.Add("t_vip_mk_plain_detail", new CTbInfo() { tableEnName = "t_vip_mk_plain_detail", tableChName = "其他营销方案-明细", dataType = DataType.vmSheet });
                // These two deduction tables are filed under DataType.bussOther, but unlike the
                // rows that follow they do not set isBussT. A check on isBussT and a check on
                // DataType.bussOther can therefore disagree for t_vip_saleman_check_deduct and
                // t_da_saleman_deduct_flow.
                this.yyt3_tbList.Add("t_vip_saleman_check_deduct", new CTbInfo() { tableEnName = "t_vip_saleman_check_deduct", tableChName = "营销员考核提成明细", dataType = DataType.bussOther, orderCol = "oper_id,month_date" });
                this.yyt3_tbList.Add("t_da_saleman_deduct_flow", new CTbInfo() { tableEnName = "t_da_saleman_deduct_flow", tableChName = "营销员销售提成明细", dataType = DataType.bussOther, orderCol = "flow_id" });
                // From here on, most rows set isBussT = true. The four rows starting here combine
                // isBussT with DataType.bussOther and set neither orderCol nor dateCol.
                this.yyt3_tbList.Add("t_order_bill_weixin", new CTbInfo() { tableEnName = "t_order_bill_weixin", tableChName = "微商城订单", isBussT = true, dataType = DataType.bussOther });
                this.yyt3_tbList.Add("wxsf_member_save_list", new CTbInfo() { tableEnName = "wxsf_member_save_list", tableChName = "微商城订单储值支付表", isBussT = true, dataType = DataType.bussOther });
                this.yyt3_tbList.Add("t_wxsf_pay_list", new CTbInfo() { tableEnName = "t_wxsf_pay_list", tableChName = "微商城订单付款明细", isBussT = true, dataType = DataType.bussOther });
                this.yyt3_tbList.Add("t_rm_vip_stored_technician", new CTbInfo() { tableEnName = "t_rm_vip_stored_technician", tableChName = "技师提成明细", isBussT = true, dataType = DataType.bussOther });
                // Sale and stock flows are ordered by their flow or ticket column: flow_id for
                // t_im_flow and t_rm_pos_account, and com_no for t_rm_saleflow_jc, t_rm_saleflow
                // and t_rm_payflow. The categories differ: imFlow, bussOther for the deposit
                // pickup flow, and saleFlow for the last three.
                this.yyt3_tbList.Add("t_im_flow", new CTbInfo() { tableEnName = "t_im_flow", tableChName = "出入库流水", orderCol = "flow_id", isBussT = true, dataType = DataType.imFlow });
                this.yyt3_tbList.Add("t_rm_saleflow_jc", new CTbInfo() { tableEnName = "t_rm_saleflow_jc", tableChName = "寄存取货流水", isBussT = true, orderCol = "com_no", dataType = DataType.bussOther });
                this.yyt3_tbList.Add("t_rm_saleflow", new CTbInfo() { tableEnName = "t_rm_saleflow", tableChName = "销售流水", isBussT = true, orderCol = "com_no", dataType = DataType.saleFlow });
                this.yyt3_tbList.Add("t_rm_payflow", new CTbInfo() { tableEnName = "t_rm_payflow", tableChName = "付款流水", isBussT = true, orderCol = "com_no", dataType = DataType.saleFlow });
                this.yyt3_tbList.Add("t_rm_pos_account", new CTbInfo() { tableEnName = "t_rm_pos_account", tableChName = "前台收银对账记录", isBussT = true, orderCol = "flow_id", dataType = DataType.saleFlow });
                // The daily and monthly summary tables order by "oper_date,branch_no,item_no":
                // date first, then branch, then item. t_rm_casher_daysum_giv uses oper_id in place
                // of item_no and carries DataType.saleFlow rather than a summary category.
                // t_da_saleman_daysum, a few rows down, reuses jxcSum.
                this.yyt3_tbList.Add("t_rm_daysum", new CTbInfo() { tableEnName = "t_rm_daysum", tableChName = "销售汇总", isBussT = true, orderCol = "oper_date,branch_no,item_no", dataType = DataType.saleSum });
                this.yyt3_tbList.Add("t_rm_casher_daysum_giv", new CTbInfo() { tableEnName = "t_rm_casher_daysum_giv", tableChName = "收银员赠送汇总", isBussT = true, orderCol = "oper_date,branch_no,oper_id", dataType = DataType.saleFlow });
                this.yyt3_tbList.Add("t_da_jxc_daysum", new CTbInfo() { tableEnName = "t_da_jxc_daysum", tableChName = "进销存日汇总", isBussT = true, orderCol = "oper_date,branch_no,item_no", dataType = DataType.jxcSum });
                this.yyt3_tbList.Add("t_da_jxc_month", new CTbInfo() { tableEnName = "t_da_jxc_month", tableChName = "进销存月汇总", isBussT = true, orderCol = "oper_date,branch_no,item_no", dataType = DataType.jxcSum });
                // These rows are the first in the list to set dateCol. The member point and
                // stored-value flows name it ope_date, while the point-reward exchange flow uses
                // oper_date. Code that filters by date has to read dateCol from the descriptor
                // rather than assume one column name.
                this.yyt3_tbList.Add("t_rm_vip_acclist", new CTbInfo() { tableEnName = "t_rm_vip_acclist", tableChName = "会员积分流水", isBussT = true, dateCol = "ope_date", orderCol = "flow_id", dataType = DataType.bussAccList });
                this.yyt3_tbList.Add("t_rm_vip_savelist2", new CTbInfo() { tableEnName = "t_rm_vip_savelist2", tableChName = "会员储值流水", isBussT = true, dateCol = "ope_date", orderCol = "flow_id", dataType = DataType.BussSaveList });
                this.yyt3_tbList.Add("t_rm_vip_good_flow", new CTbInfo() { tableEnName = "t_rm_vip_good_flow", tableChName = "会员积分奖励兑换流水", isBussT = true, dateCol = "oper_date", orderCol = "flow_no", dataType = DataType.bussAccList });
                this.yyt3_tbList.Add("t_da_saleman_daysum", new CTbInfo() { tableEnName = "t_da_saleman_daysum", tableChName = "营业员日结表", isBussT = true, orderCol = "oper_date,branch_no,item_no", dataType = DataType.jxcSum });
                // The combination/split sheet is the first master with a nested detail. Its
                // detailT list holds a single child CTbInfo, and that child has no key of its own
                // in yyt3_tbList, so it is reached only through this master. This master sets
                // dateCol but no orderCol.
                this.yyt3_tbList.Add("t_im_comb_split_master", new CTbInfo()
                {
                    tableEnName = "t_im_comb_split_master",
                    tableChName = "组合拆分单",
                    isBussT = true,
                    dateCol = "oper_date",
                    dataType = DataType.bussOther,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            // The child sets only isBussT, its names and orderCol
                            // "sheet_no,item_no". It has no dateCol and no dataType, so both keep
                            // the CTbInfo defaults. Any date filtering or category handling for
                            // the detail has to come from the master.
                            isBussT = true, 
                            tableEnName = "t_im_comb_split_detail", 
                            tableChName = "组合拆分单明细", 
                            orderCol ="sheet_no,item_no"
                       }
                    }
                });
                // The purchase sheet master sets both dateCol and orderCol to oper_date. Its
                // single child, t_pm_sheet_detail, is ordered by flow_id. The same master/child
                // shape repeats below for the transfer, wholesale, stock-check and price-change
                // sheets, each with its own DataType.
                this.yyt3_tbList.Add("t_pm_sheet_master", new CTbInfo()
                {
                    tableEnName = "t_pm_sheet_master",
                    tableChName = "采购单",
                    isBussT = true,
                    dateCol = "oper_date",
                    orderCol = "oper_date",
                    dataType = DataType.pmSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_pm_sheet_detail", 
                            tableChName = "采购单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                // The transfer sheet has the same layout as the purchase sheet: oper_date for
                // dateCol and orderCol, and a single flow_id-ordered child, t_im_sheet_detail. The
                // category is imSheet. Note that t_im_flow above uses imFlow, not imSheet.
                this.yyt3_tbList.Add("t_im_sheet_master", new CTbInfo()
                {
                    tableEnName = "t_im_sheet_master",
                    tableChName = "调拨单",
                    isBussT = true,
                    dateCol = "oper_date",
                    orderCol = "oper_date",
                    dataType = DataType.imSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_im_sheet_detail", 
                            tableChName = "调拨单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                // The wholesale sheet repeats the master/child shape with DataType.wmSheet. Its
                // child, t_wm_sheet_detail, is ordered by flow_id and inherits no category from
                // the master.
                this.yyt3_tbList.Add("t_wm_sheet_master", new CTbInfo()
                {
                    tableEnName = "t_wm_sheet_master",
                    tableChName = "批发单",
                    isBussT = true,
                    dateCol = "oper_date",
                    orderCol = "oper_date",
                    dataType = DataType.wmSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_wm_sheet_detail", 
                            tableChName = "批发单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                // The four stock-check side tables are standalone rows with DataType.BussCheck.
                // Their orderCol values differ: "sheet_no,oper_date" for the check record, flow_id
                // for the check stock, and "sheet_no,branch_no,item_no" for both backups. None of
                // them sets dateCol, unlike t_im_check_master just below.
                this.yyt3_tbList.Add("t_im_check_init", new CTbInfo() { tableEnName = "t_im_check_init", tableChName = "盘点记录表", isBussT = true, orderCol = "sheet_no,oper_date", dataType = DataType.BussCheck });
                this.yyt3_tbList.Add("t_im_check_sum", new CTbInfo() { tableEnName = "t_im_check_sum", tableChName = "盘点库存表", isBussT = true, orderCol = "flow_id", dataType = DataType.BussCheck });
                this.yyt3_tbList.Add("t_im_check_bak", new CTbInfo() { tableEnName = "t_im_check_bak", tableChName = "盘点库存备份表", isBussT = true, orderCol = "sheet_no,branch_no,item_no", dataType = DataType.BussCheck });
                this.yyt3_tbList.Add("t_im_check_bak2", new CTbInfo() { tableEnName = "t_im_check_bak2", tableChName = "盘点库存备份表2", isBussT = true, orderCol = "sheet_no,branch_no,item_no", dataType = DataType.BussCheck });
                // The stock-check master shares DataType.BussCheck with the four side tables
                // above. It is the only one of the five that carries dateCol and a nested detail,
                // t_im_check_detail, ordered by flow_id.
                this.yyt3_tbList.Add("t_im_check_master", new CTbInfo()
                {
                    tableEnName = "t_im_check_master",
                    tableChName = "盘点单",
                    isBussT = true,
                    dateCol = "oper_date",
                    orderCol = "oper_date",
                    dataType = DataType.BussCheck,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_im_check_detail", 
                            tableChName = "盘点单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                // The price-change sheet follows the purchase-sheet layout with DataType.pcSheet.
                // Its master is ordered by oper_date, and its detail, t_pc_price_flow_detail, by
                // flow_id.
                this.yyt3_tbList.Add("t_pc_price_flow_master", new CTbInfo()
                {
                    tableEnName = "t_pc_price_flow_master",
                    tableChName = "调价单",
                    isBussT = true,
                    dateCol = "oper_date",
                    orderCol = "oper_date",
                    dataType = DataType.pcSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_pc_price_flow_detail", 
                            tableChName = "调价单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                // The payment-in sheet master sets dateCol but no orderCol, as do the fee,
                // settlement, branch-fee and branch-score masters that follow. Only their detail
                // children carry an ordering column, flow_id.
                this.yyt3_tbList.Add("t_rm_payin_master", new CTbInfo()
                {
                    tableEnName = "t_rm_payin_master",
                    tableChName = "缴款单",
                    isBussT = true,
                    dateCol = "oper_date",
                    dataType = DataType.bussOther,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_rm_payin_detail", 
                            tableChName = "缴款单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                // The fee, settlement and branch-fee sheets all carry DataType.fmSheet and share
                // one shape: master with dateCol oper_date, and child with orderCol flow_id.
                // Selecting by fmSheet therefore yields three masters, each with its own
                // single-child detailT.
                this.yyt3_tbList.Add("t_fm_charge_master", new CTbInfo()
                {
                    tableEnName = "t_fm_charge_master",
                    tableChName = "费用单",
                    isBussT = true,
                    dateCol = "oper_date",
                    dataType = DataType.fmSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_fm_charge_detail", 
                            tableChName = "费用单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                this.yyt3_tbList.Add("t_fm_recpay_master", new CTbInfo()
                {
                    tableEnName = "t_fm_recpay_master",
                    tableChName = "结算单",
                    isBussT = true,
                    dateCol = "oper_date",
                    dataType = DataType.fmSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_fm_recpay_detail", 
                            tableChName = "结算单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                this.yyt3_tbList.Add("t_fm_cash_master", new CTbInfo()
                {
                    tableEnName = "t_fm_cash_master",
                    tableChName = "门店费用单",
                    isBussT = true,
                    dateCol = "oper_date",
                    dataType = DataType.fmSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_fm_cash_detail", 
                            tableChName = "门店费用单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                // The branch score sheet is a master/child pair like the fee sheets, but it is
                // filed under DataType.bussOther. It therefore groups with the other bussOther
                // business rows rather than with a sheet category.
                this.yyt3_tbList.Add("t_sp_mark_master", new CTbInfo()
                {
                    tableEnName = "t_sp_mark_master",
                    tableChName = "门店评分",
                    isBussT = true,
                    dateCol = "oper_date",
                    dataType = DataType.bussOther,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_sp_mark_detail", 
                            tableChName = "门店评分明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                // The scan-to-buy order master names its date column operdate, without an
                // underscore, and its detail orders by a column written Id with a capital letter.
                // Both strings are passed through as written, so they must match the real column
                // names exactly.
                this.yyt3_tbList.Add("wxasf_order_master", new CTbInfo() { tableEnName = "wxasf_order_master", tableChName = "扫码购订单", isBussT = true, dateCol="operdate", dataType = DataType.bussOther,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "wxasf_order_detail", 
                            tableChName = "扫码购订单明细", 
                            orderCol ="Id"
                       }
                    }
                });
                // The operator log and the item status change log close the yyt3_tbList block as
                // bussOther business tables. Both have dateCol oper_date and orderCol flow_id.
                this.yyt3_tbList.Add("t_sys_operator_log", new CTbInfo() { tableEnName = "t_sys_operator_log", tableChName = "操作日志", isBussT = true, dateCol = "oper_date", orderCol = "flow_id", dataType = DataType.bussOther });
                this.yyt3_tbList.Add("t_sys_system_mean", new CTbInfo() { tableEnName = "t_sys_system_mean", tableChName = "商品状态更改日志", isBussT = true, dateCol = "oper_date", orderCol = "flow_id", dataType = DataType.bussOther });



                // The second block fills zm9_tbList with a smaller set. Rows that appear in both
                // lists mostly repeat the yyt3_tbList settings exactly, so a change to a shared
                // table's descriptor usually has to be made in both blocks.
                this.zm9_tbList.Add("t_sys_customer", new CTbInfo() { tableEnName = "t_sys_customer", tableChName = "企业信息", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_bd_branch_area", new CTbInfo() { tableEnName = "t_bd_branch_area", tableChName = "分店区域", dataType = DataType.branchArea });
                this.zm9_tbList.Add("t_bd_branch_info", new CTbInfo() { tableEnName = "t_bd_branch_info", tableChName = "分店信息", dataType = DataType.branchInfo });
                this.zm9_tbList.Add("t_bd_item_cls", new CTbInfo() { tableEnName = "t_bd_item_cls", tableChName = "商品类别", dataType = DataType.itemCls });
                this.zm9_tbList.Add("t_bd_item_brand", new CTbInfo() { tableEnName = "t_bd_item_brand", tableChName = "商品品牌", dataType = DataType.itemBand });
                this.zm9_tbList.Add("t_bd_supcust_info", new CTbInfo() { tableEnName = "t_bd_supcust_info", tableChName = "供应商客户档案", dataType = DataType.supcustInfo });
                this.zm9_tbList.Add("t_bd_supcust_area", new CTbInfo() { tableEnName = "t_bd_supcust_area", tableChName = "供应商客户区域", dataType = DataType.supcustArea });
                this.zm9_tbList.Add("t_bd_supcust_item", new CTbInfo() { tableEnName = "t_bd_supcust_item", tableChName = "供应商客户商品", orderCol = "supcust_no,item_no", dataType = DataType.supcustInfo });
                this.zm9_tbList.Add("t_bd_item_info", new CTbInfo() { tableEnName = "t_bd_item_info", tableChName = "商品档案", orderCol = "item_no", dataType = DataType.itemInfo });
                this.zm9_tbList.Add("t_pc_branch_price", new CTbInfo() { tableEnName = "t_pc_branch_price", tableChName = "商品机构价格表", orderCol = "branch_no,item_no", dataType = DataType.itemPcPrice });
                this.zm9_tbList.Add("t_bd_item_barcode", new CTbInfo() { tableEnName = "t_bd_item_barcode", tableChName = "附加条码", dataType = DataType.itemInfo });
                this.zm9_tbList.Add("t_bd_item_combsplit", new CTbInfo() { tableEnName = "t_bd_item_combsplit", tableChName = "组合商品", dataType = DataType.itemInfo });
                // zm9_tbList skips several base tables that yyt3_tbList registers, among them
                // t_bd_item_subcode, the colour-group tables and the store-place table. Looking
                // those keys up in this list finds nothing.
                this.zm9_tbList.Add("t_im_stock_target", new CTbInfo() { tableEnName = "t_im_stock_target", tableChName = "商品存量指标", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_bd_auto_subno", new CTbInfo() { tableEnName = "t_bd_auto_subno", tableChName = "商品自动编码设置", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_bd_item_setup", new CTbInfo() { tableEnName = "t_bd_item_setup", tableChName = "新品默认值", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_sys_operator", new CTbInfo() { tableEnName = "t_sys_operator", tableChName = "操作员档案", dataType = DataType.operInfo });
                this.zm9_tbList.Add("t_sys_data_grant", new CTbInfo() { tableEnName = "t_sys_data_grant", tableChName = "操作员类别品牌权限", dataType = DataType.operInfo });
                this.zm9_tbList.Add("t_sys_oper_data_grant", new CTbInfo() { tableEnName = "t_sys_oper_data_grant", tableChName = "操作员数据权限", orderCol = "oper_id,item_no", dataType = DataType.operInfo });
                this.zm9_tbList.Add("t_rm_saleman", new CTbInfo() { tableEnName = "t_rm_saleman", tableChName = "营业员信息", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_rm_saleman_detail", new CTbInfo() { tableEnName = "t_rm_saleman_detail", tableChName = "营业员职务提成设置", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_sys_system", new CTbInfo() { tableEnName = "t_sys_system", tableChName = "系统参数", dataType = DataType.systemVar });
                this.zm9_tbList.Add("t_bd_base_code", new CTbInfo() { tableEnName = "t_bd_base_code", tableChName = "基础代码", dataType = DataType.baseCode });
                this.zm9_tbList.Add("t_bd_payment_info", new CTbInfo() { tableEnName = "t_bd_payment_info", tableChName = "付款方式", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_fm_recpay_flow", new CTbInfo() { tableEnName = "t_fm_recpay_flow", tableChName = "供应商客户账款", dataType = DataType.recPayInfo });
                this.zm9_tbList.Add("t_rm_vip_type", new CTbInfo() { tableEnName = "t_rm_vip_type", tableChName = "会员等级", dataType = DataType.vipInfo });
                // The member archive keeps orderCol card_id here. t_rm_vip_motherhood_identity, on
                // the next row, drops it, so the same table is ordered by card in yyt3_tbList but
                // falls back to the CTbInfo default in zm9_tbList.
                this.zm9_tbList.Add("t_rm_vip_info", new CTbInfo() { tableEnName = "t_rm_vip_info", tableChName = "会员档案", dataType = DataType.vipInfo, orderCol="card_id" });
                this.zm9_tbList.Add("t_rm_vip_motherhood_identity", new CTbInfo() { tableEnName = "t_rm_vip_motherhood_identity", tableChName = "会员宝宝信息", dataType = DataType.vipInfo });
                this.zm9_tbList.Add("t_rm_vip_reference", new CTbInfo() { tableEnName = "t_rm_vip_reference", tableChName = "积分规则", dataType = DataType.vipInfo });
                this.zm9_tbList.Add("t_rm_vip_set", new CTbInfo() { tableEnName = "t_rm_vip_set", tableChName = "积分规则2", dataType = DataType.vipInfo });
                this.zm9_tbList.Add("t_rm_vip_area_group", new CTbInfo() { tableEnName = "t_rm_vip_area_group", tableChName = "会员使用范围设置", dataType = DataType.vipInfo });
                this.zm9_tbList.Add("t_sys_saving_grant", new CTbInfo() { tableEnName = "t_sys_saving_grant", tableChName = "加盟店储值授权", dataType = DataType.vipInfo });
                this.zm9_tbList.Add("t_rm_vip_saveset", new CTbInfo() { tableEnName = "t_rm_vip_saveset", tableChName = "储值优惠规则", dataType = DataType.vipInfo });
                this.zm9_tbList.Add("t_rm_vip_item", new CTbInfo() { tableEnName = "t_rm_vip_item", tableChName = "会员赠送商品设置", dataType = DataType.vipInfo });
                this.zm9_tbList.Add("t_rm_vip_itemlist", new CTbInfo() { tableEnName = "t_rm_vip_itemlist", tableChName = "会员赠送商品", dataType = DataType.vipInfo });
                // This stored-item table appears only in zm9_tbList. It is filed under
                // DataType.itemStore with orderCol "card_id,item_no", so its rows are keyed per
                // card and then per item. It stands in the place that the stored-item group
                // occupies in yyt3_tbList.
                this.zm9_tbList.Add("t_rm_tend_vip_info", new CTbInfo() { tableEnName = "t_rm_tend_vip_info", tableChName = "储值项目", orderCol = "card_id,item_no", dataType = DataType.itemStore });
                this.zm9_tbList.Add("mess_t_sys_system", new CTbInfo() { tableEnName = "mess_t_sys_system", tableChName = "短信设置", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_rm_vip_visit_cls", new CTbInfo() { tableEnName = "t_rm_vip_visit_cls", tableChName = "回访主题类型", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_rm_vip_visit_master", new CTbInfo() { tableEnName = "t_rm_vip_visit_master", tableChName = "回访主题", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_rm_vip_visit_detail", new CTbInfo() { tableEnName = "t_rm_vip_visit_detail", tableChName = "回访主题内容", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_rm_vip_visit", new CTbInfo() { tableEnName = "t_rm_vip_visit", tableChName = "会员回访", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_rm_vip_good", new CTbInfo() { tableEnName = "t_rm_vip_good", tableChName = "会员礼品规则", dataType = DataType.vipInfo });
                this.zm9_tbList.Add("t_rm_gift_certificate", new CTbInfo() { tableEnName = "t_rm_gift_certificate", tableChName = "礼券", dataType = DataType.giftInfo, orderCol = "giftcert_no" });
                // Deposit data, the deposit ledger and the POS tables repeat their yyt3_tbList
                // settings unchanged, including itemJc with com_no and bdOther with
                // "flow_no,flow_id".
                this.zm9_tbList.Add("t_rm_saleflow_jc_master", new CTbInfo() { tableEnName = "t_rm_saleflow_jc_master", tableChName = "寄存数据", dataType = DataType.itemJc, orderCol = "com_no" });
                this.zm9_tbList.Add("t_rm_salespe_info", new CTbInfo() { tableEnName = "t_rm_salespe_info", tableChName = "客户订金挂账表", dataType = DataType.bdOther, orderCol = "flow_no,flow_id" });
                this.zm9_tbList.Add("t_sys_pos_status", new CTbInfo() { tableEnName = "t_sys_pos_status", tableChName = "POS登记表", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_rm_function", new CTbInfo() { tableEnName = "t_rm_function", tableChName = "前台功能快捷键", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_sys_pos_printer", new CTbInfo() { tableEnName = "t_sys_pos_printer", tableChName = "POS打印机列表", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_sys_pos_display", new CTbInfo() { tableEnName = "t_sys_pos_display", tableChName = "POS客显列表", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_rm_order_saleflow", new CTbInfo() { tableEnName = "t_rm_order_saleflow", tableChName = "客户订货流水", dataType = DataType.bdOther, orderCol = "com_no" });
                // As in yyt3_tbList, the t_rm_plan_* keys point to t_pub_plan_* table names. This
                // list has no t_pub_plan_* keys, so here each promotion table has exactly one
                // descriptor, reachable only through its t_rm_plan_* key.
                this.zm9_tbList.Add("t_rm_plan_master", new CTbInfo() { tableEnName = "t_pub_plan_master", tableChName = "促销主表", dataType = DataType.promSheet });
                this.zm9_tbList.Add("t_rm_plan_detail", new CTbInfo() { tableEnName = "t_pub_plan_detail", tableChName = "促销明细", orderCol = "plan_no,row_id,rule_para", dataType = DataType.promSheet });
                this.zm9_tbList.Add("t_rm_plan_branch", new CTbInfo() { tableEnName = "t_pub_plan_branch", tableChName = "促销门店", orderCol = "plan_no,branch_no", dataType = DataType.promSheet });
                this.zm9_tbList.Add("t_rm_plan_flow", new CTbInfo() { tableEnName = "t_pub_plan_flow", tableChName = "促销明细2", orderCol = "id", dataType = DataType.promSheet });
                // This stretch registers, all in yyt3_tbList form, only the sales plan,
                // departments, employees, item stock and the salesperson deduction flow. There are
                // no vmSheet marketing tables and no sub-code stock.
                this.zm9_tbList.Add("t_da_sale_plan", new CTbInfo() { tableEnName = "t_da_sale_plan", tableChName = "门店销售计划", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_sys_dept", new CTbInfo() { tableEnName = "t_sys_dept", tableChName = "行政部门", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_sys_emp", new CTbInfo() { tableEnName = "t_sys_emp", tableChName = "员工档案", dataType = DataType.bdOther });
                this.zm9_tbList.Add("t_im_branch_stock", new CTbInfo() { tableEnName = "t_im_branch_stock", tableChName = "商品库存", orderCol="branch_no,item_no", dataType = DataType.itemStock });
                // As in yyt3_tbList, the deduction flow carries DataType.bussOther without
                // isBussT. The three online-mall rows after it set isBussT = true with the same
                // category.
                this.zm9_tbList.Add("t_da_saleman_deduct_flow", new CTbInfo() { tableEnName = "t_da_saleman_deduct_flow", tableChName = "营销员销售提成明细", dataType = DataType.bussOther, orderCol = "flow_id" });
                this.zm9_tbList.Add("t_order_bill_weixin", new CTbInfo() { tableEnName = "t_order_bill_weixin", tableChName = "微商城订单", isBussT = true, dataType = DataType.bussOther });
                this.zm9_tbList.Add("wxsf_member_save_list", new CTbInfo() { tableEnName = "wxsf_member_save_list", tableChName = "微商城订单储值支付表", isBussT = true, dataType = DataType.bussOther });
                this.zm9_tbList.Add("t_wxsf_pay_list", new CTbInfo() { tableEnName = "t_wxsf_pay_list", tableChName = "微商城订单付款明细", isBussT = true, dataType = DataType.bussOther });
                // The flow and summary rows from here through t_da_saleman_daysum match their
                // yyt3_tbList counterparts in orderCol, dateCol and category. The exception is the
                // stored-value flow, which appears under a different key.
                this.zm9_tbList.Add("t_im_flow", new CTbInfo() { tableEnName = "t_im_flow", tableChName = "出入库流水", orderCol="flow_id", isBussT = true, dataType = DataType.imFlow });
                this.zm9_tbList.Add("t_rm_saleflow_jc", new CTbInfo() { tableEnName = "t_rm_saleflow_jc", tableChName = "寄存取货流水", isBussT = true, orderCol = "com_no", dataType = DataType.bussOther });
                this.zm9_tbList.Add("t_rm_saleflow", new CTbInfo() { tableEnName = "t_rm_saleflow", tableChName = "销售流水", isBussT = true, orderCol = "com_no", dataType = DataType.saleFlow });
                this.zm9_tbList.Add("t_rm_payflow", new CTbInfo() { tableEnName = "t_rm_payflow", tableChName = "付款流水", isBussT = true, orderCol = "com_no", dataType = DataType.saleFlow });
                this.zm9_tbList.Add("t_rm_pos_account", new CTbInfo() { tableEnName = "t_rm_pos_account", tableChName = "前台收银对账记录", isBussT = true, orderCol = "flow_id", dataType = DataType.saleFlow });
                this.zm9_tbList.Add("t_rm_daysum", new CTbInfo() { tableEnName = "t_rm_daysum", tableChName = "销售汇总", isBussT = true, orderCol = "oper_date,branch_no,item_no", dataType = DataType.saleSum });
                this.zm9_tbList.Add("t_rm_casher_daysum_giv", new CTbInfo() { tableEnName = "t_rm_casher_daysum_giv", tableChName = "收银员赠送汇总", isBussT = true, orderCol = "oper_date,branch_no,oper_id", dataType = DataType.saleFlow });
                this.zm9_tbList.Add("t_da_jxc_daysum", new CTbInfo() { tableEnName = "t_da_jxc_daysum", tableChName = "进销存日汇总", isBussT = true, orderCol = "oper_date,branch_no,item_no", dataType = DataType.jxcSum });
                this.zm9_tbList.Add("t_da_jxc_month", new CTbInfo() { tableEnName = "t_da_jxc_month", tableChName = "进销存月汇总", isBussT = true, orderCol = "oper_date,branch_no,item_no", dataType = DataType.jxcSum });
                this.zm9_tbList.Add("t_rm_vip_acclist", new CTbInfo() { tableEnName = "t_rm_vip_acclist", tableChName = "会员积分流水", isBussT = true, dateCol="ope_date", orderCol = "flow_id", dataType = DataType.bussAccList });
                this.zm9_tbList.Add("t_rm_vip_good_flow", new CTbInfo() { tableEnName = "t_rm_vip_good_flow", tableChName = "会员积分奖励兑换流水", isBussT = true, dateCol = "oper_date", orderCol = "flow_no", dataType = DataType.bussAccList });
                // In this list, the key t_rm_vip_savelist is the member stored-value flow: a
                // BussSaveList business table with dateCol ope_date and orderCol flow_id.
                // yyt3_tbList files that role under t_rm_vip_savelist2 and uses t_rm_vip_savelist
                // for the special stored-value top-up flow.
                this.zm9_tbList.Add("t_rm_vip_savelist", new CTbInfo() { tableEnName = "t_rm_vip_savelist", tableChName = "会员储值流水", isBussT = true, dateCol = "ope_date", orderCol = "flow_id", dataType = DataType.BussSaveList });
                this.zm9_tbList.Add("t_da_saleman_daysum", new CTbInfo() { tableEnName = "t_da_saleman_daysum", tableChName = "营业员日结表", isBussT = true, orderCol = "oper_date,branch_no,item_no", dataType = DataType.jxcSum });
                // The sheet masters from here on mirror the yyt3_tbList block one for one. Each
                // nests a single detail child in detailT, so a detail table again has no key of
                // its own in zm9_tbList.
                this.zm9_tbList.Add("t_im_comb_split_master", new CTbInfo()
                {
                    tableEnName = "t_im_comb_split_master",
                    tableChName = "组合拆分单",
                    isBussT = true,
                    dateCol = "oper_date",
                    dataType = DataType.bussOther,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_im_comb_split_detail", 
                            tableChName = "组合拆分单明细", 
                            orderCol ="sheet_no,item_no"
                       }
                    }
                });
                // The purchase, transfer and wholesale masters here use the same oper_date dateCol
                // and orderCol and the same flow_id-ordered children as in yyt3_tbList. Only the
                // brace layout of the initializer differs.
                this.zm9_tbList.Add("t_pm_sheet_master", new CTbInfo() { 
                    tableEnName = "t_pm_sheet_master", 
                    tableChName = "采购单", 
                    isBussT = true, 
                    dateCol = "oper_date", 
                    orderCol = "oper_date", 
                    dataType = DataType.pmSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_pm_sheet_detail", 
                            tableChName = "采购单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                this.zm9_tbList.Add("t_im_sheet_master", new CTbInfo() { 
                    tableEnName = "t_im_sheet_master", 
                    tableChName = "调拨单", 
                    isBussT = true, 
                    dateCol = "oper_date", 
                    orderCol = "oper_date", 
                    dataType = DataType.imSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_im_sheet_detail", 
                            tableChName = "调拨单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                this.zm9_tbList.Add("t_wm_sheet_master", new CTbInfo() { 
                    tableEnName = "t_wm_sheet_master", 
                    tableChName = "批发单", 
                    isBussT = true, 
                    dateCol = "oper_date", 
                    orderCol = "oper_date", 
                    dataType = DataType.wmSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_wm_sheet_detail", 
                            tableChName = "批发单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                // The four stock-check side tables repeat the yyt3_tbList orderCol values exactly,
                // including "sheet_no,oper_date" for t_im_check_init.
                this.zm9_tbList.Add("t_im_check_init", new CTbInfo() { tableEnName = "t_im_check_init", tableChName = "盘点记录表", isBussT = true, orderCol="sheet_no,oper_date", dataType = DataType.BussCheck });
                this.zm9_tbList.Add("t_im_check_sum", new CTbInfo() { tableEnName = "t_im_check_sum", tableChName = "盘点库存表", isBussT = true, orderCol = "flow_id", dataType = DataType.BussCheck });
                this.zm9_tbList.Add("t_im_check_bak", new CTbInfo() { tableEnName = "t_im_check_bak", tableChName = "盘点库存备份表", isBussT = true, orderCol = "sheet_no,branch_no,item_no", dataType = DataType.BussCheck });
                this.zm9_tbList.Add("t_im_check_bak2", new CTbInfo() { tableEnName = "t_im_check_bak2", tableChName = "盘点库存备份表2", isBussT = true, orderCol = "sheet_no,branch_no,item_no", dataType = DataType.BussCheck });
                this.zm9_tbList.Add("t_im_check_master", new CTbInfo()
                {
                    tableEnName = "t_im_check_master",
                    tableChName = "盘点单",
                    isBussT = true,
                    dateCol = "oper_date",
                    orderCol = "oper_date",
                    dataType = DataType.BussCheck,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_im_check_detail", 
                            tableChName = "盘点单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                this.zm9_tbList.Add("t_pc_price_flow_master", new CTbInfo() { 
                    tableEnName = "t_pc_price_flow_master", 
                    tableChName = "调价单", 
                    isBussT = true, 
                    dateCol = "oper_date", 
                    orderCol = "oper_date", 
                    dataType = DataType.pcSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_pc_price_flow_detail", 
                            tableChName = "调价单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                // The payment-in, fee, settlement, branch-fee and branch-score masters here again
                // set dateCol without orderCol and leave ordering to their flow_id-ordered
                // children.
                this.zm9_tbList.Add("t_rm_payin_master", new CTbInfo()
                {
                    tableEnName = "t_rm_payin_master",
                    tableChName = "缴款单",
                    isBussT = true,
                    dateCol = "oper_date",
                    dataType = DataType.bussOther,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_rm_payin_detail", 
                            tableChName = "缴款单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                this.zm9_tbList.Add("t_fm_charge_master", new CTbInfo()
                {
                    tableEnName = "t_fm_charge_master",
                    tableChName = "费用单",
                    isBussT = true,
                    dateCol = "oper_date",
                    dataType = DataType.fmSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_fm_charge_detail", 
                            tableChName = "费用单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                this.zm9_tbList.Add("t_fm_recpay_master", new CTbInfo()
                {
                    tableEnName = "t_fm_recpay_master",
                    tableChName = "结算单",
                    isBussT = true,
                    dateCol = "oper_date",
                    dataType = DataType.fmSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_fm_recpay_detail", 
                            tableChName = "结算单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                this.zm9_tbList.Add("t_fm_cash_master", new CTbInfo()
                {
                    tableEnName = "t_fm_cash_master",
                    tableChName = "门店费用单",
                    isBussT = true,
                    dateCol = "oper_date",
                    dataType = DataType.fmSheet,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_fm_cash_detail", 
                            tableChName = "门店费用单明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                this.zm9_tbList.Add("t_sp_mark_master", new CTbInfo()
                {
                    tableEnName = "t_sp_mark_master",
                    tableChName = "门店评分",
                    isBussT = true,
                    dateCol = "oper_date",
                    dataType = DataType.bussOther,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "t_sp_mark_detail", 
                            tableChName = "门店评分明细", 
                            orderCol ="flow_id"
                       }
                    }
                });
                // The scan-to-buy order keeps the operdate date column and the capital-I Id
                // ordering column in this list too, so both lists must be changed together if
                // those column names change.
                this.zm9_tbList.Add("wxasf_order_master", new CTbInfo()
                {
                    tableEnName = "wxasf_order_master",
                    tableChName = "扫码购订单",
                    isBussT = true,
                    dateCol = "operdate",
                    dataType = DataType.bussOther,
                    detailT = new List<CTbInfo>() { 
                       new CTbInfo(){ 
                            isBussT = true, 
                            tableEnName = "wxasf_order_detail", 
                            tableChName = "扫码购订单明细", 
                            orderCol ="Id"
                       }
                    }
                });
                // The two log tables end zm9_tbList with the same bussOther, oper_date and flow_id
                // settings as in yyt3_tbList.
                this.zm9_tbList.Add("t_sys_operator_log", new CTbInfo() { tableEnName = "t_sys_operator_log", tableChName = "操作日志", isBussT = true, dateCol = "oper_date", orderCol = "flow_id", dataType = DataType.bussOther });
                this.zm9_tbList.Add("t_sys_system_mean", new CTbInfo() { tableEnName = "t_sys_system_mean", tableChName = "商品状态更改日志", isBussT = true, dateCol = "oper_date", orderCol = "flow_id", dataType = DataType.bussOther });
            } catch (Exception err) {
                // The catch passes any exception from an Add on to the caller unchanged in type.
                // Entries added before the failure stay in their list, so after a failure the
                // caller should treat both lists as incomplete.
                throw err;
            }
        }
    }
}
