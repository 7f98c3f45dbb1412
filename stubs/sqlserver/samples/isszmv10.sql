-- Sample target database isszmv10 (store-chain back office, version 10), fed from isszmv9.
-- Deliberate layout differences from the source: t_bd_item_info (+online_flag), t_pub_plan_master vs source t_rm_plan_master.

create table t_bd_branch_area (
  area_no varchar(6),
  area_name varchar(40),
  memo varchar(100)
);

create table t_bd_branch_info (
  branch_no varchar(6),
  branch_name varchar(60),
  area_no varchar(6),
  property char(1),
  branch_man varchar(20),
  branch_tel varchar(30),
  address varchar(100),
  display_flag char(1),
  memo varchar(100)
);
insert into t_bd_branch_info (branch_no, branch_name, area_no, property, branch_man, branch_tel, address, display_flag, memo) values
  ('000', '总部', '01', '0', '', '', '', '1', '目标库初始门店');

create table t_bd_item_cls (
  item_clsno varchar(8),
  item_clsname varchar(40),
  cls_parent varchar(8),
  display_flag char(1)
);

create table t_bd_item_brand (
  item_brand varchar(8),
  item_brandname varchar(40),
  display_flag char(1)
);

create table t_bd_item_info (
  item_no varchar(20),
  item_subno varchar(20),
  item_name varchar(60),
  item_clsno varchar(8),
  item_brand varchar(8),
  unit_no varchar(10),
  item_size varchar(20),
  combine_sta char(1),
  price numeric(16,
  4),
  sale_price numeric(16,
  4),
  vip_price numeric(16,
  4),
  status char(1),
  build_date timestamp,
  memo varchar(100),
  online_flag char(1)
);

create table t_pc_branch_price (
  branch_no varchar(6),
  item_no varchar(20),
  price numeric(16,
  4),
  sale_price numeric(16,
  4),
  vip_price numeric(16,
  4),
  modify_date timestamp
);

create table t_bd_item_barcode (
  item_no varchar(20),
  item_barcode varchar(20),
  memo varchar(100)
);

create table t_bd_item_combsplit (
  comb_item_no varchar(20),
  item_no varchar(20),
  item_qty numeric(16,
  4),
  memo varchar(100)
);

create table t_sys_operator (
  oper_id varchar(10),
  oper_name varchar(20),
  oper_pw varchar(40),
  branch_no varchar(6),
  oper_type varchar(4),
  oper_status char(1),
  memo varchar(100)
);
insert into t_sys_operator (oper_id, oper_name, oper_pw, branch_no, oper_type, oper_status, memo) values
  ('1001', '系统管理员', '', '000', '0', '1', '');

create table t_sys_data_grant (
  oper_id varchar(10),
  grant_type char(1),
  grant_code varchar(20)
);

create table t_sys_oper_data_grant (
  oper_id varchar(10),
  item_no varchar(20),
  grant_flag char(1)
);

create table t_sys_system (
  sys_var_id varchar(30),
  sys_var_value varchar(100),
  branch_no varchar(6),
  sys_var_name varchar(60)
);
insert into t_sys_system (sys_var_id, sys_var_value, branch_no, sys_var_name) values
  ('database_version', 'V10 20200301', '000', '数据库版本'),
  ('use_Pub_PromIF', '0', '000', '是否启用通用促销接口'),
  ('sflow_pointer', '0', '000', '销售流水指针'),
  ('sys_company', '目标连锁', '000', '企业名称'),
  ('pos_pn_only_more', '0', '000', 'PN促销仅支持多条规则');

create table t_rm_vip_type (
  type_id varchar(4),
  type_name varchar(30),
  discount numeric(6,
  2),
  acc_rate numeric(8,
  2),
  memo varchar(100)
);

create table t_rm_vip_info (
  card_id varchar(20),
  card_type varchar(4),
  vip_name varchar(30),
  vip_sex char(1),
  mobile varchar(20),
  birthday timestamp,
  branch_no varchar(6),
  acc_num numeric(16,
  2),
  residual_amt numeric(16,
  2),
  card_status char(1),
  oper_date timestamp,
  memo varchar(100)
);

create table t_rm_vip_motherhood_identity (
  card_id varchar(20),
  baby_name varchar(30),
  baby_sex char(1),
  baby_birth timestamp
);

create table t_rm_vip_reference (
  branch_no varchar(6),
  item_clsno varchar(8),
  acc_rate numeric(8,
  2)
);

create table t_rm_vip_set (
  set_id varchar(10),
  set_name varchar(40),
  set_value varchar(60)
);

create table t_rm_vip_area_group (
  group_no varchar(6),
  group_name varchar(40),
  branch_no varchar(6)
);

create table t_sys_saving_grant (
  branch_no varchar(6),
  grant_flag char(1)
);

create table t_rm_vip_saveset (
  set_no varchar(10),
  save_amt numeric(16,
  2),
  give_amt numeric(16,
  2),
  begin_date timestamp,
  end_date timestamp
);

create table t_rm_vip_item (
  item_no varchar(20),
  acc_num numeric(16,
  2),
  card_type varchar(4)
);

create table t_rm_vip_itemlist (
  flow_id integer,
  card_id varchar(20),
  item_no varchar(20),
  qty numeric(16,
  4),
  oper_date timestamp
);

create table t_rm_tend_vip_info (
  card_id varchar(20),
  item_no varchar(20),
  sale_price numeric(16,
  4),
  limit_qty numeric(16,
  4),
  real_qty numeric(16,
  4),
  begin_date timestamp,
  real_operdate timestamp,
  branch_no varchar(6),
  memo varchar(100)
);

create table t_rm_vip_good (
  good_no varchar(20),
  good_name varchar(40),
  acc_num numeric(16,
  2),
  begin_date timestamp,
  end_date timestamp
);

create table t_pub_plan_master (
  plan_no varchar(20),
  plan_name varchar(60),
  begin_date timestamp,
  end_date timestamp,
  rule_no varchar(10),
  range_flag char(1),
  approve_flag char(1),
  oper_id varchar(10),
  oper_date timestamp,
  vip_type varchar(30),
  plan_memo varchar(200)
);

create table t_pub_plan_detail (
  plan_no varchar(20),
  row_id integer,
  rule_para varchar(20),
  rule_val varchar(60),
  item_no varchar(20),
  price numeric(16,
  4)
);

create table t_pub_plan_branch (
  plan_no varchar(20),
  branch_no varchar(6)
);

create table t_pub_plan_flow (
  id integer,
  plan_no varchar(20),
  plan_name varchar(60),
  item_no varchar(20),
  begin_date timestamp,
  end_date timestamp,
  price numeric(16,
  4),
  limit_qty numeric(16,
  4),
  limit_vip numeric(16,
  4)
);

create table t_im_branch_stock (
  branch_no varchar(6),
  item_no varchar(20),
  stock_qty numeric(16,
  4),
  cost_price numeric(16,
  4),
  cost_amt numeric(16,
  4),
  last_inprice numeric(16,
  4),
  oper_date timestamp
);

create table t_im_flow (
  flow_id integer generated by default as identity,
  branch_no varchar(6),
  item_no varchar(20),
  sheet_no varchar(20),
  trans_no varchar(4),
  db_no char(1),
  oper_date timestamp,
  qty numeric(16,
  4),
  cost_price numeric(16,
  4),
  amt numeric(16,
  4),
  memo varchar(100)
);

create table t_rm_saleflow (
  com_no integer,
  flow_no varchar(20),
  flow_id integer,
  item_no varchar(20),
  sale_price numeric(16,
  4),
  sale_qty numeric(16,
  4),
  sale_money numeric(16,
  4),
  sell_way char(1),
  oper_id varchar(10),
  vip_no varchar(20),
  branch_no varchar(6),
  oper_date timestamp
);

create table t_rm_payflow (
  com_no integer,
  flow_no varchar(20),
  flow_id integer,
  pay_way varchar(4),
  pay_id numeric(18,
  0),
  pay_amount numeric(16,
  2),
  sale_amount numeric(16,
  2),
  card_no varchar(20),
  oper_id varchar(10),
  branch_no varchar(6),
  oper_date timestamp
);

create table t_rm_pos_account (
  flow_id integer,
  branch_no varchar(6),
  pos_id varchar(8),
  oper_id varchar(10),
  oper_date timestamp,
  sale_amt numeric(16,
  2),
  memo varchar(100)
);

create table t_rm_casher_daysum_giv (
  oper_date timestamp,
  branch_no varchar(6),
  oper_id varchar(10),
  giv_qty numeric(16,
  4),
  giv_amt numeric(16,
  2)
);

create table t_rm_vip_acclist (
  flow_id integer,
  card_id varchar(20),
  ope_date timestamp,
  branch_no varchar(6),
  acc_type char(1),
  acc_num numeric(16,
  2),
  sale_amt numeric(16,
  2),
  oper_id varchar(10),
  memo varchar(100)
);

create table t_rm_vip_good_flow (
  flow_no varchar(20),
  card_id varchar(20),
  good_no varchar(20),
  qty numeric(16,
  4),
  acc_num numeric(16,
  2),
  branch_no varchar(6),
  oper_date timestamp
);

create table t_rm_vip_savelist (
  flow_id integer,
  card_id varchar(20),
  ope_date timestamp,
  branch_no varchar(6),
  oper_type char(1),
  consum_amt numeric(16,
  2),
  give_amt numeric(16,
  2),
  residual_amt numeric(16,
  2),
  oper_id varchar(10),
  memo varchar(100)
);

create table t_pm_sheet_master (
  sheet_no varchar(20),
  trans_no varchar(4),
  branch_no varchar(6),
  d_branch_no varchar(6),
  supcust_no varchar(10),
  sheet_amt numeric(16,
  4),
  approve_flag char(1),
  oper_id varchar(10),
  oper_date timestamp,
  memo varchar(100)
);

create table t_pm_sheet_detail (
  flow_id integer,
  sheet_no varchar(20),
  item_no varchar(20),
  real_qty numeric(16,
  4),
  valid_price numeric(16,
  4),
  sub_amt numeric(16,
  4),
  memo varchar(100)
);

create table t_bd_base_code (
  type_no varchar(4),
  code_id varchar(20),
  code_name varchar(60),
  size_group_id varchar(10)
);
insert into t_bd_base_code (type_no, code_id, code_name, size_group_id) values
  ('UN', '01', '罐', ''),
  ('UN', '02', '包', ''),
  ('JC', '99', '旧计次定义', 'JC');

create table t_sys_menu (
  menu_id varchar(10),
  menu_name varchar(40),
  parent_id varchar(10),
  menu_order integer
);
insert into t_sys_menu (menu_id, menu_name, parent_id, menu_order) values
  ('1000', '基础资料', '', 1),
  ('1101', '商品档案', '1000', 2),
  ('2000', '采购管理', '', 3),
  ('3001', '会员管理', '', 4),
  ('9113', '数据库维护', '9000', 98),
  ('9501', '数据转换工具', '9000', 99);

create table t_sys_oper_grant (
  oper_id varchar(10),
  func_id varchar(10),
  grant0 char(1),
  grant1 char(1),
  grant2 char(1),
  grant3 char(1),
  grant4 char(1),
  grant5 char(1),
  grant6 char(1),
  grant7 char(1)
);
insert into t_sys_oper_grant (oper_id, func_id, grant0, grant1, grant2, grant3, grant4, grant5, grant6, grant7) values
  ('1001', '9113', '1', '1', '1', '1', '1', '1', '1', '1'),
  ('1001', '9501', '1', '1', '1', '1', '1', '1', '1', '1');

create table t_sys_sheet_flow (
  sheet_no varchar(20),
  trans_no varchar(4),
  branch_no varchar(6),
  oper_date timestamp
);

create table t_im_sheet_master (
  sheet_no varchar(20),
  trans_no varchar(4),
  branch_no varchar(6),
  d_branch_no varchar(6),
  approve_flag char(1),
  oper_id varchar(10),
  oper_date timestamp,
  memo varchar(100)
);
insert into t_im_sheet_master (sheet_no, trans_no, branch_no, d_branch_no, approve_flag, oper_id, oper_date, memo) values
  ('Z10IO000001', 'IO', '000', '001', '1', '1001', localtimestamp(0) - interval '5 days', '目标库原有调拨单');

create table t_wm_sheet_master (
  sheet_no varchar(20),
  trans_no varchar(4),
  branch_no varchar(6),
  d_branch_no varchar(6),
  approve_flag char(1),
  oper_id varchar(10),
  oper_date timestamp,
  memo varchar(100)
);
insert into t_wm_sheet_master (sheet_no, trans_no, branch_no, d_branch_no, approve_flag, oper_id, oper_date, memo) values
  ('Z10WO000001', 'WO', '000', '', '1', '1001', localtimestamp(0) - interval '5 days', '目标库原有批发单');

create table t_rm_vip_stored_flow (
  server_id varchar(20),
  server_no varchar(20),
  server_name varchar(60),
  consum_amt numeric(16,
  4),
  memo varchar(100),
  consum_count integer,
  branch_no varchar(6),
  stored_flag char(1),
  stop_flag char(1),
  valid_days integer,
  sale_way char(1)
);

create table t_rm_vip_stored (
  flow_id integer generated by default as identity,
  sheet_no varchar(20),
  branch_no varchar(6),
  cust_no varchar(20),
  cust_name varchar(30),
  tel_no varchar(20),
  server_no varchar(20),
  "Server_name" varchar(60),
  tot_num numeric(16,
  4),
  tot_money numeric(16,
  4),
  real_money numeric(16,
  4),
  fav_money numeric(16,
  4),
  ret_num numeric(16,
  4),
  oper_oper varchar(10),
  oper_date timestamp,
  memo varchar(100),
  begin_date timestamp,
  volid_date timestamp,
  approve char(1),
  approve_date timestamp,
  baby_name varchar(30),
  baby_sex char(1),
  bay_birth timestamp,
  "Server_TypeCode" varchar(4),
  sale_man varchar(10),
  stored_flag integer,
  pay_way varchar(4)
);
